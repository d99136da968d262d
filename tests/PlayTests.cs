// A game (first game, modes, finds and misses, hints, time, pause, results) played through the host's scene, then the rules it rests on.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays games by touching where differences are drawn, judged from each widget's rectangle on
/// screen. Play starts a game at a chosen mode and difficulty; Find, Miss and Win make a find, a
/// miss and a full win; Until steps frames until a condition holds. Find and Miss use shift, the
/// offset between the two image copies, to aim at either copy and to avoid both copies of every
/// difference. Stars, Clock and Minutes read results back. The rule tests then set HUD and mode
/// state directly and call Mode methods to check time limits, penalties, coins, stars, unlocks and
/// hint refills.
/// </summary>
public class PlayTests
{
	/// <summary>
	/// The order follows the MagmaMenu.MODE_* indices (hardspot is MODE_FAST) and the DIFF_*
	/// indices, because Play and the unlock tables index these arrays with them.
	/// </summary>
	static readonly string[] modeButtons = { "mode_btn_classic", "mode_btn_hardspot", "mode_btn_blind", "mode_btn_2players", "mode_btn_free" };
	static readonly string[] diffButtons = { "mode_btn_easy", "mode_btn_medium", "mode_btn_hard" };

	// A player who has played once opens the Mode screen, picks that mode (unlocked for the test) and difficulty, then Go (g).
	static void Play(int mode, int diff = MagmaMenu.DIFF_EASY)
	{
		Game.Start();
		// Clearing first_game makes c open the Mode screen rather than the first free game.
		MagmaMenu.I.first_game.Value = false;
		Main.mode.GetComponent<ModeScreen>().unlocked[diff][mode].Value = true;
		Game.Press("c");
		// The difficulty is tapped before the mode so that the mode being chosen is the one
		// unlocked at that difficulty.
		Tap(diffButtons[diff]);
		Tap(modeButtons[mode]);
		Game.Press("g", 2);
		Assert.Equal(Main.ingame, Game.Current);
	}

	// A touch on the first drawn widget whose name begins so (a button's sprite name ends with its state).
	static void Tap(string prefix, float wait = 0.5f)
	{
		// Matching by prefix finds the button whether its sprite ends in _off, _on or _locked.
		Rect r = UICamera.ListDrawn().First(d => d.name.StartsWith(prefix)).rect;
		Engine.Touch(r.x + r.width / 2, r.y + r.height / 2);
		Game.Wait(wait);
	}

	// Where the widget on g is drawn.
	static Rect Drawn(GameObject g)
	{
		UIWidget w = g.GetComponent<UIWidget>();
		UICamera.Drawn d = UICamera.ListDrawn().FirstOrDefault(x => x.widget == w);
		Assert.True(d != null, g.name + " is not on screen");
		return d.rect;
	}

	static GameObject Unfound()
	{
		// The first object still to find that is not yet found; First throws when none is left.
		return InGame.I.toFind.First(g => !InGame.I.found_targets.Contains(g));
	}

	// The right image starts this far right of the left one.
	static readonly float shift = SpotScene.W - (SpotScene.W / 2f - Panel.space);

	// A click on a difference still to find: where it shows (on its twin when a HUD button covers it), or on the left (side 0) or right (1) image.
	static void Find(int side = -1, GameObject g = null)
	{
		Rect r = Drawn(g ?? Unfound());
		float x = r.x + r.width / 2, y = r.y + r.height / 2;
		// With no side given, the touch moves to the other copy only when an in-game button lies
		// within 40 px of the target; an x beyond shift means the right copy, so the left one is
		// used.
		if (side < 0 && UICamera.ListDrawn().Any(d => d.name.StartsWith("ingame_btn") && !Far(d.rect, x, y)))
			side = x > shift ? 0 : 1;
		// Moving between copies adds or subtracts shift; for example, x = shift + 100 aimed at
		// side 0 becomes 100.
		if (side == 0 && x > shift) x -= shift;
		if (side == 1 && x < shift) x += shift;
		Engine.Touch(x, y);
		Game.Wait(0.5f);
	}

