/*
 * Runs the shop screen, which has two tabs: tab 0 sells single images from one slideshow, and tab
 * 1 shows a pack slideshow whose first slide buys a pack and whose later slides open promotions.
 * The button handlers wired in Start navigate the active tab's slideshow and start purchases.
 * Update rebuilds every frame which buttons, prices and labels are visible, based on the tab and
 * the slide count. The coin price doubles with each image bought. The static unlock and lock
 * methods change a level's availability, flag the private zone and shop lists for rebuilding,
 * adjust the bought counter and call Loader.DoCloud.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Shop : MonoBehaviour {

	Slideshow slideshow;
	Slideshow shop_list;
	ShopList vip_list;
	ButtonSprite shop_next;
	ButtonSprite shop_prev;
	ButtonSprite vip_next;
	ButtonSprite vip_prev;
	UILabel lbl_image_ident;

	/// <summary>
	/// Returns true when every level is available, including when there are no levels.
	/// </summary>
	public bool OwnAllImages() {
		foreach(var level in Loader.I.levels) {
			if(!level.available.Value) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Joins the atlas names of the locked levels, each preceded by two spaces.
	/// </summary>
	public string ImagesNotOwned() {
		string result = string.Empty;
		foreach(var level in Loader.I.levels) {
			if(!level.available.Value) {
				result += "  "+level.atlas;
			}
		}
		return result;
	}

	Slideshow slideshowPack;

	/// <summary>
	/// Loops forever, showing both alert indicators every 0.1 s while the player's money covers the
	/// current coin cost.
	/// </summary>
	IEnumerator ShowIndices() {
		PSD_Layer _indice = GameObject.Find("private_btn_shop_indice").Get<PSD_Layer>();
		PSD_Layer _icn = GameObject.Find("goodjob_icn_alert").Get<PSD_Layer>();
		while(true) {
			int money = Pref.I.Money.Value;
			bool ok = money>=NowCost();

			_indice.is_visible = ok;
			_icn.is_visible = ok;

			yield return new WaitForSeconds(0.1f);
		}
	}

	void Start() {
		lbl_image_ident = this.gameObject.Find<UILabel>("lbl_image_ident");

		// Hosted on the CoroutineManager object, so the loop's lifetime follows that object rather
		// than this one.
		GameObject.Find("/CoroutineManager").Get<EmptyBehaviour>().StartCoroutine(ShowIndices());

		slideshow = this.gameObject.Find<Slideshow>("Slideshow");
		slideshowPack = this.gameObject.Find<Slideshow>("Slideshow Pack");

		this.Find("BTN Shop Next")
			.OnClick()
			.NoSound()
			.Run += delegate() {
				if(tab==0) {
					slideshow.Next();
				} else if(tab==1) {
					slideshowPack.Next();
				}
		};
		this.Find("BTN Shop Prev")
			.OnClick()
			.NoSound()
			.Run += delegate() {
				if(tab==0) {
					slideshow.Prev();
				}
				else if(tab==1) {
					slideshowPack.Prev();
				}
		};
		this.Find("BTN Buy With Coins")
			.OnClick()
			.NoSound()
			.Run += delegate() {
				Debug.Log("buy with coins...");
				// The HasIndex on the current slide gives the level's index in Loader.I.levels.
				int index = slideshow.children[slideshow.current].gameObject.Get<HasIndex>().index;
				Loader.Level lvl = Loader.I.levels[index];
				int money = Pref.I.Money.Value;
				// The stored cost is replaced by the live doubling price before the money check.
				lvl.cost = NowCost();

				// With too little money, only a sound and an alert happen, and no state changes.
				if(money<lvl.cost) {
					MakeSound.I.sfx_menu_popup.P();
					Debug.LogError("NOT ENOUGH MONEY");
					Automata.I.Alert (TextManager.translate ["not_enough_coins"]);
					return;
				}
				Pref.I.Money.Value-=lvl.cost;
				MakeSound.I.sfx_menu_buy.P();
				GameObject.Find("/CoroutineManager").Get<EmptyBehaviour>().StartCoroutine(CoinLoop());
				Debug.Log("Pref.I.Money.Value: "+Pref.I.Money.Value);
				// unlock raises nb_images_bought, so the next price doubles: after 2 purchases the
				// cost is 400, and after this one it is 800.
				unlock(lvl.inappID);
				return;
		};
		this.Find("BTN Buy With Money")
			.OnClick()
			.NoSound()
			.Run += delegate() {
				int index = slideshow.children[slideshow.current].gameObject.Get<HasIndex>().index;
				Loader.Level lvl = Loader.I.levels[index];
				string inappID = lvl.inappID;
				// Only hands the level's in-app ID to InAppManager; nothing in this handler
				// changes availability.
				InAppManager.Instance.BuyInApp (inappID);
		};
		this.Find("BTN Buy Pack With Money")
			.OnClick()
			.NoSound()
			.Run += delegate() {
			if(slideshowPack.current == 0) {
				InAppManager.Instance.BuyInApp(InAppManager.pack001);
			}
			else if(slideshowPack.current >= 1) {
				// Promo slides map to promo indices, skipping the game named by currentGame: if
				// that value is 2, slide 1 gives 1 and slide 2 gives 3.
				int index = (slideshowPack.current < (int)Automata.I.popupPromo.currentGame) ? slideshowPack.current : slideshowPack.current+1;
				Automata.I.popupPromo.switchPromo(index);
				// Sets and saves the click flag for the chosen promo, and any unlisted index falls
				// back to the first flag.
				switch(index){
				case 1:
					Pref.I.clickPromo.Value=true;
					Pref.I.clickPromo.Refresh();
					break;
				case 2:
					Pref.I.clickPromo2.Value=true;
					Pref.I.clickPromo2.Refresh();
					break;
				case 3:
					Pref.I.clickPromo3.Value=true;
					Pref.I.clickPromo3.Refresh();
					break;
				default:
					Pref.I.clickPromo.Value=true;
					Pref.I.clickPromo.Refresh();
					break;
				}
				
				// The referrer value is percent-encoded so that its inner = and & stay part of a
				// single query parameter.
				string url = "market://" +Automata.I.popupPromo.promoAndroidURL+"&referrer=utm_source%3D"+Automata.I.popupPromo.currentGame+"Shop%26utm_medium%3D"+Automata.I.popupPromo.currentGame+"Shop%26utm_campaign%3D"+Automata.I.popupPromo.currentGame+"Shop";
				
				Debug.Log(url);
				Application.OpenURL(url);
				PluginScript.Instance.track("ClickPromo/"+Automata.I.popupPromo.track+"/Shop");
			}
		};
		this.Find("BTN Shop Images").OnClick().Run+=delegate() {
			// Render highlights the newly chosen tab button, and UnRender clears the other one.
			tab=0;
			VisualTabRender();
			VisualTabUnRender();
		};
		this.Find("BTN Shop Pack").OnClick().Run+=delegate() {
			tab=1;
			VisualTabRender();
			VisualTabUnRender();
		};
	}
	
	/// <summary>
	/// Makes an unparented copy of the current slide's texture with the same world position and
	/// scale.
	/// </summary>
	public void MoveImageToPrivateZone() {
		UITexture t = slideshow.children[slideshow.current].gameObject.Get<UITexture>();

		UITexture x = new GameObject("copy of "+t.name).Add<UITexture>();
		x.mainTexture=t.mainTexture;
		x.transform.position = t.transform.position;
		x.transform.localScale = t.transform.localScale;
	}





	/// <summary>
	/// Matches the first level with this in-app ID and returns false if none matches. It returns
	/// true without touching counters when the level is already unlocked.
	/// </summary>
	public static bool unlock(string inappID) {
		Loader.Level lvl=null;
		foreach(var level in Loader.I.levels) {
			if(level.inappID==inappID) {
				lvl=level;
				break;
			}
		}
		if(lvl==null) {
			Debug.Log("could not find "+inappID);
			return false;
		}
		if(lvl.available.Value) {
			Debug.Log("Already unlocked "+inappID);
			return true;
		}
		lvl.available.Value=true;
		// Refresh only raises a flag; each ShopList rebuilds itself in its next Update.
		Main.private_zone.Find<ShopList>("Panel My Images").Refresh();
		Main.shop.Find<ShopList>("Slideshow").Refresh();

		Achievements.I.nb_images_bought.Value++;
		Debug.Log("images_bought: "+Achievements.I.nb_images_bought.Value);

		Loader.DoCloud();
		return true;
	}


	/// <summary>
	/// Mirrors unlock, but decrements the bought counter on every call that finds the level.
	/// </summary>
	public static void doLock(string inappID) {
		Loader.Level lvl=null;
		foreach(var level in Loader.I.levels) {
			if(level.inappID==inappID) {
				lvl=level;
				break;
			}
		}
		if(lvl==null) {
			Debug.Log("could not find "+inappID);
			return;
		}
		
		lvl.available.Value=false;
		Main.private_zone.Find<ShopList>("Panel My Images").Refresh();
		Main.shop.Find<ShopList>("Slideshow").Refresh();
		Achievements.I.nb_images_bought.Value--;
		Debug.Log("images_bought: "+Achievements.I.nb_images_bought.Value);
		Loader.DoCloud();
	}





	
	public static void unlockAll() {
		for(int i=0;i<Loader.I.levels.Length;i++) {
			Loader.Level lvl=Loader.I.levels[i];
			// Only levels that were locked add to the bought counter, so repeating the call
			// doesn't inflate it.
			if(!lvl.available.Value) {
				Achievements.I.nb_images_bought.Value++;
			}
			lvl.available.Value=true;
		}
		Main.private_zone.Find<ShopList>("Panel My Images").Refresh();
		Main.shop.Find<ShopList>("Slideshow").Refresh();
		Loader.DoCloud();
	}
	
	
	public static void doLockAll() {
		// Starts at index 2, so the first two levels keep their availability.
		for(int i=2;i<Loader.I.levels.Length;i++) {
			Loader.Level lvl=Loader.I.levels[i];
			if(!lvl.available.Value) {
				Achievements.I.nb_images_bought.Value--;
			}
			lvl.available.Value=false;
		}
		Main.private_zone.Find<ShopList>("Panel My Images").Refresh();
		Main.shop.Find<ShopList>("Slideshow").Refresh();
		Loader.DoCloud();
	}

	/// <summary>
	/// Sets the active tab's button sprite to state 1, and VisualTabUnRender sets the other one to
	/// 0.
	/// </summary>
	void VisualTabRender() {
		ButtonSprite body =
			tab==0 ? this.Find<ButtonSprite>("BTN Shop Images") : this.Find<ButtonSprite>("BTN Shop Pack");
		if(body) {
			body.state=1;
		}
	}

	void VisualTabUnRender() {
		ButtonSprite body =
			tab!=0 ? this.Find<ButtonSprite>("BTN Shop Images") : this.Find<ButtonSprite>("BTN Shop Pack");
		if(body) {
			body.state=0;
		}
	}

	/// <summary>
	/// 0 means the images tab and 1 the pack tab; it starts at 0.
	/// </summary>
	int tab;

	void Update() {
		VisualTabRender();
		if(tab==0) {
			shop_list = slideshow;
		} else if(tab==1) {
			shop_list = slideshowPack;
		}
		
		if(!shop_list) {
			return;
		}
		int count = shop_list.children.Count;
		
		// On the pack tab, once every image is owned, count is forced to 0. Both slideshows are
		// hidden and incount turns false, which shows the "coming soon" label and hides the buy
		// controls.
		if(tab==1 && OwnAllImages()) {
			count=0;
			slideshowPack.Visible(false);
			slideshow.Visible(false);
		}
		else if(tab==0) {
			slideshowPack.Visible(false);
			slideshow.Visible(true);
		}
		else if(tab==1) {
			slideshow.Visible(false);
			slideshowPack.Visible(true);
		}
		shop_next = this.Find<ButtonSprite>("BTN Shop Next");
		shop_prev = this.Find<ButtonSprite>("BTN Shop Prev");
		// The arrows only appear when there is more than one slide to move between.
		bool visible = count>1;
		shop_next.SetVisible(visible);
		shop_prev.SetVisible(visible);
		
		ButtonSprite bs_coins = this.Find<ButtonSprite>("BTN Buy With Coins");
		ButtonSprite bs_money = this.Find<ButtonSprite>("BTN Buy With Money");
		ButtonSprite bs_pack = this.Find<ButtonSprite>("BTN Buy Pack With Money");
		bool incount = count>0;
		
		// The left price label always shows the coin cost, whichever tab is active.
		this.Find<UILabel>("lbl_price_left").text = ""+NowCost();

		bs_coins.SetVisible(tab==0 && incount);
		if(bs_money) {
			bs_money.SetVisible(tab==0 && incount);
		}
		if(bs_pack) {
			bs_pack.SetVisible(tab==1 && incount);
		}

		PSD_Layer ps_pricel = this.Find<PSD_Layer>("lbl_price_left");
		PSD_Layer ps_pricer = this.Find<PSD_Layer>("lbl_price_right");
		PSD_Layer ps_pricep = this.Find<PSD_Layer>("lbl_price_pack");
		ps_pricel.is_visible=tab==0 && incount;
		if(ps_pricer) {
			ps_pricer.is_visible=tab==0 && incount;
		}
		if(ps_pricep) {
			ps_pricep.is_visible=tab==1 && incount;
		}
		string price = string.Empty;

		if(tab==0) {
			int indice = slideshow.current;
			// current is -1 until the slideshow has refreshed, so the index is range-checked
			// first.
			if(indice >=0 && indice < slideshow.children.Count) {
				Transform child = slideshow.children[slideshow.current];
				if(child==null) {
					return;
				}
				int fileIndex = child.gameObject.Get<HasIndex>().index;
				Loader.Level lvl=Loader.I.levels[fileIndex];
				price = lvl.price;

				if(ps_pricer) {
					ps_pricer.gameObject.Get<UILabel>().text=price;
				}
			}
		}
		else {
			price = InAppManager.Instance.pack001_price;
			if(slideshowPack.current==0 && ps_pricep) {
				ps_pricep.gameObject.Get<UILabel>().text=price;
			}
		}


		
		
		PSD_Layer ps_icon = this.Find<PSD_Layer>("shop_icn_coin");
		ps_icon.is_visible = (tab ==0 && incount);
		
		PSD_Layer ps_comingsoon = this.Find<PSD_Layer>("lbl_comingsoon");
		ps_comingsoon.is_visible=!incount;
		
		lbl_image_ident.gameObject.Get<PSD_Layer>().is_visible = incount;

		if(tab==0) {
			// Shows a 1-based position, for example current 0 out of 5 slides gives "1 / 5".
			lbl_image_ident.text = ""+(slideshow.current+1)+" / "+count;
		} else if(slideshowPack.current==0) {
			// The pack slide counts the images still in the shop slideshow and picks the singular
			// or plural word.
			int nbimages = slideshow.children.Count;
			string imgword = nbimages==1? TextManager.translate["image"] : TextManager.translate["images"];
			lbl_image_ident.text = nbimages+" "+imgword;
			ps_pricep.GetComponent<Translate>().id=price;
		} else if(slideshowPack.current==1 || slideshowPack.current==2) {
			lbl_image_ident.text = string.Empty;
			ps_pricep.GetComponent<Translate>().id="download";
		}		
	}

	/// <summary>
	/// Computes 100 × 2^n for n images bought: 0 gives 100 and 3 gives 800.
	/// </summary>
	int NowCost() {
		int nb = Achievements.I.nb_images_bought.Value;
		int coef=1;
		for(int i=0;i<nb;i++) {
			coef*=2;
		}
		return coef*100;
	}

	/// <summary>
	/// Plays the coin loop from 0.5 s to 2 s after a coin purchase.
	/// </summary>
	IEnumerator CoinLoop() {
		yield return new WaitForSeconds(0.5f);
		MakeSound.I.sfx_ingame_coins_loop.P();
		yield return new WaitForSeconds(1.5f);
		MakeSound.I.sfx_ingame_coins_loop.Stop();
	}
	
	/// <summary>
	/// Opens the pack tab on the first promo slide by setting current directly, so no slide sound
	/// plays. Slideshow.Update's per-frame alignment positions the slide.
	/// </summary>
	public void goPromo(){
		tab=1;
		slideshowPack.current=1;
		slideshowPack.children[0].gameObject.SetActive(false);
		slideshowPack.children[1].gameObject.SetActive(true);
		this.Find<ButtonSprite>("BTN Shop Images").state=0;
	}
}
