/*
 * Catalogues the game's music and sound-effect resources and plays them through a fixed pool of
 * ten AudioSource components on one GameObject. Each Music or Sound entry loads its clip on first
 * use from the Sfx resources folder. It forwards Play and Stop to the static AudioPlayerEx, which
 * puts the clip into a pool slot and records that slot as the entry's source. Slot 0 holds the
 * current music, slot 1 the incoming track of a crossfade, and slots 2 to 9 one-shot sounds.
 * Initialize must run before any playback, and FixedUpdate must be called every fixed step for
 * timed fades to progress.
 */
using System;
using UnityEngine;

namespace Media
{

/// <summary>
/// Shared static music entries; each name is the resource file looked up under Sfx, so a rename
/// here must match the asset.
/// </summary>
public class Musics
{
	public static readonly Music music_goodjob = new Music("music_goodjob");
	public static readonly Music music_menu = new Music("music_menu");
	public static readonly Music music_shop = new Music("music_shop");
	public static readonly Music music_theme_christmas = new Music("music_theme_christmas");
	public static readonly Music music_theme_circus = new Music("music_theme_circus");
	public static readonly Music music_theme_circus2 = new Music("music_theme_circus2");
	public static readonly Music music_theme_home = new Music("music_theme_home");
	public static readonly Music music_theme_museum = new Music("music_theme_museum");
	public static readonly Music music_theme_park = new Music("music_theme_park");
	public static readonly Music music_timeover = new Music("music_timeover");
	public static readonly Music music_vip = new Music("music_vip");
	public static readonly Music music_menu_brazil = new Music("music_menu_brazil");
}

/// <summary>
/// Shared static sound-effect entries, loaded under Sfx by the same naming rule as the music
/// entries.
/// </summary>
public class Sounds
{
	public static readonly Sound sfx_ingame_achievment = new Sound("sfx_ingame_achievment");
	public static readonly Sound sfx_ingame_find1 = new Sound("sfx_ingame_find1");
	public static readonly Sound sfx_ingame_find2 = new Sound("sfx_ingame_find2");
	public static readonly Sound sfx_ingame_find3 = new Sound("sfx_ingame_find3");
	public static readonly Sound sfx_ingame_find4 = new Sound("sfx_ingame_find4");
	public static readonly Sound sfx_ingame_find5 = new Sound("sfx_ingame_find5");
	public static readonly Sound sfx_ingame_find6 = new Sound("sfx_ingame_find6");
	public static readonly Sound sfx_ingame_find7 = new Sound("sfx_ingame_find7");
	public static readonly Sound sfx_ingame_find8 = new Sound("sfx_ingame_find8");
	public static readonly Sound sfx_ingame_finger_loop = new Sound("sfx_ingame_finger_loop");
	public static readonly Sound sfx_ingame_fingerpush = new Sound("sfx_ingame_fingerpush");
	public static readonly Sound sfx_ingame_fingerrelease = new Sound("sfx_ingame_fingerrelease");
	public static readonly Sound sfx_ingame_hints = new Sound("sfx_ingame_hints");
	public static readonly Sound sfx_ingame_loosetime = new Sound("sfx_ingame_loosetime");
	public static readonly Sound sfx_ingame_pause = new Sound("sfx_ingame_pause");
	public static readonly Sound sfx_ingame_star1 = new Sound("sfx_ingame_star1");
	public static readonly Sound sfx_ingame_star2 = new Sound("sfx_ingame_star2");
	public static readonly Sound sfx_ingame_star3 = new Sound("sfx_ingame_star3");
	public static readonly Sound sfx_ingame_wrong = new Sound("sfx_ingame_wrong");
	public static readonly Sound sfx_menu_back = new Sound("sfx_menu_back");
	public static readonly Sound sfx_menu_buy = new Sound("sfx_menu_buy");
	public static readonly Sound sfx_menu_click = new Sound("sfx_menu_click");
	public static readonly Sound sfx_menu_cutsounds = new Sound("sfx_menu_cutsounds");
	public static readonly Sound sfx_menu_havefun = new Sound("sfx_menu_havefun");
	public static readonly Sound sfx_menu_nextimage = new Sound("sfx_menu_nextimage");
	public static readonly Sound sfx_menu_nextimage_left = new Sound("sfx_menu_nextimage_left");
	public static readonly Sound sfx_menu_nextpage = new Sound("sfx_menu_nextpage");
	public static readonly Sound sfx_menu_popup = new Sound("sfx_menu_popup");
	public static readonly Sound sfx_menu_start = new Sound("sfx_menu_start");
}

/// <summary>
/// One-shot effect: plays in the first idle slot from 2 upward and never loops.
/// </summary>
public class Sound : AudioClipEx
{
	public Sound(string pName )
		: base(pName) {
	}

