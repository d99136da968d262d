// The shop, purchases, menus, services, ads, promo, quit, memory, screenshots and layout
// played through the host's scene, then the rules they rest on.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the menus, shop, purchases, ads, promo and layout through scripted presses, clicks and
/// touches on the host's scene, then checks drawn labels, saved values and the plugin calls found
/// in Engine.Log. The helpers turn a widget name or text into its screen rectangle (Where), count
/// log lines that contain a text (Count) and touch every difference still to find (FindAll), so
/// tests can check what is drawn rather than internals. Every test starts with Game.Start and ends
/// with Game.NoError. State such as Pref.I.Money carries through a test and across Game.Restart
/// within it. The rule tests call Loader.RandomLevel, PSD_Import.Load, TextManagerOld.LoadLanguage
/// and Persistant_int directly.
/// </summary>
public class MenuTests
{
	// The screen rectangle of the first drawn widget whose name or content is s.
	static Rect Where(string s)
	{
		// Matching either the widget name or its content lets a test find a sprite by its sprite
		// name or a label by its text; FirstOrDefault takes the earliest entry in draw order.
		UICamera.Drawn d = UICamera.ListDrawn().FirstOrDefault(x => x.name == s || x.content == s);
		// On no match the test fails with Game.Screen() appended, so the message shows what was
		// drawn instead.
		if (d == null)
			Assert.Fail(s + " is not on screen:\n" + Game.Screen());
		return d.rect;
	}

	static int Count(string s)
	{
		// This is a substring match, so "PluginScript.showPub" counts every showPub call whatever
		// its arguments, while a full call text counts only that call.
		return Engine.Log.Count(l => l.Contains(s));
	}

	// Clicks every difference still to find (the shown copy of each).
	static void FindAll()
	{
		// ToArray takes a snapshot, so the loop is unaffected if a touch changes toFind.
		foreach (GameObject g in InGame.I.toFind.ToArray())
		{
			UIWidget w = g.GetComponent<UIWidget>();
			// Matching on the widget object picks the drawn copy. First throws if that widget is
			// not on screen. The touch lands at the rectangle's centre.
			Rect r = UICamera.ListDrawn().First(d => d.widget == w).rect;
			Engine.Touch(r.x + r.width / 2, r.y + r.height / 2);
			Game.Wait(0.3f);
		}
		// The longer final wait lets the video offer or result popup appear before the caller
		// clicks on it.
		Game.Wait(1.5f);
	}

	[Fact]
	public void ShopBuysAnImageWithCoins()
	{
		Game.Start();
		Game.Press("s", 1);
		// The shop opens on the first of 8 images, and only one slide is active.
		Assert.Equal("1 / 8", Game.Label("lbl_image_ident"));
		Assert.Single(Main.shop.Find<Slideshow>("Slideshow").children, c => c.gameObject.activeSelf);
		Assert.Equal("100", Game.Label("lbl_price_left"));
		// The player starts with 10 coins (checked next), below the price of 100, so the purchase
		// is refused, an alert shows and the coins are unchanged.
		Game.Click("shop_btn_coins_off");
		Assert.Equal(TextManager.translate["not_enough_coins"], Game.Label("lbl_alert"));
		Assert.Equal(10, Pref.I.Money.Value);
		// With 350 coins, buying at 100 leaves 250, and the next price doubles to 200.
		Pref.I.Money.Value = 350;
		Game.Click("shop_btn_next_off");
		Assert.Equal("2 / 8", Game.Label("lbl_image_ident"));
		// The second slide shows level 3's image, and that is the image bought here.
		Assert.Equal("l3_background", Game.Label("Image 1"));
		Game.Click("shop_btn_coins_off", 2);
		Assert.Equal("250 coins", Game.Label("LBL Coins"));
		Assert.Equal("200", Game.Label("lbl_price_left"));
		// The bought image leaves the shop, so the count drops from 8 to 7.
		Assert.Equal("1 / 7", Game.Label("lbl_image_ident"));
		Assert.True(Loader.I.levels[3].available.Value);
		Game.Press("b");
		// After two next clicks, the private zone's Image 2 is the newly owned l3 image.
		Game.Press("z", 1);
		Game.Click("private_btn_next_off");
		Game.Click("private_btn_next_off");
		Assert.Equal("l3_background", Game.Label("Image 2"));
		Game.NoError();
	}

