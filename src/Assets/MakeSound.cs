/*
 * Holds the game's sounds behind the static I: Start looks up the four looping AudioSources by
 * name, copies the one-shot Sound objects from Sounds, tunes five base volumes and builds button
 * and find as shortcuts, so callers such as Choose play them through MakeSound.I.
 */
using UnityEngine;
using Media;

/// <summary>
/// Runs in the editor too, so Start fills these fields outside play mode as well.
/// </summary>
[ExecuteInEditMode]
public class MakeSound : MonoBehaviour {

    public bool configureSounds;

    /// <summary>
    /// Set from the constructor, so it points at the last constructed instance.
    /// </summary>
    public static MakeSound I;

    /// <summary>
    /// Looping sounds are kept as AudioSource components rather than Sound objects.
    /// </summary>
    public AudioSource sfx_ingame_clock ;
    public AudioSource sfx_ingame_clockfast;
    public AudioSource sfx_ingame_coins_loop;
    public AudioSource sfx_ingame_finger_loop;

    /// <summary>
    /// Start reassigns each of these Sound fields, so values set in the inspector are replaced.
    /// </summary>
    public Sound       sfx_menu_nextpage;
    public Sound       sfx_ingame_achievment;
    public Sound       sfx_ingame_find1;
    public Sound       sfx_ingame_find2;
    public Sound       sfx_ingame_find3;
    public Sound       sfx_ingame_find4;
    public Sound       sfx_ingame_find5;
    public Sound       sfx_ingame_find6;
    public Sound       sfx_ingame_find7;
    public Sound       sfx_ingame_find8;
    public Sound       sfx_ingame_fingerpush;
    public Sound       sfx_ingame_fingerrelease;
    public Sound       sfx_ingame_hints;
    public Sound       sfx_ingame_loosetime;
    public Sound       sfx_ingame_pause;
    public Sound       sfx_ingame_star1;
    public Sound       sfx_ingame_star2;
    public Sound       sfx_ingame_star3;
    public Sound       sfx_ingame_wrong;
    public Sound       sfx_menu_back;
    public Sound       sfx_menu_buy;
    public Sound       sfx_menu_click;
    public Sound       sfx_menu_cutsounds;
    public Sound       sfx_menu_popup;
    public Sound       sfx_menu_start;
    public Sound       sfx_menu_nextimage;
    public Sound       sfx_menu_previmage;
    public Sound       sfx_menu_havefun;
    /// <summary>
    /// button and find are filled at the end of Start from the fields above, not set on their own.
    /// </summary>
    public Sound button;
    public Sound[] find;

    public MakeSound() {
        I = this;
    }

    public void Button() {

    }

    /// <summary>
    /// Loops are looked up by name on this GameObject; one-shots are copied from Sounds.
    /// </summary>
    void Start() {

        // LOOP
        sfx_ingame_clock = SuckLess.Get<AudioSource>(gameObject, "sfx_ingame_clock");
        sfx_ingame_clockfast = SuckLess.Get<AudioSource>(gameObject, "sfx_ingame_clockfast");
        sfx_ingame_coins_loop = SuckLess.Get<AudioSource>(gameObject, "sfx_ingame_coins_loop");
        sfx_ingame_finger_loop = SuckLess.Get<AudioSource>(gameObject, "sfx_ingame_finger_loop");

        // ONESHOT
        sfx_ingame_achievment = Sounds.sfx_ingame_achievment ;
        sfx_ingame_find1 = Sounds.sfx_ingame_find1 ;
        sfx_ingame_find2 = Sounds.sfx_ingame_find2 ;
        sfx_ingame_find3 = Sounds.sfx_ingame_find3 ;
        sfx_ingame_find4 = Sounds.sfx_ingame_find4 ;
        sfx_ingame_find5 = Sounds.sfx_ingame_find5 ;
        sfx_ingame_find6 = Sounds.sfx_ingame_find6 ;
        sfx_ingame_find7 = Sounds.sfx_ingame_find7 ;
        sfx_ingame_find8 = Sounds.sfx_ingame_find8 ;
        sfx_ingame_fingerpush = Sounds.sfx_ingame_fingerpush ;
        sfx_ingame_fingerrelease = Sounds.sfx_ingame_fingerrelease ;
        sfx_ingame_hints = Sounds.sfx_ingame_hints ;
        sfx_ingame_loosetime = Sounds.sfx_ingame_loosetime ;
        sfx_ingame_pause = Sounds.sfx_ingame_pause ;
        sfx_ingame_star1 = Sounds.sfx_ingame_star1 ;
        sfx_ingame_star2 = Sounds.sfx_ingame_star2 ;
        sfx_ingame_star3 = Sounds.sfx_ingame_star3 ;
        sfx_ingame_wrong = Sounds.sfx_ingame_wrong ;
        sfx_menu_back = Sounds.sfx_menu_back ;
        sfx_menu_buy = Sounds.sfx_menu_buy ;
        sfx_menu_click = Sounds.sfx_menu_click ;
        sfx_menu_cutsounds = Sounds.sfx_menu_cutsounds ;
        sfx_menu_havefun = Sounds.sfx_menu_havefun ;
        sfx_menu_nextimage = Sounds.sfx_menu_nextimage ;
        sfx_menu_nextpage = Sounds.sfx_menu_nextpage ;
        sfx_menu_popup = Sounds.sfx_menu_popup ;
        // Previous-image takes the left variant of next-image rather than a sound of its own name.
        sfx_menu_previmage = Sounds.sfx_menu_nextimage_left;
        sfx_menu_start = Sounds.sfx_menu_start ;

        // Values run from 0.34 to 0.75; they act on the objects just fetched, so they must stay
        // after the assignments.
        sfx_ingame_loosetime.baseVolume = 0.340f;
        sfx_ingame_star1.baseVolume     = 0.750f;
        sfx_ingame_star2.baseVolume     = 0.750f;
        sfx_ingame_star3.baseVolume     = 0.750f;
        sfx_ingame_wrong.baseVolume     = 0.560f;

        // button is an alias for the menu click.
        button = sfx_menu_click;

        // Index 0 holds find1 and index 7 holds find8.
        find = new Sound[] { sfx_ingame_find1, sfx_ingame_find2, sfx_ingame_find3, 
            sfx_ingame_find4, sfx_ingame_find5, sfx_ingame_find6,
            sfx_ingame_find7, sfx_ingame_find8 }; // an array of the 8 sounds
    }

}
