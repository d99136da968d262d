/*
 * Each frame writes the raw screen size and an ad-trimmed size into this object's PSD_Import.
 */
using UnityEngine;

public class PSD_ScreenSize : MonoBehaviour
{
	public int height_fix;
	public int small_height_fix;
	public int ads_width_fix;	
	
	void Start()
	{
		Update();
	}
	void Update()
	{
		int w = SpotUI.width;
		int h = SpotUI.height;
		
		var imp = SuckLess.Get<PSD_Import>(gameObject);
		imp.real_screen = new Vector2(w, h);
		
		if (Ads.I.visible == 1)
		{
			h -= height_fix;
		}
		else
		{
			h -= small_height_fix;
		}		
		w -= ads_width_fix;	
		// Height also loses the width margin scaled by screen aspect, in integer math: margin 100
		// on a 1000×2000 screen removes 200.
		h -= ads_width_fix * SpotUI.height / SpotUI.width;			
		imp.screen = new Vector2(w, h);
	}
}