	[Fact]
	public void BuyWithMoneyPackAndRestore()
	{
		Game.Start();
		Game.Press("s", 1);
		string id = Loader.I.levels[2].inappID;
		// Until the store reports prices, the label shows the placeholder price.
		Assert.Equal(AndroidPlugin.Inapp.placeholderPrice, Game.Label("lbl_price_right"));
		Game.Click("shop_btn_money_off");
		// The request is logged with level 2's in-app ID and its store texts. Because the store is
		// not ready, an alert shows next.
		Assert.True(Game.Printed("PluginScript.showBuyFeature(" + id + ", New image, Unlock this image and play it., Purchase: New image)"));
		Assert.Equal(TextManager.translate["inappNotReady"], Game.Label("lbl_alert"));
		Game.Click("shop_tab_pack_off");
		Assert.Equal("8 images", Game.Label("lbl_image_ident"));
		Assert.Equal(AndroidPlugin.Inapp.placeholderPrice, Game.Label("lbl_price_pack"));
		Game.Click("shop_btn_pack_off");
		Assert.True(Game.Printed("PluginScript.showBuyFeature(" + InAppManager.pack001 + ", All the images"));
		Game.Click("shop_btn_restore_off");
		Assert.True(Game.Printed("PluginScript.restorePurchases()"));
		// Restoring only logs the plugin call; the 2 images owned from the start are still the
		// only ones available.
		Assert.Equal(2, Loader.I.levels.Count(l => l.available.Value));
		// OnInApp plays the store's success callback: the level becomes available and the in-app
		// achievement counter reaches 1.
		InAppManager.Instance.OnInApp(true, PluginProps.InAppType.InAppBuyed, id);
		Assert.True(Loader.I.levels[2].available.Value);
		Assert.Equal(1, Achievements.I.nb_inapp.Value);
		// The pack ID unlocks every level. After the wait the shop shows its coming-soon label.
		InAppManager.Instance.OnInApp(true, PluginProps.InAppType.InAppBuyed, InAppManager.pack001);
		Game.Wait(0.5f);
		Assert.All(Loader.I.levels, l => Assert.True(l.available.Value));
		Assert.Equal(TextManager.translate["comingsoon"], Game.Label("lbl_comingsoon"));
		Game.NoError();
	}

	[Fact]
	public void PrivateZonePlaysTheShownImage()
	{
		Game.Start();
		Game.Press("z", 1);
		// The play count reads 0 before any game.
		Assert.Equal("0", Game.Label("lbl_countplayed"));
		Game.Click("private_btn_next_off");
		Assert.Equal("l1_background", Game.Label("Image 1"));
		// Start plays the image on show, so the game runs on level 1.
		Game.Click("private_btn_start_off", 2);
		Assert.Equal(Main.ingame, Game.Current);
		Assert.Equal(1, InGame.I.current_level.index);
		FindAll();
		Game.Click("unityads_btn_no_off");
		Game.Click("goodjob_btn_home_off");
		Game.Press("z", 1);
		Assert.Equal("l1_background", Game.Label("Image 1"));
		Assert.Equal("1", Game.Label("lbl_countplayed"));
		// The spot count reads found / total, taken from InGame.I.nb and level 1's found_spots.
		Assert.Equal(InGame.I.nb + " / " + Loader.I.levels[1].found_spots.Length, Game.Label("lbl_countspots"));
		Game.Press("a");
		Assert.Equal(TextManager.translate["facebook_title"], Game.Label("lbl_achievement_title"));
		// a drag far up scrolls the list to its last row, and no further
		Assert.True(Program.Do("drag 500 300 9000"));
		// After the scroll, only 5 title rows are drawn, and the last of them is img10's title.
		string[] titles = UICamera.ListDrawn().Where(d => d.name == "lbl_achievement_title").Select(d => d.content).ToArray();
		Assert.Equal(5, titles.Length);
		Assert.Equal(TextManager.translate["img10_title"], titles.Last());
		Game.Press("i");
		Assert.False(Game.Shows("lbl_achievement_title"));
		Game.NoError();
	}