	// A click on the left image far from every difference.
	static void Miss()
	{
		Rect[] rs = InGame.I.toFind.Select(g => Drawn(g)).ToArray();
		// The grid scans the left image from 120 to 480 across and 120 to 500 down, in 20 px
		// steps. It touches the first point that is clear of every difference on both copies.
		for (float y = 120; y < 500; y += 20)
			for (float x = 120; x < 480; x += 20)
				if (rs.All(r => Far(r, x, y) && Far(r, x + shift, y)))
				{
					Engine.Touch(x, y);
					Game.Wait(1);
					return;
				}
		Assert.Fail("no place without a difference");
	}

	static bool Far(Rect r, float x, float y)
	{
		// True when the point is more than 40 px outside the rectangle on any side.
		return x < r.xMin - 40 || x > r.xMax + 40 || y < r.yMin - 40 || y > r.yMax + 40;
	}

	// Finds every difference left, then says no to the video offer if it comes.
	static void Win()
	{
		// At most 12 touches, so a find that does not register ends the loop instead of looping
		// forever; the loop stops once found_targets reaches nb.
		for (int i = 0; i < 12 && InGame.I.found_targets.Count < InGame.I.nb; i++)
			Find();
		Game.Wait(1.5f);
		if (Game.Shows("unityads_btn_no_off"))
			Game.Click("unityads_btn_no_off", 1);
	}

	// Time runs until that holds, at most s seconds.
	static void Until(Func<bool> c, float s)
	{
		// Steps simulated frames and fails after s seconds with the screen dumped.
		for (float t = 0; !c(); t += Engine.Step)
		{
			Assert.True(t < s, "still waiting after " + s + " s:\n" + Game.Screen());
			Engine.Frame();
		}
	}

	static int Stars()
	{
		return UICamera.ListDrawn().Count(d => d.name.StartsWith("goodjob_star_"));
	}

	static int Clock()
	{
		// int.Parse throws on the empty clock of an untimed game.
		return int.Parse(Game.Label("Clock"));
	}

	static int Minutes()
	{
		// Whole minutes since DateTime's zero, the unit that HUD.I.lastHintUsed is compared in.
		return (int)(DateTime.Now.Ticks / TimeSpan.TicksPerMinute);
	}

	// === playing ===

	[Fact]
	public void FirstGameIsEasyFreeOnAnOwnedImageWithThePointer()
	{
		Game.Start();
		// On the first game, two presses of c go straight into a Free game with 8 differences, an
		// owned image and no clock.
		Game.Press("c", 2);
		Assert.Equal(Main.ingame, Game.Current);
		Assert.IsType<Mode_Free>(InGame.I.mode);
		Assert.Equal(8, InGame.I.nb);
		Assert.True(InGame.I.current_level.available.Value);
		Assert.Equal("", Game.Label("Clock"));
		GameObject target = SuckLess.Find<Tuto_Classic>(InGame.I, "Tuto").toFind;
		Rect t = Drawn(target), p = UICamera.ListDrawn().First(d => d.name == "tuto_found").rect;
		// The pointer's centre lies inside the tutorial target. Finding that target turns the
		// tutorial off and hides the pointer.
		Assert.InRange(p.x + p.width / 2, t.x, t.xMax);
		Assert.InRange(p.y + p.height / 2, t.y, t.yMax);
		Find(-1, target);
		Assert.False(Pref.I.Tuto.Value);
		Assert.False(Game.Shows("tuto_pointer"));
		Game.NoError();
	}

