/*
 * Each frame, picks an ad state from the current screen and popup in Automata.I and the in-app
 * purchase count, passes it to D, and records it in visible (-1 when hidden) and has_square.
 */
using UnityEngine;

public class Ads : MonoBehaviour
{
	public static Ads I;

	public Ads()
	{
		I = this;
	}

	public bool has_square;
	public int visible = -1;

	void Update()
	{
		has_square = false;
		GameObject a = Automata.I.current;
		GameObject b = Automata.I.popup;
		bool home_hide = (a == Main.home);
		bool ingame_hide = a == Main.ingame && b == null;
		bool goodjob_hide = a == Main.ingame && Screen.width > 480 && Screen.height > 320
			&& (b == Main.goodjob_classic
				|| b == Main.pause);
		bool has_ads = !(home_hide || ingame_hide);

		if(Achievements.I.nb_inapp.Value > 0)
		{
			has_ads = false;
			Debug.Log("has_ads = " + has_ads + " because inapp >= " + Achievements.I.nb_inapp);
		}

		if(!has_ads)
		{
			D.HideAds();
			visible = -1;
		}
		else if(a == Main.ingame && goodjob_hide)
		{
			D.ShowAds(1);
			visible = 1;
			has_square = true;
		}
		else
		{
			int ad_idx = 0;
			// visible keeps the last index, so D.ShowAds(0) runs only when the state changes
			// rather than every frame.
			if(ad_idx != visible)
			{
				visible = ad_idx;
				D.ShowAds(ad_idx);
			}
		}
	}
}