	[Fact]
	public void AchievementsUnlockShowAndSync()
	{
		Game.Start();
		// The click raises nb_facebook to 1, shows the unlock popup and submits Achiev1; Count
		// checks it was submitted exactly once.
		Game.Click("home_btn_facebook_off", 2);
		Assert.Equal(1, Achievements.I.nb_facebook.Value);
		Assert.Equal(TextManager.translate["has_unlock"], Game.Label("lbl_achiev_unlock"));
		Assert.Equal(TextManager.translate["facebook_title"], Game.Label("lbl_achiev_title"));
		Assert.Equal(1, Count("PluginScript.submitAchievement(com.renrivan.game.SpotTheDifferences.Achiev1)"));
		Game.Press("z");
		Game.Press("a");
		Assert.Equal("100%", Game.Label("lbl_achievement_percent"));
		// Another device, same game-service account: signing in brings the achievement back.
		string[] done = PluginScript.Instance.submittedAchievements.ToArray();
		Game.Start();
		// The submitted IDs are copied before Game.Start and put back after it, so the new run
		// starts with nb_facebook at 0 while the service set still holds the achievement.
		PluginScript.Instance.submittedAchievements.UnionWith(done);
		Game.Click("home_btn_settings_off");
		Game.Click("settings_btn_gplus_off");
		// The first login click leaves the counter at 0; after the second, the counter comes back
		// from the service set.
		Game.Click("gplus_btn_login_off");
		Assert.Equal(0, Achievements.I.nb_facebook.Value);
		Game.Click("gplus_btn_login_off");
		Assert.Equal(1, Achievements.I.nb_facebook.Value);
		Game.NoError();
	}

	[Fact]
	public void SettingsAreKeptAndMusicStops()
	{
		Game.Start();
		Game.Click("home_btn_settings_off");
		Game.Click("settings_btn_sound_off");
		Game.Click("settings_btn_music_off");
		// Turning off sound, music and the tutorial stops every music source.
		Game.Click("settings_btn_tuto_off");
		Assert.False(Pref.I.Sound.Value || Pref.I.Music.Value || Pref.I.Tuto.Value);
		Assert.DoesNotContain(Music.I.musics, m => m.isPlaying);
		// After two restarts in a row, the off settings still hold and no music starts.
		Game.Restart();
		Game.Restart();
		Assert.False(Pref.I.Sound.Value || Pref.I.Music.Value || Pref.I.Tuto.Value);
		Assert.DoesNotContain(Music.I.musics, m => m.isPlaying);
		// The muted home button turns sound and music back on together and restarts the menu
		// music; the tutorial setting is not checked.
		Game.Click("home_btn_sound_muted_off");
		Assert.True(Pref.I.Sound.Value && Pref.I.Music.Value);
		Assert.Contains(Music.I.musics, m => m.isPlaying && m.name == "music_menu");
		Game.NoError();
	}

	[Fact]
	public void AboutChangelogAndTranslatedLabels()
	{
		Game.Start();
		Game.Click("home_btn_settings_off");
		Game.Click("settings_btn_about_off");
		Assert.Contains("Spot the Differences: two copies", Game.Label("lbl_description"));
		Game.Press("b");
		Game.Click("settings_btn_changelog_off");
		Assert.StartsWith("Version 1.0.3:", Game.Label("lbl_full_changelog"));
		Game.Press("b");
		Game.Click("settings_btn_gplus_off");
		// Because the label reads Sign out, the player is already signed in at start.
		Assert.Equal("Sign out", Game.Label("lbl_g+_login"));
		Game.NoError();
	}

