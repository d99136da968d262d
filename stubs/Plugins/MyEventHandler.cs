// Stand-in for the plugin's game-services event hub: sign-in events and the achievements' steps, raised by PluginScript.GPGSLogin.
using System;
using System.Collections.Generic;

public static class MyEventHandler
{
	public static Action eventGameServices_onSignInSucceeded;
	public static Action eventGameServices_onSignInCanceled;
	public static Action eventGameServices_onSignInFailed;
	public static Action onAchievmentsSync;
	public static Dictionary<string, int> achievments_step;

	public static void Reset()
	{
		eventGameServices_onSignInSucceeded = eventGameServices_onSignInCanceled = eventGameServices_onSignInFailed = onAchievmentsSync = null;
		achievments_step = null;
	}
}
