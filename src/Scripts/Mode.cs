/*
 * Holds one game mode's rules and applies them to HUD, Achievements and the stored money. NewGame
 * or ContinueGame first runs Setup to push the time limit and help and stop visibility into HUD.
 * During play Found earns 10 coins a difference and Error adds 5 penalty seconds. Won or TimeOver
 * reach Result, which pauses and shows a popup, and FinishGame later banks the coins and counts
 * the game. Subclasses change only index, time, the flags, the popup, and Mode_Fast's continue and
 * time-out.
 */
using UnityEngine;

// The rules of a game: InGame.I.mode, made by MagmaMenu.SetDifficultyMode.
public class Mode
{
	public int increment_money;
	public bool two_players;
	protected int index = MagmaMenu.MODE_CLASSIC;
	/// <summary>
	/// Seconds given to HUD.I.maximum_time; a negative value, as Mode_Free's -1, makes the game
	/// untimed, which Setup and Found check.
	/// </summary>
	protected float time = 60;
	protected bool penalty = true, help = true, stop;

	public void NewGame()
	{
		Setup();
		// A fresh clock now: the previous game's may be out already.
		HUD.I.UnsafeRestartTimer();
		HUD.I.bonus_time = 0;
	}

	public virtual void ContinueGame()
	{
		Setup();
		// The clock runs on, the next image gets its own time.
		HUD.I.bonus_time = HUD.I.TotalTime() + HUD.I.error_time;
	}

	protected void Setup()
	{
		HUD.I.maximum_time = time;
		HUD.I.was_visible_help = help;
		HUD.I.was_visible_stop = stop;
		increment_money = 0;
		// HUD.Update writes no clock in an untimed game: clear the last game's.
		if (time < 0)
			SuckLess.FindFirst<UILabel>(HUD.I.gameObject, "Clock").text = "";
	}

	public void Found()
	{
		increment_money += 10;
		if (time < 0)
			return;
		// Keeps the fewest seconds left at any find; the cast truncates, so 12.8 seconds left
		// counts as 12.
		int left = (int)HUD.I.RemainingTime();
		Persistant_int worst = Achievements.I.worst_diff_time_found;
		if (left < worst.Value)
			worst.Value = left;
	}

	public void Error()
	{
		if (penalty)
			HUD.I.error_time += 5;
	}

	public void Won()
	{
		Result();
	}

	public virtual void TimeOver()
	{
		if (InGame.I.won)
			return;
		Result();
	}

	protected virtual GameObject Popup()
	{
		return Main.goodjob_classic;
	}

	void Result()
	{
		HUD.I.Pause();
		GameObject p = Popup();
		// Only the goodjob_classic popup with coins earned offers the rewarded ad first; without
		// that button the popup shows at once.
		if (p == Main.goodjob_classic && increment_money > 0)
		{
			BTN_popupUnityAds ads = SuckLess.Find<BTN_popupUnityAds>(Automata.I, "BTN UnityAds Yes");
			if (ads != null)
			{
				// Its Yes and No lead on to goodjob_classic.
				ads.showPopup();
				return;
			}
		}
		Automata.I.ShowPopup(p);
	}

	public void FinishGame(int stars)
	{
		// The ad doubles the coins, 30 earned giving 60, and the flag is cleared so the next game
		// starts without it.
		int coins = Automata.I.useUnityAds ? 2 * increment_money : increment_money;
		Automata.I.useUnityAds = false;
		Pref.I.Money.Value += coins;
		Achievements a = Achievements.I;
		a.total_money_won.Value += coins;
		Persistant_int best = InGame.I.current_level.best_stars;
		if (stars > best.Value)
			best.Value = stars;
		a.nb_images_done.Value++;
		a.nb_modes[index].Value++;
		a.nb_modes_diff[MagmaMenu.I.difficulty][index].Value++;
		if (stars == 3 && index == MagmaMenu.MODE_BLIND)
			a.nb_3stars_blind.Value++;
		if (stars == 3 && index == MagmaMenu.MODE_FAST)
			a.nb_3stars_hard.Value++;
	}

	public static void Show(GameObject g)
	{
		SetVisible(g, true);
	}

	public static void Hide(GameObject g)
	{
		SetVisible(g, false);
	}

	public static void SetVisible(GameObject g, bool b)
	{
		if (g == null)
			return;
		ButtonSprite s = SuckLess.Get<ButtonSprite>(g);
		if (s != null)
			s.SetVisible(b);
		HUD h = HUD.I;
		// Also keeps HUD's visible_ flag for help, stop or pause in step with what is shown.
		if (g == h.help)
			h.visible_help = b;
		else if (g == h.stop)
			h.visible_stop = b;
		else if (g == h.pause)
			h.visible_pause = b;
	}
}

public class Mode_Classic : Mode
{
}

// A race over a series of images on one clock.
public class Mode_Fast : Mode
{
	public Mode_Fast()
	{
		index = MagmaMenu.MODE_FAST;
		time = 30;
	}

	/// <summary>
	/// Skips the base's reset of bonus_time; Setup still restores the 30-second limit and clears
	/// increment_money.
	/// </summary>
	public override void ContinueGame()
	{
		Setup();
	}

	public override void TimeOver()
	{
		// Running out of time ends the series on the endgame screen instead of a result popup.
		if (!InGame.I.won)
			Automata.I.Show(Main.endgame);
	}

	protected override GameObject Popup()
	{
		return Main.goodjob_hardspot;
	}
}

public class Mode_Blind : Mode
{
	public Mode_Blind()
	{
		index = MagmaMenu.MODE_BLIND;
		stop = true;
	}
}

public class Mode_TwoPlayers : Mode
{
	public Mode_TwoPlayers()
	{
		index = MagmaMenu.MODE_TWO_PLAYERS;
		two_players = true;
		help = false;
		penalty = false;
	}

	protected override GameObject Popup()
	{
		return Main.goodjob_twoplayers;
	}
}

public class Mode_Free : Mode
{
	public Mode_Free()
	{
		index = MagmaMenu.MODE_FREE;
		time = -1;
		penalty = false;
	}
}