	[Fact]
	public void SocialButtonsReachTheirServices()
	{
		Game.Start();
		Game.Click("home_btn_facebook_off");
		Game.Click("home_btn_share_off");
		Game.Click("home_btn_moregames_off");
		Game.Click("home_btn_appofday_off");
		Game.Click("home_btn_settings_off");
		foreach (string b in new[] { "news", "othergames", "privacy", "newsletter", "gplus" })
			Game.Click("settings_btn_" + b + "_off");
		// Login is clicked twice, which toggles the sign-in state.
		foreach (string b in new[] { "achievements", "leaderboard", "login", "login" })
			Game.Click("gplus_btn_" + b + "_off");
		// Each button must have logged its plugin or URL call. Passing s as the message makes a
		// failure name the missing call.
		foreach (string s in new[] { "showFacebook(RenriVan)", "share(I am playing Spot the Differences, come and find the differences with me: "
			+ "https://play.google.com/store/apps/details?id=com.renrivan.game.SpotTheDifferences, Spot the Differences, Spot the Differences, "
			+ "https://www.renrivan.com/spotthedifferences)", "showMoreGames()", "AndroidPlugin.Adskit.showInterstitialAd(0)", "AppOfTheDayU5.Clicked()",
			"showNews()", "showOtherGames()", "OnPrivacy()", "Application.OpenURL(https://www.renrivan.com/newsletter)", "showAchievements()",
			"showLeaderboards()", "GPGSLogout()" })
			Assert.True(Game.Printed(s), s);
		// Count is used instead of Printed so the exact number of login calls is checked.
		Assert.Equal(2, Count("GPGSLogin()"));
		// Raising nb_images_3_stars to 10 is enough to request the rate prompt; at 9 nothing is
		// requested.
		Achievements.I.nb_images_3_stars.Value = 9;
		Assert.False(Game.Printed("showAsk4Rate"));
		Achievements.I.nb_images_3_stars.Value = 10;
		Assert.True(Game.Printed("PluginScript.showAsk4Rate()"));
		Game.NoError();
	}

	[Fact]
	public void AdsFollowScreensAndVideoOfferFails()
	{
		Game.Start();
		// No banner on the home screen; opening the shop shows one banner, and going back hides
		// it.
		Assert.False(Game.Printed("showPub"));
		Game.Press("s");
		Assert.Equal(1, Count("PluginScript.showPub(0, 0, 0)"));
		Game.Press("b");
		Assert.True(Game.Printed("PluginScript.hidePub(0)"));
		Game.Press("c", 2);
		FindAll();
		// The count is still 1, so no banner call happens during play.
		Assert.Equal(1, Count("PluginScript.showPub"));
		Assert.Equal("80", Game.Label("lbl_unityads_title"));
		// Yes logs VideoReward.Show(), but the coins come to 10 + 80 = 90 rather than double, as
		// the test name's failing video offer implies.
		Game.Click("unityads_btn_yes_off");
		Assert.True(Game.Printed("VideoReward.Show()"));
		Assert.Equal(Main.goodjob_classic, Game.Popup);
		Assert.Equal(90, Pref.I.Money.Value);
		// The result popup asks for the square ad, showPub(1, 0, 0).
		Assert.True(Game.Printed("PluginScript.showPub(1, 0, 0)"));
		// the square ad moves the popup aside and shrinks it (AdsAlign, PSD_ScreenSize); without ads it is at its design place
		Rect bg = Where("goodjob_bg");
		// With the ad, the popup's left edge is more than 100 px left of its design x of 233, and
		// its width is under 90% of 600.
		Assert.True(bg.x < 233 - 100 && bg.width < 600 * 0.9f, bg.ToString());
		// A completed purchase turns ads off, so after the wait the popup is back at its design
		// rectangle.
		InAppManager.Instance.OnInApp(true, PluginProps.InAppType.InAppBuyed, Loader.I.levels[2].inappID);
		Game.Wait(0.2f);
		Assert.Equal(new Rect(233, 60, 600, 520), Where("goodjob_bg"));
		Game.Click("goodjob_btn_shop_off");
		Assert.Equal(Main.shop, Game.Current);
		// Leaving for the shop hides the square ad and logs a second showPub in all.
		Assert.Equal(2, Count("PluginScript.showPub"));
		Assert.True(Game.Printed("PluginScript.hidePub(1)"));
		Game.NoError();
	}

	[Fact]
	public void PromoShowsOnHomeAndOpensTheStoreOnce()
	{
		Game.Start(promo: true);
		// Starting with promo on shows the popup at x 797. After 10 seconds it has closed by
		// itself and is no longer drawn.
		Assert.True(Automata.I.popupPromo.isShow);
		Assert.Equal(797, Where("promo_bg").x);
		Game.Wait(10);
		Assert.False(Automata.I.popupPromo.isShow);
		Assert.False(Game.Shows("Promo Popup"));
		Game.Start(promo: true);
		// Clicking the promo closes it and saves clickPromo2. It stays hidden after a trip to the
		// shop, and the store link is opened exactly once.
		Game.Click("Promo Popup");
		Assert.False(Automata.I.popupPromo.isShow);
		Assert.True(Pref.I.clickPromo2.Value);
		Game.Press("s");
		Game.Press("b", 2);
		Assert.False(Game.Shows("Promo Popup"));
		Assert.Equal(1, Count("Application.OpenURL(market://details?id=com.example.game.SpotTheDifferences2&referrer=utm_source%3DSpot1Home"));
		Game.NoError();
	}

