/*
 * Drives the in-game heads-up display: a countdown clock with penalty and bonus seconds, a ticking
 * sound near the end, a hint button whose persistent stock refills after enough minutes, and a row
 * of marks that track found targets. Start finds the widgets, wires the hint and stop buttons and
 * calls Init. MakeMarks builds "M" and "F" children under marks_root, which Found and FoundBy
 * later fade in or recolour by name. Update runs each frame: it refills hints, pauses while the
 * pause camera is up, routes UI input, refreshes the bar and label, and calls InGame.I.TimeOver
 * once time runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HUD : Stage
{
	/// <summary>
	/// Holds a count of whole minutes (DateTime ticks divided by ticks per minute) stored as an
	/// int, compared against the current minute for hint refills.
	/// </summary>
	public Persistant_int lastHintUsed;
    public static HUD I;
    /// <summary>
    /// A negative value turns off the countdown: RemainingTime returns 0 and Update returns before
    /// writing the clock label.
    /// </summary>
    public float maximum_time = 10;
    public GameObject help, stop, pause;
    private UISprite clock_elapsing;
    private UILabel clock;
    private UISprite[] marks;
    private UISprite[] marks_shadow;
    public float height;
    public Timer timer;
    private float previous_time;
    public float __error_time = 0.0f;
    public float bonus_time = 0.0f;

    public Persistant_int helpers;
    public int nb_cheated;
    public int nb_errors;
    public int nb_total_errors;
    public int nb_total_errors_p1, nb_total_errors_p2;
    public int nb_targets;
    public int nb_total_found;
    public int nb_found_p1; /* for vs mode */
    public int nb_total_found_p1;
    public int nb_found_p2;
    public int nb_total_found_p2;
    public int nb_found;
    bool[] found = null;
    public GameObject marks_root;

    private GameObject Main_pause_Camera;
    private GameObject gameObject_Camera;
    private UICamera gameObject_UICamera;
    private UILabel lbl_help_quantity;

    public HUD()
    {
        I = this;
    }
	
	/// <summary>
	/// Setting the penalty also seeks the ticking sound so its position matches the time left, e.g.
	/// clock_time 8 and 5 seconds remaining puts the sound 3 seconds in.
	/// </summary>
	public float error_time
	{
		get { return __error_time; }
		set
		{
			__error_time = value;

			theclock.time = clock_time - RemainingTime();
		}
	}

	/// <summary>
	/// Elapsed timer seconds minus previous_time; RestartTimer sets previous_time to 0, so after a
	/// restart this equals TotalTime.
	/// </summary>
	public float TimeUsed()
	{
		if (timer == null) return 0;

		return timer.Elapsed() - previous_time;
	}

	public float TotalTime()
	{
		if (timer == null) return 0;

		return timer.Elapsed();
	}
		
    void Start()
    {
	lastHintUsed = Memory.Get("last_hint_used", 0);
        helpers = Memory.Get("helpers", 2);
        error_time = 0.0f;

        clock_elapsing = SuckLess.FindFirst<UISprite>(gameObject, "ingame_timer_bar");
        marks_root = SuckLess.RecChild(gameObject, "Marks");
        // Filled horizontally and inverted; Update sets fillAmount to the fraction of maximum_time
        // still left.
        clock_elapsing.type = UIBasicSprite.Type.Filled;
        clock_elapsing.fillDirection = UIBasicSprite.FillDirection.Horizontal;
        clock_elapsing.invert = true;

        
        clock = SuckLess.FindFirst<UILabel>(gameObject, "Clock");
		
        PSD_Layer l1 = SuckLess.FindFirst<PSD_Layer>(gameObject, "ingame_timer_bg");
		PSD_Layer l2 = SuckLess.FindFirst<PSD_Layer>(gameObject, "ingame_timer_bg_ref");
		// Aligns the timer background layer vertically with its reference layer.
		l1.y = l2.y;

        height = 5;

        pause = SuckLess.Find(this, "BTN Pause");
        help = SuckLess.Find(this, "BTN Help");
        stop = SuckLess.Find(this, "BTN Blind Stop");

        RunClick c = GameObjectExtension.OnClick(help, "h");
        c.NoSound().Run += () => {
	    long last_hint_used_now = DateTime.Now.Ticks / TimeSpan.TicksPerMinute; // whole minutes
            if (helpers.Value <= 0) {
                Extend_Sound.P(MakeSound.I.sfx_ingame_wrong);
                string ts = TextManager.translate["no_hints"];
		// Tells the player how long until the refill in Update, e.g. last hint at minute 1000 and
		// now minute 1020 gives 56 - 20 = 36.
		long wait_minutes = 56L - (last_hint_used_now - lastHintUsed.Value);
                ts = ts.Replace("XXX", "" + wait_minutes);
                Automata.I.Alert(ts);
            } else {
                // Spends one hint, shows the new count through the button's state_factor and
                // stamps the current minute for the refill check.
                helpers.Value -= 1;
                SuckLess.Get<ButtonSprite>(help).state_factor = helpers.Value;
		lastHintUsed.Value = (int) last_hint_used_now;

                InGame.I.Help();
            }
        };
        ButtonSprite bs2 = SuckLess.Get<ButtonSprite>(help);
        bs2.state_factor = helpers.Value;
		bs2.state = 0;

        RunClick c2 = GameObjectExtension.OnClick(stop, "x");
        // Stopping the clock sound first keeps it from ticking while TimeOver ends the current
        // player's game.
        c2.Run += () => {
			// instead of timeout, we just play the end of the game for the current player
			TheClock().Stop(); 
            InGame.I.TimeOver();

        };

        Init();
    }

    /// <summary>
    /// Rebuilds the marks: existing children are destroyed, then nb copies of the spot background
    /// are spread evenly from the template's x to the mirrored x at SpotUI.width - x - width. With
    /// nb = 3 the lerp factors are 0, 0.5 and 1; with nb = 1 the factor is 0, which avoids dividing
    /// by zero. Each front mark gets a hidden "F" twin, offset by the same displacement as the two
    /// templates, that Found and FoundBy later show.
    /// </summary>
    public void MakeMarks (int nb)
    {
        nb_targets = nb;
        GameObject root = marks_root;
        foreach (Transform t in root.transform)
	    Destroy(t.gameObject);

        GameObject rref = SuckLess.RecChild(gameObject, "ingame_spot_blue_on");
        GameObject fref = SuckLess.RecChild(gameObject, "ingame_spot_bg");

        Vector3 frefP = fref.transform.localPosition;
        int fw = SuckLess.Get<UISprite>(fref).width;
        Vector3 lastP = new Vector3(SpotUI.width - frefP.x - fw, frefP.y, frefP.z);
        Vector3 disp = fref.transform.localPosition - rref.transform.localPosition;
        Vector3 one = new Vector3(1, 1, 1);
        for (int i = 0; i < nb; i++) {
            GameObject spot_front = Instantiate(fref);
            spot_front.name = ("M" + i);
            Destroy(SuckLess.Get<PSD_Layer>(spot_front));
            spot_front.transform.parent = root.transform;
            spot_front.transform.localScale = one;

		    Vector3 newpos = Vector3.Lerp(frefP, lastP, nb > 1 ? (float)i/(nb-1) : 0);
			spot_front.transform.localPosition = newpos;

            SuckLess.Get<UISprite>(spot_front).alpha = 1.0f;

            GameObject spot_back = Instantiate(rref);
            Destroy(SuckLess.Get<PSD_Layer>(spot_back));
            spot_back.name = "F" + i;
            spot_back.transform.parent = root.transform;
            spot_back.transform.localScale = one;
            spot_back.transform.localPosition = newpos - disp;
			SuckLess.Get<UISprite>(spot_back).alpha = 0;

			// In classic mode the front marks fly away and the "F" twins are deactivated, so later
			// Found and FoundBy changes are not seen.
			if (MagmaMenu.I.mode == (int)GameMode.GAME_MODE_CLASSIC)
            {				
                StartCoroutine(DisapearMark(spot_front));

				// dont change look of targets
                spot_back.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits 2 seconds, then over 1.5 seconds of Time.fixedTime moves the mark linearly toward the
    /// stop button. The term t(t-1)·1.5 dips it by up to 0.375 units at t = 0.5, where the scale
    /// also peaks at 1.5 times, while alpha fades to 0. One final frame runs with t clamped to 1
    /// before the mark is deactivated.
    /// </summary>
    private IEnumerator DisapearMark(GameObject g)
    {
        yield return new WaitForSeconds(2.0f);

        Vector3 target = stop.transform.position;
        Vector3 orig = g.transform.position;
        Vector3 origScale = g.transform.localScale;

        UISprite s = SuckLess.Get<UISprite>(g);
        float start = Time.fixedTime;
        while (true)
        {
            float now = Time.fixedTime;
            float t = now - start;
            t /= 1.5f;
            bool exit = (t > 1);
            if (exit) t = 1;
            Vector3 vertical = new Vector3(0, t*(t-1)*1.5f, 0);
            g.transform.position = (1 - t) * orig + t * target + vertical;
            g.transform.localScale = (1 + 2 * t * (1 - t)) * origScale;
            s.alpha = (1 - t);
            yield return new WaitForEndOfFrame();
            if (exit) break;

        }
        g.SetActive(false);
    }

    /// <summary>
    /// Resets only per-round counts; Found(0) hides every "F" mark.
    /// </summary>
    public void Init()
    {
        Found(0);
        nb_found_p1 = nb_found_p2 = 0;
        nb_errors = 0;
        nb_cheated = 0;
    }

    /// <summary>
    /// Replaces the timer and clears the penalty but leaves counters, bonus_time and previous_time
    /// as they are.
    /// </summary>
    public void UnsafeRestartTimer()
    {
        timer = new Timer();
        error_time = 0.0f;
    }

    /// <summary>
    /// Full reset of every counter, penalty, bonus and timer, then shows the buttons again.
    /// </summary>
    public void RestartTimer()
    {
        Init();
        error_time = 0.0f;
        nb_cheated = 0;
        nb_total_errors_p1 = nb_total_errors_p2 = nb_found_p1 = nb_total_errors = nb_errors = 0;
        nb_total_found_p1 = nb_total_found_p2 = nb_found_p2 = nb_total_found = 0;
        timer = new Timer();
        previous_time = 0.0f;
        bonus_time = 0.0f;
		ShowSelf();
    }

    /// <summary>
    /// E.g. maximum 60, bonus 5, elapsed 20 and penalty 3 gives 42 seconds; with no timer or a
    /// negative maximum it returns 0.
    /// </summary>
    public float RemainingTime()
    {
        if (maximum_time < 0 || timer == null) {
            return 0;
        }
        return maximum_time + bonus_time - timer.Elapsed() - error_time;
    }

    void Update()
    {

     long last_hint_used_now = DateTime.Now.Ticks / TimeSpan.TicksPerMinute;

		// Once more than 55 minutes have passed since the stamped minute, the hint stock is set
		// back to 2 and the stamp moves to now.
		if (last_hint_used_now - lastHintUsed.Value > 55)
		{
			lastHintUsed.Value = (int)last_hint_used_now; 
			helpers.Value = 2;
		}

		CheckClock();

        if (timer == null) {
            Debug.Log("timer: " + timer);
            return;
        }

        if (Main_pause_Camera == null)
        {
            Main_pause_Camera = SuckLess.Get(Main.pause, "Camera");
        }

        // While the pause camera is visible the timer is held paused and the rest of the frame is
        // skipped; OnEnter calls Continue.
        if (Main_pause_Camera.activeInHierarchy) {
            if (!timer.paused) {
                timer.Pause();
            }
            return;
        }

        if (gameObject_Camera == null) {
            gameObject_Camera = SuckLess.Get(gameObject, "Camera");
        }

        if (!gameObject_Camera.activeInHierarchy) {
            return;
        }
        bool b =
            (Main.pause.activeInHierarchy) ||
            (Main.goodjob_classic.activeInHierarchy) ||
            (Main.goodjob_twoplayers.activeInHierarchy);

        if (gameObject_UICamera == null) {
            gameObject_UICamera = SuckLess.Get<UICamera>(gameObject, "Camera");
        }

        // A mask of 0 blocks UI input while the pause or good-job screens are active; otherwise
        // only this object's layer receives events.
        if (b) {
            gameObject_UICamera.eventReceiverMask = 0;
        } else {
            gameObject_UICamera.eventReceiverMask = 1 << gameObject.layer;
        }
        if (lbl_help_quantity == null) {
            lbl_help_quantity = SuckLess.Find<UILabel>(this, "LBL Help Quantity");
        }
        lbl_help_quantity.text = "" + helpers.Value;

        float remaining =  RemainingTime();

        clock_elapsing.fillAmount = remaining / maximum_time;

		if ( ! InGame.I.NotPlaying && ShouldShowSelf()) ShowSelf();


        if (maximum_time < 0) {
			return;
		}
		
		clock.text = "" + ((int)Mathf.Max(0, remaining));

        if (remaining < 0) {
			InGame.I.TimeOver ();
        }

        // if a popup is there, even the main menu, stop clock sound
        if (Automata.I.popup == Main.pause) {
            if (theclock.isPlaying) {
                theclock.Stop();
            }
            return;
	    }

		// Ticking plays during the last clock_time seconds and is seeked so it ends as the count
		// hits zero, e.g. 6 seconds left with clock_time 8 starts it 2 seconds in. It starts only
		// while InGame.I.playing and is stopped once the game is won.
		if (remaining < clock_time) {
			if (! theclock.isPlaying) {
                if (InGame.I.playing) {
				Extend_Sound.P (theclock);
				theclock.time = clock_time - remaining;
                }
			} else {
				if (InGame.I.won == true) {
					theclock.Stop();
				} else { // because we already stopped the music
				}
			}


		} else {
			if (theclock.isPlaying) {
				theclock.Stop();
			}
		}
    }

	/// <summary>
	/// Stops whichever ticking sound fits the mode while the pause popup is up.
	/// </summary>
	void CheckClock() 
	{
		// if a popup is there, even the main menu, stop clock sound
		bool fast = (MagmaMenu.I.mode == (int) GameMode.GAME_MODE_ULTRA_TIME);
		AudioSource theclock = fast 
			? MakeSound.I.sfx_ingame_clockfast 
				: MakeSound.I.sfx_ingame_clock;
		
		if (Automata.I.popup == Main.pause) {
			if (theclock.isPlaying) {
				theclock.Stop();
			}
			return;
		}

	}
   
	bool is_fast
	{
		get
		{
			return (MagmaMenu.I.mode == (int) GameMode.GAME_MODE_ULTRA_TIME);
		}
	}

	/// <summary>
	/// Length of the ticking window: 2 seconds in ultra-time mode, otherwise 8.
	/// </summary>
	float clock_time
	{
		get
		{
			return is_fast ? 2 : 8;
		}
	}

	AudioSource theclock
	{
		get
		{
			return is_fast 
				? MakeSound.I.sfx_ingame_clockfast
					: MakeSound.I.sfx_ingame_clock;
		}
	}

	public void Pause()
	{
		timer.Pause();
	}

    /// <summary>
    /// Player 0 counts toward the first player's total and any other value toward the second; both
    /// grand totals always grow.
    /// </summary>
    public void Error(int player)
    {
        if (player == 0) {
            nb_total_errors_p1++;
        } else {
            nb_total_errors_p2++;
        }
        nb_total_errors++;
        nb_errors++;
    }

    /// <summary>
    /// Shows the first N "F" marks and hides the rest, reallocating the flags when the target count
    /// changes. Only marks whose flag changes are looked up, e.g. going from 2 to 3 of 4 touches
    /// just index 2.
    /// </summary>
    public void Found(int N)
    {
        if (found == null || found.Length != nb_targets) {
            found = new bool[nb_targets];
        }
        nb_found = N;
        for (int i = 0; i < nb_targets; i++) {
            bool b = (i < N);
            if (found[i] == b) continue;
            found[i] = b;
            GameObject root = SuckLess.RecChild(gameObject, "F" + i);
            UISprite s = SuckLess.Get<UISprite>(root);
            s.alpha = b ? 1 : 0;
        }
    }

    /// <summary>
    /// Cheated finds turn mark i red and count toward nb_cheated, player 0 turns it green, and any
    /// other player leaves it blue.
    /// </summary>
    public void FoundBy(int i, int player, bool cheated)
    {
        if (cheated) {
            nb_cheated++;
        } else if (player == 0) {
            nb_total_found_p1++;
            nb_found_p1++;
        } else {
            nb_total_found_p2++;
            nb_found_p2++;
        }
        string path = "ingame_spot_blue_on";
        if (cheated) {
            path = "ingame_spot_red_on";
        } else if (player == 0) {
            path = "ingame_spot_green_on";
        }
        SuckLess.Get<UISprite>(SuckLess.RecChild(gameObject, "F" + i)).spriteName = path;
    }

    public void HideSelf()
    {
	Mode.Hide(I.help);
	Mode.Hide(I.stop);
	Mode.Hide(I.pause);
    }

    public bool visible_help = false, visible_stop = false, visible_pause = false;
    public bool was_visible_help = false, was_visible_stop = false, was_visible_pause = false;

    /// <summary>
    /// Help and stop follow their was_visible flags, while pause is always shown.
    /// </summary>
    public void ShowSelf()
    {
        Mode.SetVisible(I.help, was_visible_help);
        Mode.SetVisible(I.stop, was_visible_stop);
        Mode.Show(I.pause);
    }

    public bool ShouldShowSelf()
    {
        return !visible_pause;
    }

    public override void OnLeave()
    {
        timer.Pause();

        base.OnLeave();
    }

    /// <summary>
    /// The first entry creates the timer through RestartTimer; every entry then resumes it.
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();

        if (timer == null)
        {
            RestartTimer();
        }
        timer.Continue();

        ShowSelf();
    }

    /// <summary>
    /// Picks the same sound as the theclock property and is used by the stop button.
    /// </summary>
    public AudioSource TheClock()
    {
	bool fast = (MagmaMenu.I.mode == (int) GameMode.GAME_MODE_ULTRA_TIME);
	return fast 
	    ? MakeSound.I.sfx_ingame_clockfast 
	    : MakeSound.I.sfx_ingame_clock;
    }
}