	public override void Play()
	{
		AudioPlayerEx.playSound(this);
	}

	public override void Stop()
	{
		AudioPlayerEx.stopSound(this);
	}
}

/// <summary>
/// Looping track that lives in slot 0, or in slot 1 while a crossfade brings it in.
/// </summary>
public class Music : AudioClipEx
{
	public Music(string pName )
		: base(pName) {
	}

	public override void Play()
	{
		AudioPlayerEx.playMusic(this);
	}

	public override void Stop()
	{
		AudioPlayerEx.stopMusic(this);
	}

	/// <summary>
	/// Crossfades from whatever is in slot 0 to this track over pFade seconds, driven by
	/// AudioPlayerEx.FixedUpdate.
	/// </summary>
	public void PlayFade(float pFade)
	{
		AudioPlayerEx.playFade2Music(this, pFade);
	}
}

public abstract class AudioClipEx
{
	// P U B L I C
	private AudioClipEx() {}
	public string name { get { return _name; }}
	public AudioClipEx(string pName )
	{
		_name = pName;
		_loaded = false;
	}

	public bool isLoaded { get { return _loaded; } }
	public bool isPlaying { get { return AudioPlayerEx.isThisSoundPlaying(this); } }
	/// <summary>
	/// Loads on first access and marks the entry loaded even if Resources.Load found nothing, so a
	/// missing asset keeps returning null without another load attempt until Release.
	/// </summary>
	public AudioClip clip
	{
		get
		{
			if(!_loaded)
			{
				_clip = (AudioClip)Resources.Load("Sfx/" + _name, typeof(AudioClip));
				_loaded = true;
			}
			return _clip;
		}
	}

	/// <summary>
	/// Drops the cached clip so the next clip access reloads it; the source link is kept.
	/// </summary>
	public void Release()
	{
		if(_loaded)
		{
			_loaded = false;
			_clip = null;
			System.GC.Collect();
		}
	}

	public override string ToString()
	{
		return "Music_" + _name;
	}

	public abstract void Play();
	public abstract void Stop();

	public AudioSource source { get { return _source; } set { _source = value; } }
	/// <summary>
	/// Reads 0 and ignores writes until a play call has assigned a source, which is the pool slot
	/// most recently used for this entry.
	/// </summary>
	public float volume
	{
		get
		{
			var a = source;
			return a == null ? 0F : a.volume;
		}
		set
		{
			var a = source;
			if(a == null)
				return;
			a.volume = value;
		}
	}

	/// <summary>
	/// Volume a Sound starts at in playSound; the music paths set slot volume themselves and do not
	/// read it.
	/// </summary>
	public float baseVolume = 1f;

	// P R I V A T E
	private bool _loaded;
	private string _name;
	private AudioClip _clip;
	private AudioSource _source;
}

public class AudioPlayerEx
{
	private AudioPlayerEx() {}