	[Fact]
	public void ModeLockedUntilAGameOfTheModeBeforeAtThatDifficulty()
	{
		Game.Start();
		Game.Press("c", 2);
		Win();
		Game.Click("goodjob_btn_home_off");
		Game.Press("c");
		Assert.Equal(Main.mode, Game.Current);
		// After the first game, Classic at Easy is chosen and hardspot is locked; clicking it only
		// alerts, and Go plays Classic.
		Game.Click("mode_btn_hardspot_locked");
		Assert.Equal(TextManager.translate["mode_locked"], Game.Label("lbl_alert"));
		Game.Press("g", 2);
		Assert.IsType<Mode_Classic>(InGame.I.mode);
		// Winning that Classic game unlocks hardspot at Easy only; Blind stays locked, and
		// hardspot is locked again at Medium.
		Assert.False(Main.mode.GetComponent<ModeScreen>().unlocked[0][1].Value);
		Win();
		Game.Wait(2);
		Assert.Equal("HardSpot mode unlocked at Easy difficulty!", Game.Label("lbl_achiev_title"));
		Game.Click("goodjob_btn_home_off");
		Game.Press("c");
		Assert.True(Game.Shows("mode_btn_hardspot_off"));
		Assert.True(Game.Shows("mode_btn_blind_locked"));
		Tap("mode_btn_medium");
		Assert.True(Game.Shows("mode_btn_hardspot_locked"));
		Game.NoError();
	}

	[Fact]
	public void FoundMarksAndCountsMissCostsFiveSeconds()
	{
		Play(MagmaMenu.MODE_CLASSIC);
		Loader.Level level = InGame.I.current_level;
		GameObject special = Unfound();
		// Naming the target as the level's special spot lets the find set special_spot to 1.
		level.special_spot_name = special.name;  // this image's special spot is among those to find
		Find(-1, special);
		Assert.Equal(1, level.special_spot.Value);
		// A find puts a blue mark on both copies and counts in the HUD, the achievements and the
		// level's found_spots.
		Assert.Equal(2, UICamera.ListDrawn().Count(d => d.content == "ingame_spot_blue"));
		Assert.Equal(1, HUD.I.nb_found);
		Assert.Equal(1, Achievements.I.nb_differences_found.Value);
		Assert.True(level.found_spots[Array.IndexOf(level.spots_name, special.name)].Value);
		int before = Clock();
		Miss();
		Assert.Equal(2, UICamera.ListDrawn().Count(d => d.content == "ingame_error"));
		Assert.Equal(1, HUD.I.nb_errors);
		// A miss marks both copies with an error and takes 5 seconds; the range allows up to 2
		// more seconds for the one-second wait.
		Assert.InRange(Clock(), before - 7, before - 5);
		Game.NoError();
	}

	[Fact]
	public void HintShowsOneThenAlertsThenRefillsAfterTheHour()
	{
		Play(MagmaMenu.MODE_CLASSIC);
		// A game starts with 2 hints. Each h reveals one difference, added to found_targets and
		// marked in red on both copies.
		Assert.Equal("2", Game.Label("LBL Help Quantity"));
		Game.Press("h");
		Assert.Equal("1", Game.Label("LBL Help Quantity"));
		Assert.Single(InGame.I.found_targets);
		Assert.Equal(2, UICamera.ListDrawn().Count(d => d.content == "ingame_spot_red"));
		Game.Press("h");
		Assert.Equal("0", Game.Label("LBL Help Quantity"));
		// With no hints left, h reveals nothing and alerts with the 56 minutes left until the next
		// hint.
		Game.Press("h");
		Assert.Equal(2, InGame.I.found_targets.Count);
		Assert.Equal("No hints left. A new hint comes in 56 minutes.", Game.Label("lbl_alert"));
		// Moving lastHintUsed back by 60 minutes is past the wait, so the hints refill to 2.
		HUD.I.lastHintUsed.Value -= 60;
		Game.Wait(0.5f);
		Assert.Equal("2", Game.Label("LBL Help Quantity"));
		Game.NoError();
	}

