// Stand-in for the Android plugin (game services, in-app billing, ad kit, store detection): answers from PluginScript's local state, prints the rest.
// loadProductDetails gives every product of PluginScript.Instance.listInApp one placeholder price (no store is asked); buying still answers unpaid.
public static class AndroidPlugin
{
	public static class GameServices
	{
		public static bool isSignedIn() { return PluginScript.Instance.isSignedIn(); }
	}
	public static class Inapp
	{
		public const string placeholderPrice = "$0.99";

		public static void loadProductDetails()
		{
			PluginScript.Say("AndroidPlugin.Inapp.loadProductDetails");
			foreach (PluginProps.InAppItem item in PluginScript.Instance.listInApp)
				item.price = placeholderPrice;
		}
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