	/// <summary>
	/// Setting either switch persists it immediately as 1 or 0 under the "sound" or "music"
	/// PlayerPrefs key; Initialize reads them back with 1 as the default.
	/// </summary>
	public static bool SoundEnabled
	{
		get { return soundEnabled; }
		set {
			soundEnabled = value;
			PlayerPrefs.SetInt("sound", soundEnabled ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public static bool MusicEnabled
	{
		get { return musicEnabled; }
		set {
			musicEnabled = value;
			PlayerPrefs.SetInt("music", musicEnabled ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Adds ten AudioSource components to pGameObject; calling it twice adds ten more and abandons
	/// the first set.
	/// </summary>
	public static void Initialize(GameObject pGameObject)
	{
		gameObject = pGameObject;
		soundEnabled	= PlayerPrefs.GetInt("sound", 1) == 1;
		musicEnabled	= PlayerPrefs.GetInt("music", 1) == 1;
		listAudio		= new AudioSource[10];
		for(int i = 0; i < listAudio.Length; ++i)
		{
			var audio = gameObject.AddComponent<AudioSource>();
			audio.mute							= false;
			audio.bypassEffects					= false;
			audio.bypassListenerEffects			= false;
			audio.bypassReverbZones				= false;
			audio.loop							= false;
			audio.playOnAwake					= true;
			audio.priority						= 128;
			audio.volume						= 1.0F;
			audio.pitch							= 1.0F;
			listAudio[i]						= audio;
		}
	}

	/// <summary>
	/// Returns false whenever the entry's category is switched off, even if a source is still
	/// audible; otherwise it matches by comparing each playing clip's asset name with the entry's
	/// name.
	/// </summary>
	public static bool isThisSoundPlaying(AudioClipEx clip)
	{
		if(!(clip is Music ? musicEnabled : soundEnabled))
			return false;
		foreach(AudioSource audio in listAudio)
		{
			if(audio == null)
				continue;
			if(!audio.isPlaying)
				continue;
			if(!audio.clip.name.Equals(clip.name))
				continue;
			return true;
		}
		return false;
	}

	public static void playSound(AudioClipEx clip)
	{
		if(!soundEnabled)
			return;
		// Starts at 2 so effects never take the music slots; if slots 2 to 9 are all busy the
		// sound is dropped.
		for(int i = 2; i < listAudio.Length; ++i)
		{
			AudioSource audio = listAudio[i];
			if(audio == null)
				continue;
			if(audio.isPlaying)
				continue;
			audio.clip = clip.clip;
			audio.loop = false;
			audio.volume = clip.baseVolume;
			clip.source = audio;
			audio.Play();
			break;
		}
	}

	public static void stopSound(AudioClipEx clip)
	{
		foreach(AudioSource audio in listAudio)
		{
			if(audio == null)
				continue;
			if(!audio.isPlaying)
				continue;
			if(!audio.clip.name.Equals(clip.name))
				continue;
			audio.Stop();
		}
	}

	/// <summary>
	/// With fade 0 the track starts at full volume and any pending fade-in or fade-out is
	/// cancelled; otherwise it starts silent and fadePlay ramps it to 1 over fade seconds.
	/// </summary>
	public static void playMusic(AudioClipEx clip, float fade = 0)
	{
		if(!musicEnabled)
			return;
		if(fade == 0)
		{
			listAudio[0].volume = 1;
			listAudio[0].clip = clip.clip;
			listAudio[0].loop = true;
			listAudio[0].Play();
			clip.source = listAudio[0];
			fadePlay = false;
			fadeStop = false;
		}
		else
		{
			timeCur = 0;
			timeFade = fade;
			fadePlay = true;
			listAudio[0].volume = 0;
			listAudio[0].clip = clip.clip;
			listAudio[0].loop = true;
			listAudio[0].Play();
			clip.source = listAudio[0];
		}
	}

	/// <summary>
	/// Starts the new track silent in slot 1; FixedUpdate later swaps slots 0 and 1 so the finished
	/// track ends up in slot 0.
	/// </summary>
	public static void playFade2Music(AudioClipEx clip, float fade = 0)
	{
		if(!musicEnabled)
			return;
		timeCur = 0;
		timeFade = fade;
		fade2Music = true;
		listAudio[1].volume = 0;
		listAudio[1].clip = clip.clip;
		listAudio[1].loop = true;
		listAudio[1].Play();
		clip.source = listAudio[1];
	}

	/// <summary>
	/// Searches every slot by name, so it also stops a matching clip playing in a sound-effect
	/// slot.
	/// </summary>
	public static void stopMusic(AudioClipEx clip)
	{
		foreach(AudioSource audio in listAudio)
		{
			if(audio == null)
				continue;
			if(!audio.isPlaying)
				continue;
			if(!audio.clip.name.Equals(clip.name))
				continue;
			audio.Stop();
		}
	}

	/// <summary>
	/// Affects slot 0 only; a positive fade is carried out by FixedUpdate, anything else stops at
	/// once.
	/// </summary>
	public static void stopMusic(float fade)
	{
		if(fade > 0) {
			timeCur = 0;
			fadeStop = true;
			timeFade = fade;
		} else {
			if(listAudio[0].clip != null)
				listAudio[0].Stop();
		}
	}

	/// <summary>
	/// A nonzero fade only arms fadePause; the volume drop and the actual Pause happen in
	/// FixedUpdate.
	/// </summary>
	public static void pauseMusic(float fade = 0)
	{
		if(!musicEnabled)
			return;
		if(listAudio[0].clip != null) {
			if(fade == 0) {
				listAudio[0].Pause();
				fadePause = false;
			} else {
				timeCur = 0;
				timeFade = fade;
				fadePause = true;
			}
		}
	}

	public static void resumeMusic(float fade = 0)
	{
		if(!musicEnabled)
			return;
		if(listAudio[0].clip != null) {
			if(fade == 0) {
				listAudio[0].volume = 1;
				listAudio[0].Play();
			} else {
				timeCur = 0;
				timeFade = fade;
				fadePlay = true;
				listAudio[0].volume = 0;
				listAudio[0].Play();
			}
		}
	}

	/// <summary>
	/// timeCur and timeFade are shared by every fade flag, so starting any fade restarts the clock
	/// of one still running. Example: crossfade of 2 s with 0.02 s fixed steps gives value 0.5
	/// after 50 steps, slot 0 at 0.5 and slot 1 at 0.5.
	/// </summary>
	public static void FixedUpdate()
	{
		float value;
		if(fade2Music) {
			timeCur += Time.fixedDeltaTime;
			if(timeCur > timeFade) {
				value = 1;
			} else {
				value = timeCur / timeFade;
			}
			listAudio[0].volume = 1 - value;
			listAudio[1].volume = value;
			// value is exactly 1 only through the clamp above, that is once timeCur exceeds
			// timeFade, so the swap runs once per crossfade.
			if(value == 1) {
				listAudio[0].Stop();
				AudioSource temp = listAudio[0];
				listAudio[0] = listAudio[1];
				listAudio[1] = temp;
				fade2Music = false;
			}
		}
		if(fadeStop) {
			timeCur += Time.fixedDeltaTime;
			if(timeCur > timeFade) {
				value = 0;
			} else {
				value = 1 - timeCur / timeFade;
			}
			listAudio[0].volume = value;
			if(value == 0) {
				listAudio[0].Stop();
				fadeStop = false;
			}
		}
		// Same ramp as fadeStop, but the source is paused rather than stopped so resumeMusic can
		// continue it.
		if(fadePause) {
			timeCur += Time.fixedDeltaTime;
			if(timeCur > timeFade) {
				value = 0;
			} else {
				value = 1 - timeCur / timeFade;
			}
			listAudio[0].volume = value;
			if(value == 0) {
				listAudio[0].Pause();
				fadePause = false;
			}
		}
		// Ramps slot 0 upward, cancelling after the step where timeCur passes timeFade.
		if(fadePlay) {
			timeCur += Time.fixedDeltaTime;
			if(timeCur > timeFade) {
				value = 1;
			} else {
				value = timeCur / timeFade;
			}
			listAudio[0].volume = value;
			if(value == 1) {
				fadePlay = false;
			}
		}
	}

	public static void toggleSound()
	{
		if(soundEnabled) {
			AudioPlayerEx.SoundEnabled = false;
		} else {
			AudioPlayerEx.SoundEnabled = true;
		}
	}

	/// <summary>
	/// Turning music off also stops slot 0 without fading; turning it on does not restart anything.
	/// </summary>
	public static void toggleMusic()
	{
		if(musicEnabled) {
			AudioPlayerEx.MusicEnabled = false;
			AudioPlayerEx.stopMusic(0);
		} else {
			AudioPlayerEx.MusicEnabled = true;
		}
	}

	private static bool soundEnabled;
	private static bool musicEnabled;
	private static GameObject gameObject;
	/// <summary>
	/// Index 0 and 1 are swapped after each crossfade, so a slot's role follows its index, not the
	/// component.
	/// </summary>
	private static AudioSource[] listAudio;
	private static bool fade2Music;
	private static bool fadeStop;
	private static bool fadePlay;
	private static bool fadePause;
	private static float timeCur;
	private static float timeFade;
}

}