	[Fact]
	public void TimeOverShowsAMissingDifferenceThenTheResult()
	{
		Play(MagmaMenu.MODE_CLASSIC);
		// When time runs out, one missing difference is revealed in red with no popup yet; 1.5 s
		// later the result shows 0 stars and counts a full loss.
		Until(() => InGame.I.timeover, 62);
		Game.Wait(1);
		Assert.Single(InGame.I.found_targets);
		Assert.Equal(2, UICamera.ListDrawn().Count(d => d.content == "ingame_spot_red"));
		Assert.Null(Game.Popup);
		Game.Wait(1.5f);
		Assert.Equal(Main.goodjob_classic, Game.Popup);
		Assert.Equal(0, Stars());
		Assert.Equal(1, Achievements.I.nb_full_lost.Value);
		Game.NoError();
	}

	[Fact]
	public void PauseStopsTheClockContinueHomeAndBack()
	{
		Play(MagmaMenu.MODE_CLASSIC);
		Assert.True(Automata.I.IsActiveLayer(SpotScene.L_HUD));
		Game.Press("p");
		Assert.Equal(Main.pause, Game.Popup);
		// While paused the total time is frozen; after resume it runs again.
		float t = HUD.I.TotalTime();
		Game.Wait(5);
		Assert.Equal(t, HUD.I.TotalTime());
		Game.Click("pause_btn_resume_off", 1);
		Assert.Null(Game.Popup);
		Assert.True(HUD.I.TotalTime() > t);
		Game.Press("escape");
		Assert.Equal(Main.pause, Game.Popup);
		// Going home from pause fades the in-game panel to alpha 0. Escape on home opens quit, and
		// b returns home.
		Game.Click("pause_btn_home_off");
		Assert.Equal(Main.home, Game.Current);
		Assert.Equal(SpotScene.L_Home, (int)Automata.I.active_layer);
		Assert.Equal(0, SuckLess.Get<UIPanel>(SuckLess.Get(Main.ingame, "Camera"), "Panel").alpha);
		Game.Press("escape");
		Assert.Equal(Main.quit, Game.Current);
		Game.Press("b");
		Assert.Equal(Main.home, Game.Current);
		Game.NoError();
	}

	[Fact]
	public void ResultGivesStarsTimesCoinsThenRetryAndNext()
	{
		Play(MagmaMenu.MODE_CLASSIC);
		Loader.Level level = InGame.I.current_level;
		Miss();
		Win();
		Game.Wait(3);
		Assert.Equal(Main.goodjob_classic, Game.Popup);
		// The miss does not cost a star: a win with no hints still gives 3.
		Assert.Equal(3, Stars());
		Assert.Equal("1 errors", Game.Label("LBL Errors"));
		int used = int.Parse(Game.Label("LBL Time Used").Substring(2)), left = int.Parse(Game.Label("LBL Time Left").Substring(3));
		Assert.InRange(used, 4, 8);
		// left + used is 60 less the 5 s penalty, within a second of rounding.
		Assert.InRange(left + used, 54, 55);  // a minute less 5 s for the miss
		// The win pays 80 coins on top of the starting 10, giving 90.
		Assert.Equal("+ 80  ", Game.Label("lbl_increment_credit"));
		Assert.Equal(90, Pref.I.Money.Value);
		Assert.Equal("90", Game.Label("lbl_credit"));
		Assert.Equal(3, level.best_stars.Value);
		Assert.Equal(1, Achievements.I.nb_images_3_stars.Value);
		// Retry replays the same level, and nb_played stays at 1.
		Game.Press("c", 2);
		Assert.Null(Game.Popup);
		Assert.Same(level, InGame.I.current_level);
		Assert.Equal(1, level.nb_played.Value);
		// One hint this time gives 2 stars, and best_stars keeps the earlier 3.
		Game.Press("h");
		Win();
		Game.Wait(3);
		Assert.Equal(2, Stars());
		Assert.Equal(3, level.best_stars.Value);
		Game.Press("n", 2);
		Assert.Null(Game.Popup);
		Assert.NotSame(level, InGame.I.current_level);
		Game.NoError();
	}

