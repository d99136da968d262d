/*
 * Wires the game's menu buttons to their actions at startup and turns the chosen difficulty and
 * mode into settings on the running game. The string extension methods find every object under the
 * root "/Main" with a given name and attach a click handler to it, with an optional key, sound and
 * tracking flag. Start runs DoStart to completion in one go, then looks up the two sign-in buttons
 * and subscribes to the sign-in and achievement-sync events. Difficulty and mode are stored as
 * small integers, read back from the mode screen by CheckModeDiff and applied to InGame.I by
 * SetDifficultyMode, while OnAchievementsSync copies completed remote achievements into local
 * values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Extend_MonoBehaviour
{
	/// <summary>
	/// Root object, looked up by path on first use and then reused by every later OnClick call.
	/// </summary>
	static GameObject ROOT;

	/// <summary>
	/// Attaches f with no default key and leaves the click's sound and tracking flag as obj.OnClick
	/// sets them.
	/// </summary>
	public static void OnClick(this string name, RunClick.ClickEvent f)
	{
		OnClick(name, null, f);
	}

	public static void OnClick(this string name, string default_key, RunClick.ClickEvent f)
	{
		if (ROOT == null) ROOT = GameObject.Find("/Main");
		// Every matching object gets the handler, so several buttons that share one name all run
		// f, and a name with no match attaches nothing.
		IEnumerator<GameObject> all = ROOT.FindAll(name);
		while (all.MoveNext())
		{
			all.Current.OnClick(default_key).Run += f;
		}
	}

	/// <summary>
	/// Same as the five-argument form, with tracking turned on.
	/// </summary>
	public static void OnClick(this string name, string default_key, Media.Sound sound, RunClick.ClickEvent f)
	{
		OnClick(name, default_key, sound, true, f);
	}

	public static void OnClick(this string name, string default_key, Media.Sound sound, bool doTrack, RunClick.ClickEvent f)
	{
		if (ROOT == null) ROOT = GameObject.Find("/Main");
		IEnumerator<GameObject> all = ROOT.FindAll(name);
		while (all.MoveNext())
		{
			GameObject obj = all.Current;
			RunClick p = obj.OnClick(default_key);
			// A null sound keeps whatever sound the click component already has, while doTrack is
			// overwritten on every match.
			if (sound != null)
				p.sound = sound;
			p.doTrack = doTrack;
			p.Run += f;
		}
	}
}

public class MagmaMenu : MonoBehaviour
{
	/// <summary>
	/// Points to the most recently constructed instance, and other code reaches the menu through
	/// it.
	/// </summary>
	public static MagmaMenu I;
	
	public int difficulty;

	public const int DIFF_EASY = 0;
	public const int DIFF_MEDIUM = 1;
	public const int DIFF_HARD = 2;
	
	public int mode;
	
	public const int MODE_CLASSIC = 0;
	public const int MODE_FAST = 1;
	public const int MODE_BLIND = 2;
	public const int MODE_TWO_PLAYERS = 3;
	public const int MODE_FREE = 4;
	
	public Persistant_bool first_game;
	
	private ButtonSprite btn_googleplus;
	private ButtonSprite btn_googleplusDC;

	public MagmaMenu()
	{
		I = this;
	}

	/// <summary>
	/// Builds a "Difficulty/Mode" label for tracking, so difficulty 1 with mode 3 gives
	/// "Medium/TwoPlayers"; out-of-range values fall through to the Unknown names instead of
	/// throwing.
	/// </summary>
	string CurrentDifficultyModeInfo()
	{
		string t = string.Empty;
		switch (difficulty)
		{
			case DIFF_EASY:
				t += "Easy";
				break;
			case DIFF_MEDIUM:
				t += "Medium";
				break;
			case DIFF_HARD:
				t += "Hard";
				break;
			default:
				t += "UnknownDifficulty";
				break;
		}
		t += "/";
		switch (mode)
		{
			case MODE_CLASSIC:
				t += "Classic";
				break;
			case MODE_FAST:
				t += "Fast";
				break;
			case MODE_BLIND:
				t += "Blind";
				break;
			case MODE_TWO_PLAYERS:
				t += "TwoPlayers";
				break;
			case MODE_FREE:
				t += "Free";
				break;
			default:
				t += "UnknownMode";
				break;
		}
		return t;
	}

	/// <summary>
	/// Maps the difficulty to a target count and a zoom, then replaces the game's mode object with
	/// a fresh one; Hard, for example, sets 4 targets and zoom 1.6. An out-of-range value in either
	/// switch leaves the matching InGame.I fields as they were.
	/// </summary>
	void SetDifficultyMode()
	{
		switch (difficulty)
		{
			case DIFF_EASY:
				InGame.I.target_nb = 8;
				InGame.I.zoom_x = 2f;
				break;
			case DIFF_MEDIUM:
				InGame.I.target_nb = 6;
				InGame.I.zoom_x = 1.8f;
				break;
			case DIFF_HARD:
				InGame.I.target_nb = 4;
				InGame.I.zoom_x = 1.6f;
				break;
		}
		switch (mode)
		{
			case MODE_CLASSIC:
				InGame.I.mode = new Mode_Classic();
				break;
			case MODE_FAST:
				InGame.I.mode = new Mode_Fast();
				break;
			case MODE_BLIND:
				InGame.I.mode = new Mode_Blind();
				break;
			case MODE_TWO_PLAYERS:
				InGame.I.mode = new Mode_TwoPlayers();
				break;
			case MODE_FREE:
				InGame.I.mode = new Mode_Free();
				break;
		}
	}

	/// <summary>
	/// Reads both selections from the mode screen, overwriting any value set through the Choose
	/// callbacks, then applies them, so InGame.I matches what that screen shows.
	/// </summary>
	public void CheckModeDiff()
	{
		mode = SuckLess.Get<ModeScreen>(Main.mode).mode.selection;
		
		difficulty = SuckLess.Get<ModeScreen>(Main.mode).diff.selection;
		
		SetDifficultyMode();
	}

	void Start()
	{
		// Creating the iterator runs none of DoStart's body, so the promo and rate calls happen
		// before any button is wired.
		D.track("Home/Start");
		IEnumerator e = DoStart();
		PluginScript.Instance.showPromo();
		PluginScript.Instance.startAsk4Rate();
		// Draining the enumerator here runs every step of DoStart before Start continues, so its
		// yield returns do not spread the work across frames.
		while (e.MoveNext())
		{
		}
		// These lookups must come before the first SwitchGameServices_States call, which reads
		// both fields.
		btn_googleplus = GameObject.Find("BTN Google+").GetComponent<ButtonSprite>();
		btn_googleplusDC = GameObject.Find("BTN Google+ DC").GetComponent<ButtonSprite>();
		MyEventHandler.eventGameServices_onSignInSucceeded += SwitchGameServices_States;
		MyEventHandler.eventGameServices_onSignInSucceeded += Achievements.I.OnSignIn;
		MyEventHandler.eventGameServices_onSignInCanceled += SwitchGameServices_States;
		MyEventHandler.eventGameServices_onSignInFailed += SwitchGameServices_States;
		MyEventHandler.onAchievmentsSync += OnAchievementsSync;
		// Sets the initial visibility from the current sign-in state, because the events only
		// report later changes.
		SwitchGameServices_States();
	}

	IEnumerator DoStart()
	{
		// Loaded from storage with true as the default; its value decides whether "BTN Play" skips
		// the mode screen.
		first_game = Memory.Get("first_game_ever", true);
		// nextpage and havefun are shared by several of the buttons wired below.
		Media.Sound nextpage = MakeSound.I.sfx_menu_nextpage;
		Media.Sound havefun = MakeSound.I.sfx_menu_havefun;
		"BTN Go Play".OnClick("g", havefun, false, delegate
		{
			// Tracking is off on this button, and the handler sends its own event instead. It
			// reads the mode screen first so the label and the game settings agree, and level -1
			// with is_replay false starts an unforced, fresh game.
			CheckModeDiff();
			D.track("/Mode/Play/" + CurrentDifficultyModeInfo());
			Loader.I.hack_force_level = -1;
			Loader.I.is_replay = false;
			InGame.I.NewGame();
		});
		// The Choose callbacks only record the selected index; nothing reaches the game until
		// SetDifficultyMode runs.
		SuckLess.Find<Choose>(this, "Choose Difficulty").OnSelect += delegate(int d)
		{
			difficulty = d;
		};
		SuckLess.Find<Choose>(this, "Choose Mode").OnSelect += delegate(int d)
		{
			mode = d;
		};
		yield return 0;
		"BTN Play".OnClick("c", MakeSound.I.sfx_menu_start, delegate
		{
			// When first_game is false the player is sent to the mode screen, otherwise the game
			// starts at once on Easy and Free.
			if (!first_game.Value)
			{
				// Classic --> go to mode's page
				Automata.I.Show(Main.mode);
				return;
			}
			difficulty = DIFF_EASY;
			mode = MODE_FREE;
			SetDifficultyMode();
			InGame.I.NewGame();
		});
		yield return 0;
		"BTN Play Current".OnClick(null, havefun, delegate
		{
			SetDifficultyMode();
			// The forced level is the HasIndex index of the slide currently shown in the private
			// zone's image slideshow. Difficulty and mode are applied as last stored, without
			// reading the mode screen.
			Slideshow s = SuckLess.Find<Slideshow>(Main.private_zone, "Panel My Images");
			HasIndex i = s.children[s.current].gameObject.Get<HasIndex>();
			Loader.I.hack_force_level = i.index;
			Loader.I.is_replay = false;
			InGame.I.NewGame();
		});
		yield return 0;
		"BTN Retry Game".OnClick("c", havefun, delegate
		{
			// Replays the level at previous_index with is_replay set, without re-applying
			// difficulty or mode.
			Loader.I.is_replay = true;
			Loader.I.hack_force_level = Loader.I.previous_index;
			InGame.I.NewGame();
		});
		yield return 0;
		"BTN Private Zone".OnClick("z", nextpage, delegate
		{
			Automata.I.Show(Main.private_zone);
			// Refreshes the local achievement values every time the private zone opens.
			OnAchievementsSync();
		});
		yield return 0;
		"BTN Shop".OnClick("s", nextpage, delegate
		{
			InAppManager.Instance.checkInAppPrice();
			Automata.I.Show(Main.shop);
		});
		yield return 0;
		"BTN Next Game".OnClick("n", nextpage, delegate
		{
			// Unlike Retry, this re-reads the mode screen before continuing.
			CheckModeDiff();
			InGame.I.ContinueGame();
		});
		yield return 0;
		"BTN New Game".OnClick("N", nextpage, InGame.I.NewGame);
		yield return 0;
		"BTN Back".OnClick("b", MakeSound.I.sfx_menu_back, Automata.I.OnBack);
		yield return 0;
		"BTN Continue".OnClick(delegate
		{
			// Continue and Pause both act only when MakeAnim returns true; the argument is false
			// when resuming and true when pausing.
			if (!InGame.I.MakeAnim(false))
				return;
			Automata.I.ClosePopup();
		});
		yield return 0;
		"BTN Quit".OnClick(D.Quit);
		yield return 0;
		"BTN Home".OnClick(null, MakeSound.I.sfx_menu_back, delegate
		{
			Automata.I.Show(Main.home);
		});
		yield return 0;
		"BTN Pause".OnClick("p", MakeSound.I.sfx_menu_back, delegate
		{
			// Ignored while no game is in play; otherwise the HUD hides before the pause popup is
			// shown.
			if (InGame.I.NotPlaying)
				return;
			if (!InGame.I.MakeAnim(true))
				return;
			HUD.I.HideSelf();
			Automata.I.ShowPopup(Main.pause);
		});
		yield return 0;
		"BTN Settings".OnClick(null, nextpage, delegate
		{
			Automata.I.Show(Main.settings);
		});
		yield return 0;
		"BTN About".OnClick(null, nextpage, delegate
		{
			Automata.I.Show(Main.about);
		});
		yield return 0;
		"BTN Changelog".OnClick(null, nextpage, delegate
		{
			Automata.I.Show(Main.changelog);
		});
		yield return 0;
		"BTN Magma News".OnClick(D.News);
		yield return 0;
		"BTN Privacy Policy".OnClick(D.PrivacyPolicy);
		yield return 0;
		"BTN Newsletter".OnClick(D.Newsletter);
		yield return 0;
		// The labels are searched recursively under "/Main" and filled once with text from
		// TextManagerOld.
		GameObject root = GameObject.Find("/Main");
		GameObject lbl_about = root.RecChild("lbl_description");
		lbl_about.Get<UILabel>().text = TextManagerOld.I.Description();
		yield return 0;
		GameObject lbl_changelog = root.RecChild("lbl_full_changelog");
		lbl_changelog.Get<UILabel>().text = TextManagerOld.I.Changelog();
		yield return 0;
		"BTN Sound".OnClick(null, MakeSound.I.sfx_menu_cutsounds, delegate
		{
			Pref.I.Sound.Value = !Pref.I.Sound.Value;
		});
		// The button list is captured once here, so only the buttons that exist at this point are
		// updated by the handler.
		GameObject[] sound = root.FindAll("BTN Sound").ToArray();
		Pref.I.Sound.OnChange += delegate(bool v)
		{
			// Maps the bool to state_factor 1 or 0 on every matching button that has a
			// ButtonSprite; objects without one are skipped.
			int factor = (v ? 1 : 0);
			foreach (GameObject ss in sound)
			{
				ButtonSprite tmp = ss.GetComponent<ButtonSprite>();
				if (tmp != null)
					tmp.state_factor = factor;
			}
		};
		// Refresh comes after the subscription, so whatever it triggers reaches the new handler.
		Pref.I.Sound.Refresh();
		"BTN Music".OnClick(null, MakeSound.I.sfx_menu_cutsounds, delegate
		{
			Pref.I.Music.Value = !Pref.I.Music.Value;
		});
		GameObject[] mu = root.FindAll("BTN Music").ToArray();
		Pref.I.Music.OnChange += delegate(bool v)
		{
			int factor = (v ? 1 : 0);
			foreach (GameObject m in mu)
			{
				ButtonSprite tmp = m.GetComponent<ButtonSprite>();
				if (tmp != null)
					tmp.state_factor = factor;
			}
		};
		Pref.I.Music.Refresh();
		// True when either channel is on. A click sets both to the opposite, so Music on and Sound
		// off becomes both off, and both off becomes both on.
		Func<bool> gsound = () => Pref.I.Music.Value || Pref.I.Sound.Value;
		GameObject[] gs = root.FindAll("BTN Global Sound").ToArray();
		"BTN Global Sound".OnClick(null, MakeSound.I.sfx_menu_cutsounds, delegate
		{
			bool v = !gsound();
			Pref.I.Music.Value = v;
			Pref.I.Sound.Value = v;
		});
		// One handler is registered on both preferences through Do, so the global button's look
		// follows a change to either one.
		Persistant_bool.OnChangeDelegate onchange = delegate
		{
			int factor = (gsound() ? 1 : 0);
			foreach (GameObject g in gs)
			{
				ButtonSprite tmp = g.GetComponent<ButtonSprite>();
				if (tmp != null)
					tmp.state_factor = factor;
			}
		};
		Pref.I.Music.Do(onchange);
		Pref.I.Sound.Do(onchange);
		yield return 0;
		"BTN Tuto".OnClick(delegate
		{
			Pref.I.Tuto.Value = !Pref.I.Tuto.Value;
		});
		GameObject[] tuto = root.FindAll("BTN Tuto").ToArray();
		Pref.I.Tuto.OnChange += delegate(bool v)
		{
			int factor = (v ? 1 : 0);
			foreach (GameObject t in tuto)
			{
				ButtonSprite tmp = t.GetComponent<ButtonSprite>();
				if (tmp != null)
					tmp.state_factor = factor;
			}
		};
		Pref.I.Tuto.Refresh();
		yield return 0;
		"BTN More Games".OnClick(delegate
		{
			D.MoreGames();
		});
		"BTN Other Games".OnClick(D.OtherGames);
		"BTN AppOfDay".OnClick(delegate
		{
			if (AppOfTheDayU5.Instance != null)
				AppOfTheDayU5.Instance.Clicked();
		});
		"BTN Facebook".OnClick(D.Facebook);
		"BTN Share".OnClick(D.Share);
		yield return 0;
		// The coin labels show "N coins" and the credit labels show the bare number, and both are
		// updated through Do whenever the money preference changes.
		Reactive_int react_money = new Reactive_int(Pref.I.Money);
		GameObject[] all_lbl_coins = root.FindAll("LBL Coins").ToArray();
		GameObject[] all_lbl_credit = root.FindAll("lbl_credit").ToArray();
		react_money.Do(delegate(float coins)
		{
			foreach (GameObject go in all_lbl_coins)
				go.Get<UILabel>().text = coins + " coins";
			foreach (GameObject go in all_lbl_credit)
				go.Get<UILabel>().text = "" + coins;
		});
		yield return 0;
		GameObject gamecenter = GameObject.Find("BTN Game Center");
		GameObject googleplus = GameObject.Find("BTN Google+");
		GameObject googleplusDC = GameObject.Find("BTN Google+ DC");
		GameObject restore_purchase = GameObject.Find("BTN Restore Purchase");
		restore_purchase.OnClick().Run += delegate
		{
			D.RestorePurchases();
		};
		yield return 0;
		// The game-center button is removed through SelfDestruct instead of being given a click
		// handler.
		gamecenter.Get<ButtonSprite>().SelfDestruct();
		// Both sign-in buttons open the same popup, and each returns early when the store flag
		// checked first is true.
		googleplus.OnClick().Run += delegate
		{
			if (Amazon.IS_AMAZON)
				return;
			Automata.I.ShowPopup(Main.googleplus);
		};
		googleplusDC.OnClick().Run += delegate
		{
			if (Amazon.IS_AMAZON)
				return;
			Automata.I.ShowPopup(Main.googleplus);
		};
	}
	
	/// <summary>
	/// Shows one of the two sign-in buttons: the first when the service reports a sign-in, the
	/// other one otherwise. The hidden button gets state -1, is deactivated, and has the layers of
	/// its first two ws entries made invisible; the shown one gets state 0 and is activated.
	/// </summary>
	void SwitchGameServices_States()
	{
		if(AndroidPlugin.GameServices.isSignedIn()){
			btn_googleplus.state = 0;
			btn_googleplus.gameObject.SetActive(true);

			btn_googleplusDC.state = -1;
			btn_googleplusDC.gameObject.SetActive(false);
			btn_googleplusDC.ws[0].GetComponent<PSD_Layer>().is_visible = false;
			btn_googleplusDC.ws[1].GetComponent<PSD_Layer>().is_visible = false;
		}else{
			btn_googleplus.state = -1;
			btn_googleplus.gameObject.SetActive(false);
			btn_googleplus.ws[0].GetComponent<PSD_Layer>().is_visible = false;
			btn_googleplus.ws[1].GetComponent<PSD_Layer>().is_visible = false;

			btn_googleplusDC.state = 0;
			btn_googleplusDC.gameObject.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Copies remote progress into local values. For each listed achievement whose step is at least
	/// 100, the matching local value is raised to its threshold, or lowered to 0 for the two time
	/// values. It returns early when the step map is missing or has fewer entries than the list,
	/// and values already past a threshold are left as they are.
	/// </summary>
	void OnAchievementsSync()
	{
		if (MyEventHandler.achievments_step == null || MyEventHandler.achievments_step.Count < PluginScript.Instance.listAchievements.Count)
			return;
		
		for (int i = 0; i < PluginScript.Instance.listAchievements.Count; i++)
		{
			if(MyEventHandler.achievments_step[PluginScript.Instance.listAchievements[i].idIOS] >= 100)
			{
				// Cases with an empty body leave local state unchanged.
				switch(PluginScript.Instance.listAchievements[i].idIOS)
				{
					case "com.renrivan.game.SpotTheDifferences.Achiev1":
						if(Achievements.I.nb_facebook.Value < 1)
						{
							// value maxed
							Achievements.I.nb_facebook.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev2":
						if(Achievements.I.nb_share.Value < 1)
						{
							// value maxed
							Achievements.I.nb_share.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev3":
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev4":
						if(Achievements.I.nb_images_1_stars.Value < 1)
						{
							// value maxed
							Achievements.I.nb_images_1_stars.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev5":
						if(Achievements.I.nb_images_2_stars.Value < 1)
						{
							// value maxed
							Achievements.I.nb_images_2_stars.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev6":
						if(Achievements.I.nb_images_3_stars.Value < 1)
						{
							// value maxed
							Achievements.I.nb_images_3_stars.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev7":
						// Here the local value is brought down to 0 rather than raised.
						if(Achievements.I.worst_diff_time_found.Value > 0)
						{
							// value maxed
							Achievements.I.worst_diff_time_found.Value = 0;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev8":
						if(Achievements.I.best_time_image.Value > 0)
						{
							// value maxed
							Achievements.I.best_time_image.Value = 0;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev9":
						if(Achievements.I.nb_2players.Value < 1)
						{
							// value maxed
							Achievements.I.nb_2players.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev10":
						if(Achievements.I.nb_2players.Value < 10)
						{
							// value maxed
							Achievements.I.nb_2players.Value = 10;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev11":
						if(Achievements.I.nb_2players.Value < 50)
						{
							// value maxed
							Achievements.I.nb_2players.Value = 50;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev12":
						if(Achievements.I.nb_images_with_3stars.Value < 10)
						{
							// value maxed
							Achievements.I.nb_images_with_3stars.Value = 10;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev13":
						if(Achievements.I.nb_images_bought.Value < 1)
						{
							// value maxed
							Achievements.I.nb_images_bought.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev14":
						if(Achievements.I.nb_images_bought.Value < 8)
						{
							// value maxed
							Achievements.I.nb_images_bought.Value = 8;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev15":
						if(Achievements.I.nb_full_lost.Value < 1)
						{
							// value maxed
							Achievements.I.nb_full_lost.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev16":
						if(Achievements.I.nb_2players_full_lost.Value < 1)
						{
							// value maxed
							Achievements.I.nb_2players_full_lost.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev17":
						if(Achievements.I.nb_2players_equality.Value < 1)
						{
							// value maxed
							Achievements.I.nb_2players_equality.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev18":
						if(Achievements.I.nb_3stars_blind.Value < 1)
						{
							// value maxed
							Achievements.I.nb_3stars_blind.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev19":
						if(Achievements.I.nb_3stars_hard.Value < 1)
						{
							// value maxed
							Achievements.I.nb_3stars_hard.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev20":
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev21":
						if(Achievements.I.nb_images_3_stars_no_errors.Value < 1)
						{
							// value maxed
							Achievements.I.nb_images_3_stars_no_errors.Value = 1;
						}
						break;
					// This case and the nine after it mark special_spot on levels 0 through 9, in
					// order.
					case "com.renrivan.game.SpotTheDifferences.Achiev22":
						if(Loader.I.levels[0].special_spot.Value < 1)
						{
							// value maxed
							Loader.I.levels[0].special_spot.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev23":
						if(Loader.I.levels[1].special_spot.Value < 1)
						{
							// value maxed
							Loader.I.levels[1].special_spot.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev24":
						if(Loader.I.levels[2].special_spot.Value < 1)
						{
							// value maxed
							Loader.I.levels[2].special_spot.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev25":
						if(Loader.I.levels[3].special_spot.Value < 1)
						{
							// value maxed
							Loader.I.levels[3].special_spot.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev26":
						if(Loader.I.levels[4].special_spot.Value < 1)
						{
							// value maxed
							Loader.I.levels[4].special_spot.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev27":
						if(Loader.I.levels[5].special_spot.Value < 1)
						{
							// value maxed
							Loader.I.levels[5].special_spot.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev28":
						if(Loader.I.levels[6].special_spot.Value < 1)
						{
							// value maxed
							Loader.I.levels[6].special_spot.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev29":
						if(Loader.I.levels[7].special_spot.Value < 1)
						{
							// value maxed
							Loader.I.levels[7].special_spot.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev30":
						if(Loader.I.levels[8].special_spot.Value < 1)
						{
							// value maxed
							Loader.I.levels[8].special_spot.Value = 1;
						}
						break;
					case "com.renrivan.game.SpotTheDifferences.Achiev31":
						if(Loader.I.levels[9].special_spot.Value < 1)
						{
							// value maxed
							Loader.I.levels[9].special_spot.Value = 1;
						}
						break;
				}
			}
		}
	}

	IEnumerator CheckLang(GameObject lbl_about)
	{
		string lg = TextManagerOld.I.lang;
		while (true)
		{
			string nlg = TextManagerOld.I.lang;
			if (lg == nlg)
				yield return 0;
			lg = nlg;
			lbl_about.Get<UILabel>().text = TextManagerOld.I.Description();
			yield return 0;
		}
	}
}
