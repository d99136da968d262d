/*
 * Each frame, moves this object left and down when Ads.I.has_square is true, and sets the ad width
 * on a sibling PSD_ScreenSize.
 */
using UnityEngine;

public class AdsAlign : MonoBehaviour
{
	void Update()
	{
		bool has_square = Ads.I.has_square;
		float x = has_square ? -120 : 0;
		if(D.IsTablet())
		{
			x /= 2;
		}
		else if(has_square && Screen.width < 1000)
		{
			x = -80;
		}
		Vector3 lp = transform.localPosition;
		lp.x = x;
		// y is always half of x: -80 gives -40.
		lp.y = x / 2;
		transform.localPosition = lp;

		PSD_ScreenSize screen = gameObject.GetComponent<PSD_ScreenSize>();
		if(screen != null)
		{
			screen.ads_width_fix = (has_square)
				? ((Screen.width < 1000) ? 300 : 200)
					: 0
			;
		}
	}
}