	[Fact]
	public void EachModeItsClockPenaltyAndResult()
	{
		Play(MagmaMenu.MODE_BLIND);
		Assert.True(Game.Shows("ingame_btn_stop_off"));
		// In Blind mode, finding everything shows no result; the stop press x ends the game, and
		// the offer and the 3-star result follow.
		Win();
		Assert.Null(Game.Popup);
		Game.Press("x", 3);
		Game.Click("unityads_btn_no_off", 3);
		Assert.Equal(Main.goodjob_classic, Game.Popup);
		Assert.Equal(3, Stars());
		Game.NoError();

		Play(MagmaMenu.MODE_TWO_PLAYERS);
		// Two Players has no help button and no time penalty for a miss.
		Assert.False(Game.Shows("ingame_btn_help_2_off"));
		int before = Clock();
		Miss();
		Assert.InRange(Clock(), before - 2, before);
		// Touches on the right copy count for player 1 and those on the left for player 2, so 5
		// and 3 finds are split that way. The earlier miss on the left is player 2's error.
		for (int i = 0; i < 5; i++)
			Find(1);
		Assert.Equal("ingame_spot_green_on", Game.Label("F0"));
		for (int i = 0; i < 3; i++)
			Find(0);
		Game.Wait(3);
		Assert.Equal(Main.goodjob_twoplayers, Game.Popup);
		Assert.Equal("5", Game.Label("lbl_count_p1"));
		Assert.Equal("3", Game.Label("lbl_count_p2"));
		Assert.Equal("Errors: 1", Game.Label("LBL Total Errors P2"));
		Assert.Equal("common_star_face5", Game.Label("Star Left"));
		Assert.Equal("common_star_face1", Game.Label("Star Right"));
		Game.Press("N", 2);
		Assert.Null(Game.Popup);
		Assert.Empty(InGame.I.found_targets);
		HUD.I.Found(2);
		HUD.I.Found(0);
		Assert.DoesNotContain(UICamera.ListDrawn(), d => d.name == "F0");
		Game.NoError();

		Play(MagmaMenu.MODE_FAST);
		// Fast starts at 30 seconds. A miss in the next round takes 5 off, and running out ends
		// with the total time and errors, then play resumes.
		Assert.InRange(Clock(), 27, 30);
		Win();
		Assert.Equal(Main.goodjob_hardspot, Game.Popup);
		Game.Press("n", 2);
		Miss();
		Until(() => Game.Current == Main.endgame, 30);
		Assert.Equal("1 errors", Game.Label("LBL Total Errors"));
		Assert.Equal("00:25", Game.Label("LBL Total Time"));
		Game.Wait(1.5f);
		Assert.Equal(Main.ingame, Game.Current);
		// Unlimited Time after a timed game: no clock, not the last game's.
		Main.mode.GetComponent<ModeScreen>().unlocked[0][MagmaMenu.MODE_FREE].Value = true;
		Game.Press("p");
		Game.Click("pause_btn_home_off");
		Game.Press("c");
		Tap("mode_btn_free");
		Game.Press("g", 2);
		Game.Wait(2);
		// A Free game started after a timed one shows an empty clock.
		Assert.Equal("", Game.Label("Clock"));
		Game.NoError();
	}

	// === the rules ===

