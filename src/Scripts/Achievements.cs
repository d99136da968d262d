/*
 * Builds the achievement list panel and ties each entry's progress to persisted counters. Awake
 * sets the panel clip region and loads every counter from Memory, under an "achievement_" key or,
 * for the per-mode grid, a difficulty-prefixed one. Start then creates one VisualAchievement per
 * achievement with MakeAchievement. For each one it attaches a callback to the counter behind it,
 * which turns the counter's value into a percentage. MakeAchievement parents each entry under the
 * "Contents" child and adds its IDs to D.Plugin.listAchievements. OnSignIn walks allAchievements,
 * which exists only once Start has run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Achievements : MonoBehaviour
{
	/// <summary>
	/// Set by the constructor to the instance Unity constructed last, so other scripts reach the
	/// counters through Achievements.I.
	/// </summary>
	public static Achievements I;

	public Achievements()
	{
		I = this;
	}

	/// <summary>
	/// Every counter is loaded in Awake. The three time-based ones (worst_time_at_the_end_of_image,
	/// best_time_image, worst_diff_time_found) default to 60, and all others default to 0.
	/// </summary>
	public Persistant_int nb_facebook;
	public Persistant_int nb_share;
	public Persistant_int nb_differences_found;
	public Persistant_int nb_images_done;
	public Persistant_int nb_images_1_stars;
	public Persistant_int nb_images_2_stars;
	public Persistant_int nb_images_3_stars;
	public Persistant_int nb_images_3_stars_no_errors;
	public Persistant_int nb_full_lost;
	public Persistant_int worst_time_at_the_end_of_image;
	public Persistant_int best_time_image;
	public Persistant_int worst_diff_time_found;
	public Persistant_int total_money_won;
	public Persistant_int nb_free;
	public Persistant_int nb_classic;
	public Persistant_int nb_hardspot;
	public Persistant_int nb_blind;
	public Persistant_int nb_2players;
	public Persistant_int nb_3stars_blind;
	public Persistant_int nb_3stars_hard;
	public Persistant_int nb_images_bought;
	public Persistant_int nb_images_played;
	public Persistant_int nb_inapp;
	public Persistant_int nb_2players_full_lost;
	public Persistant_int nb_2players_equality;
	public Persistant_int nb_perfect;
	public Persistant_int nb_images_with_3stars;
	public Persistant_int nb_done_tuto;

	/// <summary>
	/// Per-mode totals in the order classic, hardspot, blind, 2players, free.
	/// </summary>
	public Persistant_int[] nb_modes;
	// [difficulty][game mode]
	public Persistant_int[][] nb_modes_diff;

	/// <summary>
	/// Filled by MakeAchievement in creation order, so an entry's index is its position here.
	/// </summary>
	List<VisualAchievement> allAchievements;
	public GameObject prefab_achievement;

	public bool init;

	/// <summary>
	/// Runs the pass through D.StartCoroutine rather than this component's own StartCoroutine.
	/// </summary>
	public void OnSignIn()
	{
		D.StartCoroutine(DoOnSignIn());
	}

	/// <summary>
	/// Calls OnSignIn on each entry with a 4-second wait after each one. With the 31 entries made
	/// in Start, the pass takes about 124 seconds. It needs Start to have created allAchievements.
	/// </summary>
	IEnumerator DoOnSignIn()
	{
		foreach (var visual in allAchievements)
		{
			visual.OnSignIn();
			yield return new WaitForSeconds(4);
		}
	}

	void Awake()
	{
		init = true;
		// Runs before any counter is loaded; it only needs the serialized scrollbar layer.
		InitPanel();
		nb_facebook = Memory.Get("achievement_nb_facebook", 0);
		nb_share = Memory.Get("achievement_nb_share", 0);
		nb_differences_found = Memory.Get("achievement_nb_differences_found", 0);
		nb_images_done = Memory.Get("achievement_nb_images_done", 0);
		nb_images_1_stars = Memory.Get("achievement_nb_images_1_stars", 0);
		nb_images_2_stars = Memory.Get("achievement_nb_images_2_stars", 0);
		nb_images_3_stars = Memory.Get("achievement_nb_images_3_stars", 0);
		nb_images_3_stars_no_errors = Memory.Get("achievement_nb_images_3_stars_no_errors", 0);
		// A default of 60 makes the rescue entry start at 0%, since 60 maps to 0 in Start.
		worst_diff_time_found = Memory.Get("achievement_worst_diff_time_found", 60);
		best_time_image = Memory.Get("achievement_best_time_image", 60);
		total_money_won = Memory.Get("achievement_total_money_won", 0);
		nb_free = Memory.Get("achievement_nb_free", 0);
		nb_classic = Memory.Get("achievement_nb_classic", 0);
		nb_hardspot = Memory.Get("achievement_nb_hardspot", 0);
		nb_blind = Memory.Get("achievement_nb_blind", 0);
		nb_2players = Memory.Get("achievement_nb_2players", 0);
		nb_images_bought = Memory.Get("achievement_nb_images_bought", 0);
		nb_images_played = Memory.Get("achievement_nb_images_played", 0);
		nb_inapp = Memory.Get("achievement_nb_inapp",0);
		nb_full_lost = Memory.Get("achievement_nb_full_lost", 0);
		nb_2players_full_lost = Memory.Get("achievement_nb_2players_full_lost", 0);
		nb_2players_equality = Memory.Get("achievement_nb_2players_equality", 0);
		nb_perfect = Memory.Get("achievement_nb_perfect", 0);
		nb_done_tuto = Memory.Get("achievement_nb_done_tuto", 0);
		worst_time_at_the_end_of_image = Memory.Get("achievement_worst_time_at_the_end_of_image", 60);
		nb_3stars_hard = Memory.Get("achievement_nb_3stars_hardspot", 0);
		nb_3stars_blind = Memory.Get("achievement_nb_3stars_blind", 0);
		nb_images_with_3stars = Memory.Get("achievement_nb_images_with_3stars", 0);

		nb_modes = new Persistant_int[] {
			nb_classic,
			nb_hardspot,
			nb_blind,
			nb_2players,
			nb_free
		};
		// Indexed [difficulty][mode]: row 0 is easy, 1 medium and 2 hard, each row in the nb_modes
		// order. So nb_modes_diff[2][1] is the hard hardspot counter.
		nb_modes_diff = new Persistant_int[][] {
			// easy
			new Persistant_int[] {
				Memory.Get("easy_achievement_nb_classic", 0),
				Memory.Get("easy_achievement_nb_hardspot", 0),
				Memory.Get("easy_achievement_nb_blind", 0),
				Memory.Get("easy_achievement_nb_2players", 0),
				Memory.Get("easy_achievement_nb_free", 0),
			},
			// medium
			new Persistant_int[] {
				Memory.Get("medium_achievement_nb_classic", 0),
				Memory.Get("medium_achievement_nb_hardspot", 0),
				Memory.Get("medium_achievement_nb_blind", 0),
				Memory.Get("medium_achievement_nb_2players", 0),
				Memory.Get("medium_achievement_nb_free", 0),
			},
			// hard
			new Persistant_int[] {
				Memory.Get("hard_achievement_nb_classic", 0),
				Memory.Get("hard_achievement_nb_hardspot", 0),
				Memory.Get("hard_achievement_nb_blind", 0),
				Memory.Get("hard_achievement_nb_2players", 0),
				Memory.Get("hard_achievement_nb_free", 0),
			}};

		PluginProps.Leaderboard boardSpot = new PluginProps.Leaderboard();
		boardSpot.idIOS = "YOUR_IOS_LEADERBOARD_ID";
		boardSpot.idAndroid = "YOUR_ANDROID_LEADERBOARD_ID";

		// The callback hands the count of differences found to D.Plugin.submitScore with index 0.
		nb_differences_found.Do((x) => D.Plugin.submitScore(0,x));
	}

	void Start()
	{
		// The order of the MakeAchievement calls below sets each entry's index and its place in
		// the stacked list. A callback of x / 1f or bare x reaches 1 at a count of 1, while x /
		// 10f needs 10: for example, 5 gives 0.5.
		allAchievements = new List<VisualAchievement>();
		{
			var visual = MakeAchievement("facebook", "YOUR_ANDROID_ACHIEVEMENT_ID_1", "1");
			nb_facebook.Do((x) => visual.percentage = x / 1f);
		}
		{
			var visual = MakeAchievement("achiev_share", "YOUR_ANDROID_ACHIEVEMENT_ID_2", "2");
			nb_share.Do((x) => visual.percentage = x / 1f);
		}
		{
			var visual = MakeAchievement("tutorial", "YOUR_ANDROID_ACHIEVEMENT_ID_3", "3");
			nb_differences_found.Do((x) => visual.percentage = x / 1f);
		}
		{
			var visual = MakeAchievement("1star", "YOUR_ANDROID_ACHIEVEMENT_ID_4", "4");
			visual.name = "Finir une image avec 1 étoile";
			visual.description = "...";
			nb_images_1_stars.Do((x) => visual.percentage = x / 1f);
		}
		{
			var visual = MakeAchievement("2star", "YOUR_ANDROID_ACHIEVEMENT_ID_5", "5");
			visual.name = "Finir une image avec 2 étoiles";
			visual.description = "...";
			nb_images_2_stars.Do((x) => visual.percentage = x / 1f);
		}
		{
			var visual = MakeAchievement("3star", "YOUR_ANDROID_ACHIEVEMENT_ID_6", "6");
			visual.name = "Finir une image avec 3 étoiles";
			visual.description = "...";
			nb_images_3_stars.Do((x) => visual.percentage = x / 1f);
		}
		{
			var visual = MakeAchievement("3starall", "YOUR_ANDROID_ACHIEVEMENT_ID_7", "12");
			// Needs ten images at three stars; 4 such images gives 0.4.
			nb_images_with_3stars.Do((x) => visual.percentage = x / 10f);
		}
		// Runs after the 3starall callback is attached, so counts raised from level stars reach
		// that entry.
		Init_NbImagesWith3Stars();
		{
			// 60 -> 0%
			// 3 -> 100
			var visual = MakeAchievement("rescue", "YOUR_ANDROID_ACHIEVEMENT_ID_8", "7");
			worst_diff_time_found.Do((x) =>
			{
				const int NEVER_FOUND = 3;
				// For x = 60, this gives 1 - 57/57 = 0; x = 3 gives 1, and x = 31.5 gives 0.5.
				// Times under 3 give values above 1.
				visual.percentage = 1.0f - ((x - NEVER_FOUND) / (60f - NEVER_FOUND));
			});
		}
		{
			var visual = MakeAchievement("sprint", "YOUR_ANDROID_ACHIEVEMENT_ID_9", "8");
			best_time_image.Do((x) =>
			{
				const int UNIQUE_TIME = 15;
				// For x = 15 this gives 1, and x = 60 gives 0. For x = 37.5 it gives 1 - 22.5/45 =
				// 0.5.
				visual.percentage = 1.0f - ((x - UNIQUE_TIME) / (60f - UNIQUE_TIME));
				// Find an image in less than 15s -> 100%
				// Find an image in more than 1min -> 0%
			});
		}
		{
			var visual = MakeAchievement("2p", "YOUR_ANDROID_ACHIEVEMENT_ID_10", "9");
			// Complete after one two-player game; the next two blocks need 10 and 50 games.
			nb_2players.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("10_2p", "YOUR_ANDROID_ACHIEVEMENT_ID_11", "10");
			nb_2players.Do((x) => visual.percentage = x / 10f);
		}
		{
			var visual = MakeAchievement("50_2p", "YOUR_ANDROID_ACHIEVEMENT_ID_12", "11");
			nb_2players.Do((x) => visual.percentage = x / 50f);
		}
		{
			var visual = MakeAchievement("1_image", "YOUR_ANDROID_ACHIEVEMENT_ID_13", "13");
			visual.name = "Premier achat dans la boutique";
			visual.description = "...";
			nb_images_bought.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("allimages", "YOUR_ANDROID_ACHIEVEMENT_ID_14", "14");
			visual.name = "Riche";
			visual.description = "Avoir acheté tous les niveaux";
			// Full at 8 bought images; for example, 2 gives 0.25.
			nb_images_bought.Do((x) => visual.percentage = x / 8f);
		}
		{
			var visual = MakeAchievement("looser", "YOUR_ANDROID_ACHIEVEMENT_ID_15", "15");
			visual.name = "Bouuh !";
			visual.description = "Perdre une partie sans avoir rien trouvé.";
			nb_full_lost.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("2p_looser", "YOUR_ANDROID_ACHIEVEMENT_ID_16", "16");
			visual.name = "Winner";
			visual.description = "Gagner en mode deux joueurs sans que \n"
			                     +" l'autre joueur ne trouve aucune différence";
			nb_2players_full_lost.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("2p_draw", "YOUR_ANDROID_ACHIEVEMENT_ID_17", "17");
			visual.name = "Draw";
			visual.description = "Faire égalité en mode 2 joueurs";
			nb_2players_equality.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("blind_3*", "YOUR_ANDROID_ACHIEVEMENT_ID_18", "18");
			nb_3stars_blind.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("hard_3*", "YOUR_ANDROID_ACHIEVEMENT_ID_19", "19");
			nb_3stars_hard.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("money_10'000", "YOUR_ANDROID_ACHIEVEMENT_ID_20", "20");
			visual.name = "Riche V2";
			visual.description = "Avoir plus de 10'000 coins";
			// Follows the current balance in Pref.I.Money: 2500 coins gives 0.25.
			Pref.I.Money.Do((x) => visual.percentage = x / 10000f);
		}
		{
			var visual = MakeAchievement("noerror", "YOUR_ANDROID_ACHIEVEMENT_ID_21", "21");
			visual.name = "Perfect";
			visual.description = "Avoir trois étoiles sans faire d'erreur";
			nb_images_3_stars_no_errors.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("img1", "YOUR_ANDROID_ACHIEVEMENT_ID_22", "22");
			// Entries img1 to img10 read special_spot from Loader.I.levels[0] to [9], so at least
			// ten levels must exist when Start runs.
			Loader.I.levels[0].special_spot.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("img2", "YOUR_ANDROID_ACHIEVEMENT_ID_23", "23");
			Loader.I.levels[1].special_spot.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("img3", "YOUR_ANDROID_ACHIEVEMENT_ID_24", "24");
			Loader.I.levels[2].special_spot.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("img4", "YOUR_ANDROID_ACHIEVEMENT_ID_25", "25");
			Loader.I.levels[3].special_spot.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("img5", "YOUR_ANDROID_ACHIEVEMENT_ID_26", "26");
			Loader.I.levels[4].special_spot.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("img6", "YOUR_ANDROID_ACHIEVEMENT_ID_27", "27");
			Loader.I.levels[5].special_spot.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("img7", "YOUR_ANDROID_ACHIEVEMENT_ID_28", "28");
			Loader.I.levels[6].special_spot.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("img8", "YOUR_ANDROID_ACHIEVEMENT_ID_29", "29");
			Loader.I.levels[7].special_spot.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("img9", "YOUR_ANDROID_ACHIEVEMENT_ID_30", "30");
			Loader.I.levels[8].special_spot.Do((x) => visual.percentage = x);
		}
		{
			var visual = MakeAchievement("img10", "YOUR_ANDROID_ACHIEVEMENT_ID_31", "31");
			Loader.I.levels[9].special_spot.Do((x) => visual.percentage = x);
		}

		// achievements_parent was found by the first MakeAchievement call. The list is stacked now
		// and again one second later by DoRefresh.
		StackChildren align = SuckLess.Get<StackChildren>(achievements_parent);
		align.Refresh();
		StartCoroutine(DoRefresh());
	}

	IEnumerator DoRefresh()
	{
		yield return new WaitForSeconds(1f);
		StackChildren align = SuckLess.Get<StackChildren>(achievements_parent);
		align.Refresh();
	}

	GameObject achievements_parent;
	/// <summary>
	/// Instantiates prefab_achievement on this object's layer, under the "Contents" child, which is
	/// looked up once and cached. The iOS ID is D.package_name + ".Achiev" + ios, so ios "12" gives
	/// "&lt;package&gt;.Achiev12". Every call in Start passes ios, so each entry is added to
	/// D.Plugin.listAchievements.
	/// </summary>
	VisualAchievement MakeAchievement(string textID = null, string android = null, string ios = null)
	{
		if(achievements_parent == null)
		{
			achievements_parent = SuckLess.Find(this, "Contents");
		}
		GameObject go = Instantiate(prefab_achievement);
		go.layer = gameObject.layer;
		SuckLess.SetParent(go, achievements_parent);
		VisualAchievement visual = SuckLess.Add<VisualAchievement>(go);
		// Taken before the Add, so indices run 0, 1, 2 in creation order.
		visual.index = allAchievements.Count;
		visual.translation = textID;
		if(ios != null)	{
			visual.achievID = new PluginProps.Achievement();
			visual.achievID.idIOS = D.package_name + ".Achiev" + ios;
			visual.achievID.idAndroid = android;
			D.Plugin.listAchievements.Add(visual.achievID);
		}
		allAchievements.Add(visual);
		return visual;
	}

	public PSD_Layer scrollbar;
	public GameObject real_scrollbar;
	/// <summary>
	/// Clips the panel to SpotUI.width by the scrollbar layer's ui_height. The clip is centred at
	/// width/2, with its vertical centre half a height below the scrollbar's local y. For example,
	/// width 640, height 400 and scrollbar y 100 give a centre of (320, -100).
	/// </summary>
	void InitPanel()
	{
		UIPanel panel = SuckLess.Get<UIPanel>(gameObject);
		float overall_width = SpotUI.width;
		float overall_height = scrollbar.ui_height;
		panel.baseClipRegion = new Vector4(overall_width / 2f, scrollbar.transform.localPosition.y - overall_height / 2f, overall_width, overall_height);
	}

	void Update()
	{
		// Keeps real_scrollbar on the layer scrollbar's local position every frame.
		real_scrollbar.transform.localPosition = scrollbar.transform.localPosition;
	}

	/// <summary>
	/// Counts the levels whose best_stars is exactly 3.
	/// </summary>
	int NbImagesWith3Stars()
	{
		int ok = 0;
		foreach (Loader.Level level in Loader.I.levels)
		{
			if(level.best_stars.Value == 3)
			{
				++ok;
			}
		}
		return ok;
	}

	void CheckNbImagesWith3Stars()
	{
		int ok = NbImagesWith3Stars();
		int achievement = nb_images_with_3stars.Value;
		// Only ever raises the stored count; fewer three-star levels never lower it.
		if (achievement < ok)
		{
			nb_images_with_3stars.Value = ok;
		}
	}

	/// <summary>
	/// Gives each level's best_stars a callback that recounts when a value of 3 or more arrives.
	/// </summary>
	void Init_NbImagesWith3Stars()
	{
		foreach (Loader.Level level in Loader.I.levels)
		{
			level.best_stars.Do(
				x =>
				{
					if (x >= 3)
					{
						CheckNbImagesWith3Stars();
					}
				}
				);
		}
	}
}