	[Fact]
	public void QuitEndsTheProgram()
	{
		Game.Start();
		Game.Press("escape");
		// Escape on home opens the quit screen, and yes sets Engine.Quit.
		Assert.Equal(Main.quit, Game.Current);
		Game.Click("quit_btn_yes_off");
		Assert.True(Engine.Quit);
		Game.NoError();
	}

	[Fact]
	public void ProgressSurvivesARestart()
	{
		Game.Start();
		// 250 coins less the first price of 100 should read 150 after the restart, with level 2
		// owned.
		Pref.I.Money.Value = 250;
		Game.Press("s");
		Game.Click("shop_btn_coins_off");
		Game.Press("b");
		// The home sound button turns off both sound and music.
		Game.Click("home_btn_sound_off");
		Game.Click("home_btn_facebook_off");
		// One Classic game at Easy is recorded, which the restart should turn into Fast unlocked
		// at Easy (unlocked[0][1]).
		Achievements.I.nb_modes_diff[0][0].Value++;
		Game.Restart();
		Assert.Equal(150, Pref.I.Money.Value);
		Assert.True(Loader.I.levels[2].available.Value);
		Assert.False(Pref.I.Sound.Value || Pref.I.Music.Value);
		Assert.Equal(1, Achievements.I.nb_facebook.Value);
		Assert.True(Main.mode.GetComponent<ModeScreen>().unlocked[0][1].Value);
		Game.Press("z");
		Game.Press("a");
		Assert.Equal("100%", Game.Label("lbl_achievement_percent"));
		Game.NoError();
	}

	[Fact]
	public void ScreenshotsOfEachResolutionAndLevel()
	{
		// The screenshot option runs the capture sequence on its own while frames are stepped.
		Game.Start(screenshot: true);
		// the 4:3 capture (800 x 600) shows the images as they are drawn the frame before: the left from 0, the right to the edge
		Rect[] ipad = null, shown = null;
		// Over 85 simulated seconds, shown is refreshed before each frame while the screen is 600
		// tall. ipad keeps the value taken just before the frame that first logged the ipad_0
		// capture.
		for (float t = 0; t < 85; t += Engine.Step)
		{
			if (Screen.height == 600)
				shown = UICamera.ListDrawn().Where(d => d.name == "l0_background").Select(d => d.rect).ToArray();
			Engine.Frame();
			if (ipad == null && Game.Printed("2048x1536.ipad_0.png"))
				ipad = shown;
		}
		// The left image's left edge rounds to 0 and the right image's right edge rounds to 800.
		Assert.Equal(new[] { 0.0, 800.0 }, new[] { Math.Round(ipad[0].xMin), Math.Round(ipad[1].xMax) });
		string[] shots = { "800x480.android", "1280x800.android", "2560x1600.android", "960x640.iphone4", "1136x640.iphone5", "2048x1536.ipad" };
		int[] size = { 1, 2, 4, 2, 2, 3 };
		// Six resolutions times five levels gives 30 captures. Each name must be logged exactly
		// once with its resolution's last argument, for example 4 for 2560x1600.
		for (int i = 0; i < shots.Length; i++)
			for (int l = 0; l < 5; l++)
				Assert.Equal(1, Count(shots[i] + "_" + l + ".png, " + size[i] + ")"));
		Assert.Equal(30, Count("Application.CaptureScreenshot("));
		// Each of the first five levels was played once per resolution, 6 times in all, and the
		// screen ends back at 600 high.
		Assert.All(Loader.I.levels.Take(5), l => Assert.Equal(6, l.nb_played.Value));
		Assert.Equal(600, Screen.height);
		Game.NoError();
	}