	[Fact]
	public void ModesTimeLimitsPenaltiesAndCoins()
	{
		Play(MagmaMenu.MODE_CLASSIC);
		Mode[] modes = { new Mode_Classic(), new Mode_Fast(), new Mode_Blind(), new Mode_TwoPlayers(), new Mode_Free() };
		// The time limits are 60, 30, 60, 60 and none (-1); the miss penalties are 5, 5, 5, 0 and
		// 0.
		float[] time = { 60, 30, 60, 60, -1 }, penalty = { 5, 5, 5, 0, 0 };
		int money = Pref.I.Money.Value;
		for (int i = 0; i < modes.Length; i++)
		{
			Mode m = InGame.I.mode = modes[i];
			m.NewGame();
			Assert.Equal(time[i], HUD.I.maximum_time);
			// Every mode but Two Players shows the help button, and only Blind shows the stop
			// button.
			Assert.Equal(i != MagmaMenu.MODE_TWO_PLAYERS, HUD.I.was_visible_help);
			Assert.Equal(i == MagmaMenu.MODE_BLIND, HUD.I.was_visible_stop);
			m.Error();
			Assert.Equal(penalty[i], HUD.I.error_time);
			m.Found();
			m.Found();
			// Three stars pay 20 coins, and 40 in Fast where useUnityAds is set.
			Automata.I.useUnityAds = i == MagmaMenu.MODE_FAST;  // the video watched to the end doubles the coins
			m.FinishGame(3);
			money += i == MagmaMenu.MODE_FAST ? 40 : 20;
			Assert.Equal(money, Pref.I.Money.Value);
			Assert.Equal(1, Achievements.I.nb_modes_diff[0][i].Value);
		}
		// Each mode is counted once at Easy, and Fast and Blind each add to their own 3-star
		// counters.
		Assert.Equal(1, Achievements.I.nb_3stars_hard.Value);
		Assert.Equal(1, Achievements.I.nb_3stars_blind.Value);
		// The next image: a fresh minute in Classic, the same clock running on in Fast.
		foreach (Mode m in new Mode[] { new Mode_Classic(), new Mode_Fast() })
		{
			InGame.I.mode = m;
			m.NewGame();
			Game.Wait(3);
			// After 3 seconds, ContinueGame gives Classic a fresh limit (within 0.1 s) while Fast
			// keeps the 3 seconds spent.
			m.ContinueGame();
			Assert.InRange(HUD.I.RemainingTime(), HUD.I.maximum_time - (m is Mode_Fast ? 3.1f : 0.1f), HUD.I.maximum_time - (m is Mode_Fast ? 2.9f : 0));
		}
		Game.NoError();
	}

	[Fact]
	public void StarsAreThreeLessTheDifferencesLeftHintsNotFound()
	{
		Play(MagmaMenu.MODE_CLASSIC);
		// found (hints included), hints, stars
		int[,] cases = { { 8, 0, 3 }, { 8, 1, 2 }, { 7, 0, 2 }, { 6, 0, 1 }, { 8, 3, 0 }, { 2, 0, 0 } };
		for (int i = 0; i < cases.GetLength(0); i++)
		{
			HUD.I.nb_found = cases[i, 0];
			HUD.I.nb_cheated = cases[i, 1];
			Automata.I.ShowPopup(Main.goodjob_classic);
			Game.Wait(3);
			Assert.Equal(cases[i, 2], Stars());
			Automata.I.ClosePopup();
		}
		// best_stars keeps the highest result, and the two 0-star cases count as full losses.
		Assert.Equal(3, InGame.I.current_level.best_stars.Value);
		Assert.Equal(2, Achievements.I.nb_full_lost.Value);
		Game.NoError();
	}

