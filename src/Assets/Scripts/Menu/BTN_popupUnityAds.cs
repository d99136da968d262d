/*
 * Drives a rewarded-video popup with a yes button and a no button, told apart by the GameObject
 * name. Pressing either one swaps its two sprites. Yes plays a sound when sound is on, sets
 * Automata.I.useUnityAds, tracks the click and shows a video whose result comes back to
 * doubleCoins. No tracks the click and closes the popup. Closing reverses the popup's
 * TweenPosition and then shows the good-job popup.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class BTN_popupUnityAds : MonoBehaviour
{
	public UISprite btn_On;
	public UISprite btn_Off;
	
	BoxCollider collider;
	TweenPosition root_tween;

    public UILabel title;
    public UILabel money;
    public UILabel total;
	
	void Start ()
	{
		collider = GetComponent<BoxCollider>();
		
		collider.transform.position = btn_On.transform.position;
		// Moves the collider onto the On sprite and matches its size so the hit area covers the
		// visible button, with a fixed depth of 100.
		collider.size = new Vector3(btn_On.width, btn_On.height, 100f);
		
		// Expects the button to sit two levels below the popup root that holds the TweenPosition.
		root_tween = transform.parent.parent.GetComponent<TweenPosition>();
	}

	void Update ()
	{
	}
	
	void OnPress (bool pressed)
	{
		if (pressed)
		{
			btn_Off.alpha = 0;
			btn_On.alpha = 1;
		}
		else
		{
			btn_Off.alpha = 1;
			btn_On.alpha = 0;
		}
	}

	void OnClick ()
	{
		switch(this.name)
		{
			case("BTN UnityAds Yes"):
				if(Pref.I.Sound.Value)
				  Extend_Sound.P (MakeSound.I.sfx_menu_start);
					
				Automata.I.useUnityAds = true;
			    PluginScript.Instance.track ("unityads/clickyesvideo");
            VideoReward.Instance.Show(doubleCoins);
				break;
			case("BTN UnityAds No"):
				
				if(Pref.I.Sound.Value)
				Extend_Sound.P (MakeSound.I.sfx_menu_back);
				PluginScript.Instance.track ("unityads/clicknovideo");
				hidePopup ();
				break;
		}
	}

	public void doubleCoins(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			Debug.Log("FINISHED");
			PluginScript.Instance.track ("unityads/videofinished/");
			Automata.I.useUnityAds = true;
			break;
			
		case ShowResult.Skipped:
			PluginScript.Instance.track ("unityads/videoskipped/");
			// A skipped or failed video clears the flag that Yes set before showing it.
			Automata.I.useUnityAds = false;
			break;
			
		case ShowResult.Failed:
			PluginScript.Instance.track ("unityads/videofailed/");
			Automata.I.useUnityAds = false;
			break;
		
		}
		
		hidePopup ();
	}


	public void showPopup ()
	{
        if (this.name == "BTN UnityAds Yes")
        {
            Debug.Log(" money : " + InGame.I.mode.increment_money);
            title.text = InGame.I.mode.increment_money.ToString();
            money.text = InGame.I.mode.increment_money.ToString() + " + " + InGame.I.mode.increment_money.ToString();
            // Shows the base amount, the sum written as x + x, and the doubled total; e.g. 50
            // gives 50, 50 + 50 and = 100.
            total.text = "= " + (InGame.I.mode.increment_money * 2).ToString();
        }
        root_tween.PlayForward();
	}

	public void hidePopup ()
	{
		root_tween.PlayReverse();
		Automata.I.ShowPopup (Main.goodjob_classic);
	}


	
}
