/*
 * Static entry points that forward game actions such as tracking, sharing, rating, leaderboards,
 * achievements, banners, purchases and cloud data to the PluginScript singleton. The plugin
 * wrappers return first when Plugin is null. The leaderboard, achievement, sign-in, restore and
 * cloud wrappers also return when Amazon.IS_AMAZON is set. id_ads tracks at most one banner id at
 * a time, and MoreGames and OtherGames go on to ShowInterstitial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class D
{	
	public static string package_name		= "com.renrivan.game.SpotTheDifferences";	

	/// <summary>
	/// Stays at -1 until Quit stores Time.time in it; DoQuit leaves it alone.
	/// </summary>
	public static float quittingTime		= -1;	
	/// <summary>
	/// RestorePurchases sets this to true just before calling the plugin; nothing here sets it back
	/// to false.
	/// </summary>
	public static bool clicRestorePurchase;		
	
	/// <summary>
	/// Read through PluginScript.Instance on every access, so each null check sees the current
	/// singleton.
	/// </summary>
	public static PluginScript Plugin
	{				
		get { return PluginScript.Instance; }
	}			
	public static void Log(string t)
	{		
	}	
	static EmptyBehaviour CoroutineManager;
	public static void StartCoroutine(IEnumerator c)
	{
		// The root-level object named CoroutineManager is looked up only on the first call, and
		// the component is cached for later coroutines.
		if (CoroutineManager == null) CoroutineManager = SuckLess.Get<EmptyBehaviour>(GameObject.Find("/CoroutineManager"));
		CoroutineManager.StartCoroutine(c);
	}
		
	public static void log(string t)
	{
		Log(t);
	}	
	/// <summary>
	/// Must run as a coroutine. It deactivates the objects of all active cameras, waits 0.1 s, then
	/// clears the screen to black on ten end-of-frame ticks before quitting.
	/// </summary>
	public static IEnumerator DoQuit()
	{
		//Disable all camera
		Camera[] cams = Object.FindObjectsOfType(typeof(Camera)) as Camera[];
		foreach (Camera c in cams) c.gameObject.SetActive(false);
		
		yield return new WaitForSeconds(0.1f);
		
		for(int i=0;i<10;i++)
		{
		GL.Clear(true,true,Color.black,1);
		yield return new WaitForEndOfFrame();
		}
		
		Application.Quit();
	}	
	public static void logs(params object[] xs)
	{
		string s = string.Empty;
		foreach (object o in xs)
		{
			s += o.ToString();
		}		
	}		
	public static void track(string t)
	{
		if (Plugin == null) { return; }
		Plugin.track(t);
	}
	public static void Quit()
	{		
		quittingTime = Time.time;		
		Application.Quit();
	}	
	public static void News()
	{
		if (Plugin == null) { return; }
		Plugin.showNews();
	}
	public static void Facebook()
	{		
		if (Plugin == null) { return; }
		global::Achievements.I.nb_facebook.Value++;
		string url = "RenriVan";
		Plugin.showFacebook(url);
	}
	public static void GameCenter()
	{
		if (Plugin == null) { return; }
		if (Amazon.IS_AMAZON) { return; }
		Plugin.showLeaderboardAchievements();
	}
	public static void Achieve(PluginProps.Achievement a, int v)
	{
		if (Plugin == null) { return; }
		if (Amazon.IS_AMAZON) { return; }
		// Only progress of 100 or more is submitted, using the idIOS id; for example, v = 99 sends
		// nothing.
		if (v >= 100)
		{
			Plugin.submitAchievement(a.idIOS);
		}
	}
	public static bool HasGameCenter()
	{
		if (Plugin == null) { return false; }
		if (Amazon.IS_AMAZON) { return false; }
		return Plugin.isSignedIn();
	}
	public static void GameCenterLog(bool state)
	{
		if (Plugin == null) { return; }
		if (Amazon.IS_AMAZON) { return; }
		if (state)
		{			
			Plugin.GPGSLogin();
		}
		else
		{
			Plugin.GPGSLogout();
		}
	}
	public static void MoreGames()
	{
		if (Plugin == null) { return; }
		Plugin.showMoreGames();
		ShowInterstitial();
	}
	public static void OtherGames()
	{		
		if (Plugin == null) { return; }
		Plugin.showOtherGames();
		ShowInterstitial();
	}
	public static void Share()
	{		
		if (Plugin == null) { return; }
		
		DoShare(Plugin.share);
	}
	/// <summary>
	/// Puts the translated app name for %1% and Plugin.googlshare for %2% into the translated share
	/// string. The app name serves as both subject and title, and Plugin.minipage is passed last.
	/// The share counter rises before the call.
	/// </summary>
	static void DoShare(System.Action<string, string, string, string> do_share)
	{
		if (Plugin == null) { return; }
		global::Achievements.I.nb_share.Value++;
		string appName = TextManager.translate["appname"];
		
		string googlePlay = Plugin.googlshare;
		string sharetxt = TextManager.translate["share"].Replace("%1%", appName).Replace("%2%", googlePlay);
		string subject = appName;
		string title = appName;
		do_share(sharetxt, subject, title, Plugin.minipage);
	}
	public static void Achievements()
	{
		if (Plugin == null) { return; }
		if (Amazon.IS_AMAZON) { return; }
		Plugin.showAchievements();		
	}
	public static void Leaderboard()
	{	
		if (Plugin == null) { return; }
		if (Amazon.IS_AMAZON) { return; }
		Plugin.showLeaderboards();
	}
	public static void Rate()
	{
		if (Plugin == null) return;
		Plugin.rate();
	}
	public static void AskRate()
	{
		if (Plugin == null) { return; }
		Plugin.showAsk4Rate();
	}
	/// <summary>
	/// -1 means no banner is tracked; otherwise this holds the id last passed to showPub.
	/// </summary>
	public static int id_ads = -1;
	public static void HideAds()
	{
		if (Plugin == null) { return; }
		if (id_ads >= 0)
		{
			Plugin.hidePub(id_ads);
		}
		id_ads = -1;
	}
	public static void ShowAds(int id)
	{
		if (Plugin == null) return;
		// A repeat request for the id already shown is ignored. Otherwise the current banner is
		// hidden first: with 1 showing, ShowAds(2) calls hidePub(1), then showPub(2, 0, 0), and
		// stores 2.
		if (id == id_ads) { return; }
		HideAds();
		
		Plugin.showPub(id, 0, 0);
		id_ads = id;
	}
	public static void PrivacyPolicy()
	{		
		if (Plugin == null) { return; }
		Plugin.OnPrivacy();
	}
	public static void Newsletter()
	{
		if (Plugin == null) { return; }
		string url = PluginScript.Instance.newsletterURl;
		Application.OpenURL(url);
	}
	
	public static void RestorePurchases() 	
	{
		if (Plugin == null) { return; }
		if (Amazon.IS_AMAZON) { return; }
		clicRestorePurchase = true;
		Plugin.restorePurchases();
	}		
	
	static bool cached_IsTablet;
	static bool is_cached_IsTablet;
	
	public static bool IsTablet()
	{
		return Utils.isTablet;
	}
	
	public static void SendCloud(byte[] data)
	{		
		if (Plugin == null) { return; }
		if (Amazon.IS_AMAZON) { return; }
		Plugin.DataCloud(data);
	}
	
	public static void ShowInterstitial()
	{
		// Has no Plugin or Amazon check and asks for interstitial 0.
		AndroidPlugin.Adskit.showInterstitialAd(0);
	}	
}
