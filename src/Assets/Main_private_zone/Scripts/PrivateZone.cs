using UnityEngine;
using System.Collections;

public class PrivateZone : Stage {
	public static PrivateZone I;

	GameObject btn_achievement;
	GameObject btn_myImages;
	UILabel title;
	
	GameObject[] images;
	GameObject[] achiev;

	ButtonSprite btnspr_myImages;
	ButtonSprite btnspr_achievs;
	Slideshow panelMyImages;
	UILabel lbl_played;
	UILabel lbl_spots;




	public PrivateZone() {
		I = this;
	}

	void Start() {
		title = this.Find<UILabel>("lbl_titre");
		
		// Both tag lookups run once here, and ShowTab later toggles exactly these arrays.
		images = GameObject.FindGameObjectsWithTag("Images");
		achiev = GameObject.FindGameObjectsWithTag("Achievements");
		
		btn_achievement = this.gameObject.RecChild("BTN Achievements");
		btn_myImages = this.gameObject.RecChild("BTN My Images");
		
		btn_achievement.OnClick("a").Run+=delegate(){
			ShowTab(false);
		};
		btn_myImages.OnClick("i").Run+=delegate(){
			ShowTab(true);
		};
		
		// The first ShowTab is deferred through a coroutine so it runs a frame after Start.
		StartCoroutine(DoShowFirstTab());
		
		Slideshow panel = this.gameObject.Find<Slideshow>("Panel My Images");
		this.Find("BTN Images Next")
			.OnClick()
			.NoSound()
			.Run += delegate() {
				panel.Next();
		};
		this.Find("BTN Images Prev")
			.OnClick()
			.NoSound()
			.Run += delegate() {
				panel.Prev();
		};
	}

	IEnumerator DoShowFirstTab() {
		// Yielding 0 only waits one frame before the call below.
		yield return 0;
		ShowTab(true);
	}
	
	public void RefreshAchievements() {
		StackChildren lst = gameObject.Find<StackChildren>("Contents");
		lst.Refresh();
	}
	
	public bool visibleImages = true;
	
	
	/// <summary>
	/// Passing true shows the images set and hides the achievements set, and false does the
	/// reverse.
	/// </summary>
	public void ShowTab(bool b) {
		visibleImages = b;
		foreach(GameObject img in images) {
			img.SetActive(b);
		}
		foreach(GameObject achievement in achiev) {
			achievement.SetActive(!b);
		}
		ButtonSprite bsMyImages = this.gameObject.RecChild("BTN My Images").Get<ButtonSprite>();
		ButtonSprite bsAchiev = this.gameObject.RecChild("BTN Achievements").Get<ButtonSprite>();
		if(visibleImages) {
			title.gameObject.Get<PSD_Layer>().text="my images";
			bsMyImages.state=1;
			bsAchiev.state=0;
		} else {
			title.gameObject.Get<PSD_Layer>().text="Achievements";
			bsAchiev.state=1;
			bsMyImages.state=0;
			// The achievements list is re-stacked each time its tab is opened.
			RefreshAchievements();
		}
	}

	void Update() {

		if(btnspr_myImages==null) {
			btnspr_myImages=this.gameObject.RecChild("BTN My Images").Get<ButtonSprite>();
		}
		
		if(btnspr_achievs==null) {
			btnspr_achievs=this.gameObject.RecChild("BTN Achievements").Get<ButtonSprite>();
		}

		if(visibleImages) {
			btnspr_myImages.state=1;
		} else {
			btnspr_achievs.state=1;
		}

		if(panelMyImages==null) {
			panelMyImages = this.gameObject.Find<Slideshow>("Panel My Images");
		}
		if(!panelMyImages.children.Contains(panelMyImages.current)) {
			return;
		}
		Transform ct = panelMyImages.children[panelMyImages.current];
		// Stops here if the slide's Transform has been destroyed.
		if(!ct) {
			return;
		}
		// HasIndex on the slide maps it back into Loader.I.levels.
		int idLevel = ct.gameObject.Get<HasIndex>().index;
		Loader.Level level = Loader.I.levels[idLevel];
		int found=0;
		// The spots are counted by their true flags, so a level with 3 of 5 flags set shows "3 /
		// 5".
		foreach(Persistant_bool pb in level.found_spots) {
			if(pb.Value) {
				found++;
			}
		}

		if(lbl_played==null) {
			lbl_played = this.gameObject.Find<UILabel>("lbl_countplayed");
		}

		if(lbl_spots==null) {
			lbl_spots = this.gameObject.Find<UILabel>("lbl_countspots");
		}
		
		lbl_played.text = ""+level.nb_played.Value;
		lbl_spots.text = ""+found+" / "+level.found_spots.Length;
	}
}