	[Fact]
	public void EachModeUnlocksAfterAGameOfTheOneBeforeAtItsDifficulty()
	{
		Game.Start();
		Persistant_int[][] n = Achievements.I.nb_modes_diff;
		for (int d = 0; d < 3; d++)
			Assert.Equal(new[] { true, false, false, false, false }, Main.mode.GetComponent<ModeScreen>().unlocked[d].Select(u => u.Value));
		// games played: Classic then Fast at Medium, Classic and Two Players at Hard, Free at Easy
		n[1][0].Value++;
		n[1][1].Value++;
		n[2][0].Value++;
		n[2][3].Value++;
		n[0][4].Value++;
		Game.NoError();
		Game.Restart();
		bool[][] unlocked = Main.mode.GetComponent<ModeScreen>().unlocked.Select(d => d.Select(u => u.Value).ToArray()).ToArray();
		Assert.Equal(new[] { true, false, false, false, false }, unlocked[0]);
		Assert.Equal(new[] { true, true, true, false, false }, unlocked[1]);
		Assert.Equal(new[] { true, true, false, false, true }, unlocked[2]);
		// A locked mode cannot stay chosen: Blind at Medium becomes Fast at Hard.
		MagmaMenu.I.first_game.Value = false;
		Game.Press("c");
		Tap("mode_btn_medium");
		Tap("mode_btn_blind");
		Assert.True(Game.Shows("mode_btn_blind_on"));
		// Switching to Hard, where Blind is locked, moves the selection to hardspot.
		Tap("mode_btn_hard");
		Assert.True(Game.Shows("mode_btn_hardspot_on"));
		Assert.True(Game.Shows("mode_btn_blind_locked"));
		Game.NoError();
	}

	[Fact]
	public void HintsComeBackFiftySixMinutesAfterTheLastAndNotOnRestart()
	{
		Play(MagmaMenu.MODE_CLASSIC);
		Game.Press("h", 1);
		Game.Press("h", 1);
		Game.NoError();
		// The restart does not refill the used hints.
		Game.Restart();
		Game.Press("c");
		Game.Press("g", 2);
		Assert.Equal("0", Game.Label("LBL Help Quantity"));
		// At 55 minutes since the last hint nothing changes; at 56 the hints refill to 2 and
		// lastHintUsed is reset to the current minute.
		HUD.I.lastHintUsed.Value = Minutes() - 55;
		Game.Wait(1);
		Assert.Equal(0, HUD.I.helpers.Value);
		HUD.I.lastHintUsed.Value = Minutes() - 56;
		Game.Wait(1);
		Assert.Equal(2, HUD.I.helpers.Value);
		Assert.Equal(Minutes(), HUD.I.lastHintUsed.Value);
		Game.NoError();
	}

	[Fact]
	public void BackGoesWhereAutomataOnBackSays()
	{
		Game.Start();
		Game.Click("home_btn_settings_off");
		Game.Click("settings_btn_about_off");
		Game.Press("escape");
		Assert.Equal(Main.settings, Game.Current);
		// A prefix tap is used because the button's sprite name carries its state.
		Tap("settings_btn_gplus");
		Assert.Equal(Main.googleplus, Game.Popup);
		Game.Press("escape");
		Assert.Null(Game.Popup);
		Assert.Equal(Main.settings, Game.Current);
		Game.Press("escape");
		Assert.Equal(Main.home, Game.Current);
		Game.Click("home_btn_shop_off");
		Game.Press("escape");
		Assert.Equal(Main.home, Game.Current);
		// After a game: the shop's back starts a new game, the result's back goes home.
		Game.Press("c", 2);
		Win();
		Game.Click("goodjob_btn_shop_off");
		Assert.Equal(Main.shop, Game.Current);
		// Two escapes from the shop after a result lead into a new game.
		Game.Press("escape", 2);
		Assert.Equal(Main.ingame, Game.Current);
		Win();
		Assert.Equal(Main.goodjob_classic, Game.Popup);
		Game.Press("escape");
		Assert.Equal(Main.home, Game.Current);
		// the Fast result's back goes home too
		Main.mode.GetComponent<ModeScreen>().unlocked[0][MagmaMenu.MODE_FAST].Value = true;
		Game.Press("c");
		Tap("mode_btn_hardspot");
		Game.Press("g", 2);
		Win();
		Assert.Equal(Main.goodjob_hardspot, Game.Popup);
		Game.Press("escape");
		Assert.Equal(Main.home, Game.Current);
		Game.NoError();
	}
}
