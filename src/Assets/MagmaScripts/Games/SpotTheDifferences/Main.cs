/*
 * Collects the menu's screens into the Automata on this object and sets per-screen tables that
 * line up with them by index. Each screen is found by name under this object, except hud and
 * endgame, which come from their own singletons, and the static fields let other code such as
 * MagmaMenu name a screen directly.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
	public static GameObject home;
	public static GameObject ingame;
	public static GameObject hud;
	public static GameObject goodjob_classic;
	public static GameObject goodjob_hardspot;
	public static GameObject goodjob_twoplayers;
	public static GameObject endgame;
	public static GameObject pause;
	public static GameObject quit;
	public static GameObject settings;
	public static GameObject about;
	public static GameObject mode;
	public static GameObject shop;
	public static GameObject private_zone;
	public static GameObject changelog;
	public static GameObject googleplus;

	public static AudioSource[] musics;

	void Start()
	{
		Automata a = gameObject.Get<Automata>();
		a.ss = new GameObject[]
		{
			home = this.Find("Home"),
			ingame = this.Find("InGame"),
			hud = HUD.I.gameObject,
			goodjob_classic = this.Find("GoodJob Classic"),
			goodjob_hardspot = this.Find("GoodJob HardSpot"),
			goodjob_twoplayers = this.Find("GoodJob TwoPlayers"),
			endgame = EndGame.I.gameObject,
			pause = this.Find("Pause"),
			quit = this.Find("Quit"),
			settings = this.Find("Settings"),
			about = this.Find("About"),
			mode = this.Find("Mode"),
			shop = this.Find("Shop"),
			private_zone = this.Find("Private Zone"),
			changelog = this.Find("Changelog"),
			googleplus = this.Find("GooglePlus"),
		};
		// Entry i pairs with screen i in ss, so home pairs with quit, ingame with pause and hud
		// with null; all three arrays hold 16 entries in the same screen order.
		a.bs = new GameObject[]
		{
			quit,
			pause,
			null,
			home,
			home,
			home,
			ingame,
			home,
			home,
			home,
			settings,
			home,
			home,
			home,
			settings,
			home,
		};
		// The two music tables differ only at the shop, private zone and changelog positions.
		if (Automata.I.is_BrazilMode) {
			a.musics = new int[]
			{
				0,
				-1,
				-1,
				3,
				3,
				3,
				3,
				0,
				0,
				0,
				0,
				0,
				0,
				0,
				0,
				1,
			};
		} else {
			a.musics = new int[]
			{
				0,
				-1,
				-1,
				3,
				3,
				3,
				3,
				0,
				0,
				0,
				0,
				0,
				2,
				1,
				1,
				1,
			};
		}
	}
}
