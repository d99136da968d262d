// Stand-in for the rewarded-video ad network: no ad network here, so every show answers Failed.
using System;
using UnityEngine.Advertisements;

public class VideoReward
{
	public static VideoReward Instance = new VideoReward();
	public void Show(Action<ShowResult> callback)
	{
		PluginScript.Say("VideoReward.Show");
		if (callback != null) callback(ShowResult.Failed);
	}
}