	[Fact]
	public void LayoutFollowsPsdData()
	{
		Game.Start(brazil: true, promo: true);
		// mid gives the centre of a widget's drawn rectangle, so two widgets can be compared by
		// centre.
		Func<string, Vector2> mid = s => { Rect q = Where(s); return new Vector2(q.x + q.width / 2, q.y + q.height / 2); };
		// ColliderSize: the promo's click area is its sprite, a tap near its corner opens the store
		Assert.Equal(new Vector3(260, 110, 100), Automata.I.popupPromo.GetComponent<BoxCollider>().size);
		Rect p = Where("promo_bg");
		// A touch 3 px inside the sprite's corner still hits the collider and closes the promo.
		Engine.Touch(p.x + 3, p.y + 3);
		Assert.False(Automata.I.popupPromo.isShow);
		Rect r = Where("home_btn_play_off");
		// The y is SpotScene.H less the top offset 284 and the height 175, which maps the PSD's
		// top-down position to a bottom-up rectangle at x 450, 175 square.
		Assert.Equal(new[] { 450, SpotScene.H - 284 - 175, 175, 175 }, new[] { r.x, r.y, r.width, r.height }.Select(v => (int)Math.Round(v)));
		BoxCollider box = GameObject.Find("BTN Play").GetComponent<BoxCollider>();
		// The collider matches the sprite's 175 x 175 size, with depth 100.
		Assert.Equal(new Vector3(175, 175, 100), box.size);
		Game.Press("z");
		Game.Press("a");
		float[] ys = UICamera.ListDrawn().Where(d => d.name == "lbl_achievement_title").Select(d => d.rect.y).ToArray();
		Assert.True(ys.Length > 3);
		// Consecutive achievement rows are exactly 90 px apart, each lower than the one before.
		for (int i = 1; i < ys.Length; i++)
			Assert.Equal(90, ys[i - 1] - ys[i]);
		// AlignWith: the sign-in label on its button; AlignOver: the help count on the help button's corner
		Game.Press("b");
		Game.Click("home_btn_settings_off");
		Game.Click("settings_btn_gplus_off");
		Assert.Equal(mid("gplus_btn_login_off"), mid("lbl_g+_login"));
		Game.Press("b");
		Game.Press("b");
		Game.Press("c", 2);
		// The help count's centre sits at x 1042 and 107.5 below the top.
		Assert.Equal(new Vector2(1042, SpotScene.H - 107.5f), mid("LBL Help Quantity"));
		// ColliderSizeChildren: the video offer's area spans its children; AlignCenter: the coins column centred
		FindAll();
		// The offer's collider spans its children at 500 x 340, depth 1.
		Assert.Equal(new Vector3(500, 340, 1), GameObject.Find("Popup UnityAds").GetComponent<BoxCollider>().size);
		Game.Click("unityads_btn_no_off");
		// (moved 120 left with the popup by the square ad)
		Assert.Equal(new[] { 313.5, 313.5 }, new[] { Where("lbl_increment_credit").x, Where("lbl_credit").x }.Select(v => Math.Round(v, 2)));
		// a scaled group without a widget spans its widgets, each in the group's scale
		GameObject g = new GameObject("group");
		foreach (float at in new[] { 10f, 30f })
		{
			UISprite w = new GameObject("w").AddComponent<UISprite>();
			w.pivot = UIWidget.Pivot.TopLeft;
			w.width = w.height = 10;
			w.transform.parent = g.transform;
			w.transform.localPosition = new Vector3(at, -at, 0);
		}
		g.transform.localScale = new Vector3(2, 2, 1);
		// The widgets span local (10,-10) to (40,-40), which is 30 x 30. At scale 2 the top-left
		// is (20,-20) and the size is 60 x 60.
		Assert.Equal(new Vector2(20, -20), g.TopLeft().Value);
		Assert.Equal(new Vector2(60, 60), g.UISize().Value);
		Game.NoError();
	}

	// === Rules ===

