// Stand-in for the Android plugin (game services, in-app billing, ad kit, store detection): answers from PluginScript's local state, prints the rest.
public static class AndroidPlugin
{
	public static class GameServices
	{
		public static bool isSignedIn() { return PluginScript.Instance.isSignedIn(); }
	}
	public static class Inapp
	{
		public static void loadProductDetails() { PluginScript.Say("AndroidPlugin.Inapp.loadProductDetails"); }
	}
	public static class Adskit
	{
		public static void showInterstitialAd(int id) { PluginScript.Say("AndroidPlugin.Adskit.showInterstitialAd", id); }
	}
	public static class Core
	{
		public static bool IsAmazon() { return false; }
	}
}
