// Stand-in for the platform plugin (tracking, sharing, rating, pages, ads, game services, in-app billing, cloud save): prints each call, billing answers unpaid, sign-in is local.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PluginScript
{
	static PluginScript instance;
	public static PluginScript Instance { get { if (instance == null) instance = new PluginScript(); return instance; } }

	// Forget the instance (listAchievements, events, sign-in, submitted achievements) and every other stand-in's state.
	public static void Reset()
	{
		instance = null;
		MyEventHandler.Reset();
		AppOfTheDayU5.Instance = new AppOfTheDayU5();
		VideoReward.Instance = new VideoReward();
		FuckingHackForFuckingCode.Instance = new FuckingHackForFuckingCode();
		Utils.isTablet = false;
	}

	internal static void Say(string call, params object[] args)
	{
		Debug.Log(call + "(" + string.Join(", ", args) + ")");
	}

	public string googlshare = "https://play.google.com/store/apps/details?id=com.renrivan.game.SpotTheDifferences";
	public string minipage = "https://www.renrivan.com/spotthedifferences";
	public string newsletterURl = "https://www.renrivan.com/newsletter";

	public List<PluginProps.Achievement> listAchievements = new List<PluginProps.Achievement>();
	public List<PluginProps.InAppItem> listInApp = new List<PluginProps.InAppItem>();
	public event Action<bool, PluginProps.InAppType, string> InAppTransaction;
	public event Action<string, string> InAppPrice;

	bool signedIn;
	public HashSet<string> submittedAchievements = new HashSet<string>();

	public void track(string t) { Say("PluginScript.track", t); }
	public void showPromo() { Say("PluginScript.showPromo"); }
	public void startAsk4Rate() { Say("PluginScript.startAsk4Rate"); }
	public void showAsk4Rate() { Say("PluginScript.showAsk4Rate"); }
	public void rate() { Say("PluginScript.rate"); }
	public void showNews() { Say("PluginScript.showNews"); }
	public void showFacebook(string url) { Say("PluginScript.showFacebook", url); }
	public void showMoreGames() { Say("PluginScript.showMoreGames"); }
	public void showOtherGames() { Say("PluginScript.showOtherGames"); }
	public void OnPrivacy() { Say("PluginScript.OnPrivacy"); }
	public void share(string text, string subject, string title, string url) { Say("PluginScript.share", text, subject, title, url); }
	public void showPub(int id, int x, int y) { Say("PluginScript.showPub", id, x, y); }
	public void hidePub(int id) { Say("PluginScript.hidePub", id); }
	public void DataCloud(byte[] data) { Say("PluginScript.DataCloud", data.Length + " bytes"); }
	public void saveIntForCloudIOS(string key, int v) { Say("PluginScript.saveIntForCloudIOS", key, v); }
	public void saveBoolForCloudIOS(string key, bool v) { Say("PluginScript.saveBoolForCloudIOS", key, v); }
	public void saveStringForCloudIOS(string key, string v) { Say("PluginScript.saveStringForCloudIOS", key, v); }

	public void submitScore(int board, int score) { Say("PluginScript.submitScore", board, score); }
	public void submitAchievement(string id) { Say("PluginScript.submitAchievement", id); submittedAchievements.Add(id); }
	public void showAchievements() { Say("PluginScript.showAchievements"); }
	public void showLeaderboards() { Say("PluginScript.showLeaderboards"); }
	public void showLeaderboardAchievements() { Say("PluginScript.showLeaderboardAchievements"); }
	public bool isSignedIn() { return signedIn; }

	public void GPGSLogin()
	{
		Say("PluginScript.GPGSLogin");
		signedIn = true;
		if (MyEventHandler.eventGameServices_onSignInSucceeded != null) MyEventHandler.eventGameServices_onSignInSucceeded();
		MyEventHandler.achievments_step = new Dictionary<string, int>();
		foreach (PluginProps.Achievement a in listAchievements)
			MyEventHandler.achievments_step[a.idIOS] = submittedAchievements.Contains(a.idIOS) ? 100 : 0;
		if (MyEventHandler.onAchievmentsSync != null) MyEventHandler.onAchievmentsSync();
	}

	public void GPGSLogout() { Say("PluginScript.GPGSLogout"); signedIn = false; }

	public void showBuyFeature(string id, string title, string desc, string message)
	{
		Say("PluginScript.showBuyFeature", id, title, desc, message);
		if (InAppTransaction != null) InAppTransaction(false, PluginProps.InAppType.InAppFailed, id);
	}

	public void restorePurchases()
	{
		Say("PluginScript.restorePurchases");
		if (InAppTransaction != null) InAppTransaction(false, PluginProps.InAppType.InAppRestoredFailed, "");
	}
}

public class PluginProps
{
	public enum InAppType { InAppNoPayment, InAppNoWantToBuy, InAppWantToBuy, InAppFailed, InAppRestored, InAppRestoredFailed, InAppBuyed }
	public class Achievement { public string idIOS; public string idAndroid; }
	public class Leaderboard { public string idIOS; public string idAndroid; }
	public class InAppItem { public string identifier; public string price; }
}