	[Fact]
	public void ShopCostDoublesAndNeedsEnoughCoins()
	{
		Game.Start();
		// The shop indicator shows only when the coins reach the current price: not at 99, yes at
		// 100. The short waits let it refresh.
		Pref.I.Money.Value = 99;
		Game.Wait(0.2f);
		Assert.False(Game.Shows("private_btn_shop_indice"));
		Pref.I.Money.Value = 100;
		Game.Wait(0.2f);
		Assert.True(Game.Shows("private_btn_shop_indice"));
		Game.Press("s");
		// Buying at 100 leaves 0, and the next price is 200.
		Game.Click("shop_btn_coins_off");
		Assert.Equal(0, Pref.I.Money.Value);
		Assert.Equal("200", Game.Label("lbl_price_left"));
		Pref.I.Money.Value = 199;
		// 199 coins is one short, so the purchase is refused, nothing is taken and still 3 images
		// are owned.
		Game.Click("shop_btn_coins_off");
		Assert.Equal(199, Pref.I.Money.Value);
		Assert.Equal(3, Loader.I.levels.Count(l => l.available.Value));
		Assert.Equal(TextManager.translate["not_enough_coins"], Game.Label("lbl_alert"));
		Pref.I.Money.Value = 200;
		// 200 coins buys the next one, which leaves 0 and doubles the price to 400.
		Game.Click("shop_btn_coins_off");
		Assert.Equal(0, Pref.I.Money.Value);
		Assert.Equal("400", Game.Label("lbl_price_left"));
		// A store purchase also doubles the coin price, to 800, and nb_images_bought counts all
		// three purchases.
		InAppManager.Instance.OnInApp(true, PluginProps.InAppType.InAppBuyed, Loader.I.levels[9].inappID);
		Game.Wait(0.2f);
		Assert.Equal("800", Game.Label("lbl_price_left"));
		Assert.Equal(3, Achievements.I.nb_images_bought.Value);
		Game.NoError();
	}

	[Fact]
	public void RandomLevelForcedOnceOtherThanPreviousReplayNotCounted()
	{
		Game.Start();
		Loader loader = Loader.I;
		// The forced level is used once and counted: level 5's nb_played and nb_images_played both
		// reach 1.
		loader.hack_force_level = 5;
		Assert.Equal(5, loader.RandomLevel().index);
		Assert.Equal(1, loader.levels[5].nb_played.Value);
		Assert.Equal(1, Achievements.I.nb_images_played.Value);
		int prev = 5;
		// Six random draws each give an available level different from the one before.
		for (int i = 0; i < 6; i++)
		{
			Loader.Level l = loader.RandomLevel();
			Assert.True(l.available.Value && l.index != prev);
			prev = l.index;
		}
		// Forced again as a replay, prev is returned but not counted, so nb_images_played is 1 + 6
		// = 7. The 6 draws all landed on levels 0 and 1.
		loader.is_replay = true;
		loader.hack_force_level = prev;
		Assert.Equal(prev, loader.RandomLevel().index);
		Assert.Equal(7, Achievements.I.nb_images_played.Value);
		Assert.Equal(6, loader.levels[0].nb_played.Value + loader.levels[1].nb_played.Value);
		// With only level 0 left available, it is returned twice in a row despite the
		// different-from-previous rule.
		loader.levels[1].available.Value = false;
		Assert.Equal(0, loader.RandomLevel().index);
		Assert.Equal(0, loader.RandomLevel().index);
		Game.NoError();
	}

	[Fact]
	public void PsdImportParsesLayers()
	{
		Game.Start();
		PSD_Import imp = new GameObject("psd").AddComponent<PSD_Import>();
		imp.atlas = new GameObject("atlas").AddComponent<UIAtlas>();
		imp.atlas.AddSprite("a_img");
		imp.textures = new Texture[] { SpotScene.Tex("bg") };
		imp.screen = new Vector2(400, 200);
		// The data gives a size of 200,100 and a count of 2; lines starting with # are skipped,
		// and spaces around numbers are tolerated.
		imp.data = new TextAsset("200,100\r\n 2\r\n# name,depth,x,y,w,h,image\r\n#\r\nbg,0,0,0,200,100,bg\r\nspot\t, 2,20, 10,30,40,x,a_img \r\n");
		imp.Load();
		Assert.Equal(new Vector2(200, 100), imp.size);
		Assert.Equal(2, imp.layers.Length);
		PSD_Layer s = imp.layers[1];
		Assert.Equal("spot", s.gameObject.name.Trim());
		Assert.Equal(new[] { 2f, 20, 10, 30, 40 }, new[] { s.depth, s.x, s.y, s.w, s.h });
		Assert.Equal("a_img", s.GetComponent<UISprite>().spriteName);
		// The screen is 400 x 200 against a PSD of 200 x 100, a factor of 2: x 20 becomes 40, y 10
		// becomes -20, and z is -depth. Width 30 becomes 60 and height 40 becomes 80.
		Assert.Equal(new Vector3(40, -20, -2), s.transform.localPosition);
		Assert.Equal(new[] { 60, 80 }, new[] { s.ui_width, s.ui_height });
		// The bg layer takes the texture whose name matches its image field, and Parse gives 0 for
		// text that is not a number.
		Assert.Equal("bg", imp.layers[0].GetComponent<UITexture>().mainTexture.name);
		Assert.Equal(0, PSD_Import.Parse("x"));
		Game.NoError();
	}

