/*
 * Holds store prices and purchase readiness, starts purchases and applies their results. Unless
 * the IS_AMAZON flag is set, Start puts a translated placeholder in pack001_price, requests
 * product details and subscribes OnInApp and OnInAppPrice to PluginScript events. Prices arrive
 * either through OnInAppPrice or through checkInAppPrice reading PluginScript.Instance.listInApp.
 * In that list, entry 0 is pack001 and each later entry goes to the level found by its identifier.
 * BuyInApp refuses until inAppReady is true. After a purchase, OnInApp unlocks everything for
 * pack001 or a single item otherwise.
 */
using UnityEngine;

public class InAppManager : MonoBehaviour
{
	public const int idPack001 = 0;
	public const string pack001 = "com.renrivan.game.std.imageall001";

	/// <summary>
	/// Every Awake sets this without a duplicate check, so Instance returns the last instance to
	/// wake.
	/// </summary>
	static InAppManager instance;
	public bool inAppReady = false;

	public string pack001_price = string.Empty;

	void Awake()
	{
		instance = this;
	}

	public static InAppManager Instance
	{
		get
		{
			return instance;
		}
	}

	// Use this for initialization
	void Start()
	{
		// With the flag set nothing here subscribes and inAppReady stays false, so BuyInApp only
		// shows the not-ready alert.
		if(Amazon.IS_AMAZON)
			return;
		InitInApp();

		PluginScript.Instance.InAppTransaction += OnInApp;
		PluginScript.Instance.InAppPrice += OnInAppPrice;
	}

	void InitInApp()
	{
		pack001_price = TextManager.translate["buy"];
		inAppReady = false;

		AndroidPlugin.Inapp.loadProductDetails();
	}

	public void checkInAppPrice()
	{
		if(Amazon.IS_AMAZON)
			return;

		// Skips the work when the manager is ready and entry 0's price is already shown. When
		// inAppReady is true this reads listInApp[0], so the list must not be empty then.
		if(inAppReady && !string.IsNullOrEmpty(PluginScript.Instance.listInApp[0].price) && pack001_price == PluginScript.Instance.listInApp[0].price)
			return;

		// Every non-empty price is applied, but readiness needs all of them. With three entries
		// and the second empty, entries 0 and 2 are applied and inAppReady ends false. An empty
		// list leaves it true.
		bool val = true;
		for(int i = 0 ; i < PluginScript.Instance.listInApp.Count ; ++i) {
			if(string.IsNullOrEmpty(PluginScript.Instance.listInApp[i].price)) {
				val = false;
			} else if(i == 0) {
				pack001_price = PluginScript.Instance.listInApp[i].price;
			} else {
				Loader.I.FindLevel(PluginScript.Instance.listInApp[i].identifier).price = PluginScript.Instance.listInApp[i].price;
			}
		}
		inAppReady = val;
	}

	public void OnInAppPrice(string identifier, string price)
	{
		// One price callback marks the whole manager ready, unlike checkInAppPrice, which needs
		// every price.
		inAppReady = true;
		Debug.Log("OnInAppPrice " + identifier + " with price " + price);
		if(identifier == pack001) {
			pack001_price = price;
		} else {
			Loader.I.FindLevel(identifier).price = price;
		}
	}

	public void BuyInApp(string id)
	{
		Debug.Log("inAppReady: " + inAppReady + ", Amazon.IS_AMAZON: " + Amazon.IS_AMAZON + ", id: " + id);
		if(!inAppReady) {
			Automata.I.Alert (TextManager.translate ["inappNotReady"]);
			return;
		}
		if(Amazon.IS_AMAZON)
			return;

		string cible = id;
		D.track("InApp/tryBuy/" + cible);
		// pack001 selects the "inapp_all_" keys, and any other id selects the "inapp_image_" keys.
		string title = TextManager.translate[id == pack001 ? "inapp_all_title" : "inapp_image_title"];
		string desc = TextManager.translate[id == pack001 ? "inapp_all_desc" : "inapp_image_desc"];
		Debug.Log("BuyInApp of inappID: " + cible);
		PluginScript.Instance.showBuyFeature(cible, title, desc, "Purchase: " + title);
	}

	public static string string_of_bool(bool b)
	{
		return b ? "true" : "false";
	}

	public static string string_of_inapptype(PluginProps.InAppType t)
	{
		switch(t) {
			case PluginProps.InAppType.InAppNoPayment: return "NoPayment";
			case PluginProps.InAppType.InAppNoWantToBuy: return "NoWantToBuy";
			case PluginProps.InAppType.InAppWantToBuy: return "WantToBuy";
			case PluginProps.InAppType.InAppFailed: return "Failed";
			case PluginProps.InAppType.InAppRestored: return "Restored";
			case PluginProps.InAppType.InAppRestoredFailed: return "RestoredFailed";
			case PluginProps.InAppType.InAppBuyed: return "Buyed";
		}
		return "Unknown";
	}

	public void OnInApp(bool buy, PluginProps.InAppType type, string identifier)
	{
		Debug.Log("[InApp] buy: " + buy + " type: " + type + "identifier: " + identifier);
		D.track("InApp/OnInApp/buy-" + string_of_bool(buy) + "/type-" + string_of_inapptype(type) + "/" + identifier);
		switch(type) {
			case PluginProps.InAppType.InAppFailed:
				Automata.I.Alert (TextManager.translate ["inappNotReady"]);
				break;
			case PluginProps.InAppType.InAppRestored:
			case PluginProps.InAppType.InAppBuyed:
				if(buy) {
					bool b = false;
					switch(identifier) {
						// The test product unlocks nothing and leaves b false, so there is no
						// tracking, achievement or sound.
						case "android.test.purchased":
						break;
						case InAppManager.pack001:
						Shop.unlockAll();
						b = true;
						break;
						default:
						// b takes Shop.unlock's result, and only true counts the purchase and
						// plays the buy sound.
						b = Shop.unlock(identifier);
						break;
					}
					if(b) {
						D.track("InApp/buyOK/" + identifier);
						// Gérer les achievements d'inapporelements
						Achievements.I.nb_inapp.Value = Achievements.I.nb_inapp.Value + 1;
						MakeSound.I.sfx_menu_buy.P();
					}
				} else {
					Automata.I.Alert (TextManager.translate ["inappNotReady"]);
				}
				break;
			default: Debug.Log("type: " + type); break;
		}
	}
}