	[Fact]
	public void PoFileParsing()
	{
		Game.Start();
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", "zz.txt");
		// The entries cover a single-line string, a string broken over lines, escaped quotes and
		// an escaped newline.
		File.WriteAllText(file, "# test\nmsgid \"one\"\nmsgstr \"One line\"\n\nmsgid \"two\"\nmsgstr \"First\n  and second\"\n\n"
			+ "msgid \"quote\"\n  msgstr \"Say \\\"hi\\\"\n!\"\n\nmsgid \"nl\"\nmsgstr \"a\\nb\"");
		// Resources lists its folder once: forget that list so it sees the new file, and again once it is gone.
		FieldInfo index = typeof(Resources).GetField("index", BindingFlags.NonPublic | BindingFlags.Static);
		index.SetValue(null, null);
		try
		{
			// Lines of a multi-line msgstr are joined with the break dropped and leading spaces
			// kept, so "First\n  and second" reads "First  and second".
			Assert.True(TextManagerOld.LoadLanguage("zz"));
			Assert.Equal("One line", TextManager.translate["one"]);
			Assert.Equal("First  and second", TextManager.translate["two"]);
			// The quote case accepts the quotes with or without a kept backslash; the line break
			// before ! is dropped.
			Assert.Matches("^Say \\\\?\"hi\\\\?\"!$", TextManager.translate["quote"]);
			Assert.Equal("a\nb", TextManager.translate["nl"]);
			// An unknown key returns the key itself, and FindId looks a text up back to its id.
			Assert.Equal("missing", TextManager.translate["missing"]);
			Assert.Equal("two", TextManagerOld.FindId("First  and second"));
			// An unknown language still returns true, and English texts such as appname are in
			// place.
			Assert.True(TextManagerOld.LoadLanguage("nowhere"));
			Assert.Equal("Spot the Differences", TextManager.translate["appname"]);
		}
		finally
		{
			// The cleanup removes the file, clears the folder list again and reloads English, so
			// later tests see the usual texts.
			File.Delete(file);
			index.SetValue(null, null);
			TextManagerOld.LoadLanguage("en");
		}
		Game.NoError();
	}

	[Fact]
	public void PersistantSavesAndTellsChanges()
	{
		Game.Start();
		// Get creates the value with default 5.
		Persistant_int p = Persistant_int.Get("test_int", 5);
		int calls = 0, seen = 0;
		p.OnChange += x => { calls++; seen = x; };
		// Setting the same value raises no change; a new value raises OnChange once with it and
		// writes it to PlayerPrefs at once.
		p.Value = 5;
		Assert.Equal(0, calls);
		p.Value = 7;
		Assert.Equal(1, calls);
		Assert.Equal(7, seen);
		Assert.Equal(7, PlayerPrefs.GetInt("test_int"));
		// A second Get on the same key returns the same object, whatever default is passed.
		Assert.Same(p, Memory.Get("test_int", 0));
		Persistant_bool b = Memory.Get("test_bool", true);
		b.Value = false;
		Persistant_string t = Memory.Get("test_string", "a");
		t.Value = "b";
		Game.Restart();
		// After the restart the saved values come back, and the defaults passed to Get are
		// ignored.
		Assert.Equal(7, Memory.Get("test_int", 5).Value);
		Assert.False(Memory.Get("test_bool", true).Value);
		Assert.Equal("b", Memory.Get("test_string", "a").Value);
		Game.NoError();
	}
}
