// The scene Unity would load for the game, built in code: one inactive root "/Main" holding the
// objects the scripts look up (../shared/scene-lookups.txt), activated once all exist so every Awake finds them.
// Widgets sit in PSD pixels of the 1067 x 640 design (x right, y down from each stage Panel's top left).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Static scene builder whose helpers share the static P, atlas and psdRoot, so each call depends
/// on the ones before it. Build sets atlas before any helper reads it, and Stage, Cam and In move
/// P.
/// </summary>
public static class SpotScene
{
	/// <summary>
	/// The design size in PSD pixels. Build scales /Main by 2/H, so H design pixels span 2 units,
	/// which is the height each camera shows at orthographicSize 1. For example, 640 × 2/640 = 2.
	/// </summary>
	public const int W = 1067, H = 640;

	// A layer per stage (Unity's user layers 8..31); "InGame" and "HUD" are what LayerMask.NameToLayer answers.
	public const int L_InGame = 8, L_HUD = 9, L_Home = 10, L_GoodJob = 11, L_GoodJobHard = 12, L_GoodJob2P = 13,
		L_EndGame = 14, L_Pause = 15, L_Quit = 16, L_Settings = 17, L_About = 18, L_Mode = 19, L_Shop = 20,
		L_PrivateZone = 21, L_Changelog = 22, L_GooglePlus = 23, L_Alert = 24, L_Promo = 25, L_UnityAds = 26, L_Banner = 27;

	/// <summary>
	/// Cam points this at the Panel it makes. In saves it, retargets it and restores it, so nested
	/// In calls unwind in order.
	/// </summary>
	static Transform P;      // where the helpers put what they make
	static UIAtlas atlas;
	/// <summary>
	/// Non-null only while AdsAside runs. During that time Psd also gives each sprite an image name
	/// and registers it in the atlas.
	/// </summary>
	static PSD_Import psdRoot;   // the root given to the PSD layers made, if any

	/// <summary>
	/// Index i names layer L_InGame + i, so the order must match the constants. The 20 names cover
	/// layers 8 to 27: "InGame" is 8 and "Banner" is 27.
	/// </summary>
	public static readonly string[] LayerNames = { "InGame", "HUD", "Home", "GoodJob Classic", "GoodJob HardSpot", "GoodJob TwoPlayers",
		"EndGame", "Pause", "Quit", "Settings", "About", "Mode", "Shop", "Private Zone", "Changelog", "GooglePlus", "Alert", "Promo", "UnityAds", "Banner" };

	/// <summary>
	/// Builds everything under an inactive /Main and activates it last. The order of the steps
	/// carries dependencies that are noted where they occur.
	/// </summary>
	public static GameObject Build(bool brazil = false, bool promo = false, bool screenshot = false)
	{
		// Registers the layer names in Engine.Layers before any object is given one of these
		// layers.
		for (int i = 0; i < LayerNames.Length; i++) Engine.Layers[L_InGame + i] = LayerNames[i];
		new GameObject("CoroutineManager").AddComponent<EmptyBehaviour>();
		// The plugin's product list, as its scene object would be set up: the pack, then an item per image.
		List<PluginProps.InAppItem> items = PluginScript.Instance.listInApp;
		// Products are added only when the list is empty, so a list that is already filled is kept
		// and not doubled.
		if (items.Count == 0)
		{
			items.Add(new PluginProps.InAppItem { identifier = InAppManager.pack001, price = "" });
			// The text is trimmed before it is split, so a trailing newline adds no item. Empty
			// text still splits into one element, which gives one image item.
			string levels = ((TextAsset)Resources.Load("Levels/levels", typeof(TextAsset))).text;
			// Adds one product per line of the levels text. The format "000" pads the number, so i
			// = 0 gives image001 and i = 11 gives image012.
			for (int i = 0; i < levels.Trim().Split('\n').Length; i++)
				items.Add(new PluginProps.InAppItem { identifier = "com.renrivan.game.std.image" + (i + 1).ToString("000"), price = "" });
		}
		// /Main is created inactive. Every child made below inherits that state, so no component
		// wakes until SetActive(true) at the end of Build.
		GameObject main = new GameObject("Main");
		main.SetActive(false);
		// The 2/H scale maps the 1067 × 640 design onto the cameras' two-unit view.
		main.transform.localScale = Vector3.one * (2f / H);
		main.AddComponent<UIRoot>().activeHeight = H;
		main.AddComponent<SpotUI>();
		main.AddComponent<Main>();
		// Stage parents each stage to P.root, so from here new stages land directly under /Main.
		P = main.transform;
		PromoSpot ps = BuildPromo();   // before Automata: its Start (TweenPosition) runs before Automata.Start shows it
		Automata a = main.AddComponent<Automata>();
		a.popupPromo = ps;
		a.is_BrazilMode = brazil;
		a.usePromo = promo;
		// Tex returns named 2×2 placeholders. Only the name identifies which background a texture
		// is.
		a.fond = Tex("fond");
		a.fondBrazil = Tex("fondBrazil");
		a.sparkles = new Material(Shader.Find("Sparkles")) { name = "sparkles" };
		a.confetti = new Material(Shader.Find("Confetti")) { name = "confetti" };
		main.AddComponent<Pref>();
		main.AddComponent<TextManager>();
		main.AddComponent<Loader>();
		main.AddComponent<React>();
		// Kept so the four looping AudioSources made below can be wired into it.
		MakeSound ms = main.AddComponent<MakeSound>();
		main.AddComponent<Music>();
		main.AddComponent<InAppManager>();
		main.AddComponent<Magic>();
		// The atlas must exist before any Psd, Root or StarFace uses it. The two sprites are
		// registered at 500×200 by hand; home_title has the same size where BuildHome places it.
		atlas = main.AddComponent<UIAtlas>();
		foreach (string s in new[] { "home_title", "logo_spot_brazil" }) atlas.AddSprite(s, 500, 200);
		// The font is assigned here because every later Label and Kept call reads FontRef.I.font.
		main.AddComponent<FontRef>().font = main.AddComponent<UIFont>();
		main.AddComponent<MagmaMenu>();
		main.AddComponent<Ads>();
		if (screenshot) main.AddComponent<SpotScreenshot>();
		// Each loop gets its own child object under /Main, loops, and does not play on awake. The
		// order of names fixes which MakeSound field each source fills below.
		AudioSource[] loops = new AudioSource[4];
		string[] names = { "sfx_ingame_clock", "sfx_ingame_clockfast", "sfx_ingame_coins_loop", "sfx_ingame_finger_loop" };
		for (int i = 0; i < 4; i++)
		{
			loops[i] = Obj(main.transform, names[i]).AddComponent<AudioSource>();
			loops[i].loop = true;
			loops[i].playOnAwake = false;
			// The clip is loaded from Resources under Sfx/ by the same name as its object.
			loops[i].clip = (AudioClip)Resources.Load("Sfx/" + names[i], typeof(AudioClip));
		}
		ms.sfx_ingame_clock = loops[0]; ms.sfx_ingame_clockfast = loops[1];
		ms.sfx_ingame_coins_loop = loops[2]; ms.sfx_ingame_finger_loop = loops[3];

		// Prefabs: kept under an inactive holder; a copy (Instantiate) is a live root object.
		GameObject prefabs = Obj(main.transform, "Prefabs");
		// The holder is inactive, so the templates made under it stay hidden. Instantiated copies
		// become live root objects.
		prefabs.SetActive(false);
		// From here on, Plain and Mark put their widgets inside the Prefabs holder.
		P = prefabs.transform;
		// Mark sets the InGame layer explicitly. Objects made under the holder would otherwise get
		// the holder's layer, which it takes from /Main.
		GameObject found = Mark("ingame_spot_blue", L_InGame);
		GameObject error = Mark("ingame_error", L_InGame);
		// The object is named "achievement" while its sprite is "achievement_bg", because Plain
		// uses obj for the object name and name for the sprite.
		GameObject row = Plain<UISprite>("achievement_bg", 0, 0, 860, 80, 1, "achievement").gameObject;
		// The layer is set before In, because Obj copies the parent's layer, so the row's children
		// are made on L_PrivateZone too.
		row.layer = L_PrivateZone;
		In(row, () =>
		{
			Plain<UISprite>("tmp_logo_achievement", 10, 10, 60, 60, 2);
			Plain<UILabel>("lbl_achievement_title", 90, 8, 600, 30, 2);
			Plain<UILabel>("lbl_achievement_label", 90, 42, 600, 30, 2);
			Plain<UILabel>("lbl_achievement_percent", 740, 25, 100, 30, 2);
		});
		// The banner is drawn at depth 300 and its labels at 301, above the other widgets.
		GameObject banner = Plain<UISprite>("achievement_banner", 0, 0, 900, 160, 300, "achievement banner").gameObject;
		// As with the row, the layer is set first so the labels made in In inherit L_Banner.
		banner.layer = L_Banner;
		In(banner, () =>
		{
			Plain<UILabel>("lbl_achiev_unlock", 40, 20, 820, 50, 301);
			Plain<UILabel>("lbl_achiev_title", 40, 80, 820, 60, 301);
		});

		// The achievement banner: ShowAchievements draws on /Main's own Camera/Panel.
		Cam(main, L_Banner, -40);
		main.AddComponent<ShowAchievements>().prefab_achievement = banner;

		// P is moved back to /Main before the stages are built.
		P = main.transform;
		// BuildShop reads Automata.I.popupPromo, so it must run after popupPromo has been assigned
		// above.
		BuildHome(a);
		BuildInGame(found, error);
		BuildHUD();
		BuildGoodJobs();
		BuildShop();
		BuildPrivateZone(row);
		BuildMenus();
		BuildOverlays(a);
		// Activation comes last, so every component added above wakes only after the whole tree
		// exists.
		main.SetActive(true);
		return main;
	}

	// === HELPERS ===
	static GameObject Obj(Transform parent, string name)
	{
		// The new child sits at its parent's origin with no rotation and unit scale, and inherits
		// the parent's layer. Set a parent's layer before making its children.
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.layer = parent.gameObject.layer;
		g.transform.localPosition = Vector3.zero;
		g.transform.localRotation = Quaternion.identity;
		g.transform.localScale = Vector3.one;
		return g;
	}

	/// <summary>
	/// Runs a with P pointing at g, then restores the previous P.
	/// </summary>
	static void In(GameObject g, Action a)
	{
		Transform keep = P;
		P = g.transform;
		a();
		P = keep;
	}

	static GameObject Group(string name)
	{
		return Obj(P, name);
	}

	/// <summary>
	/// A 2×2 texture that carries only a name.
	/// </summary>
	public static Texture Tex(string name)
	{
		return new Texture2D(2, 2) { name = name };
	}

	// A stage below /Main: its layer, its script, a Camera child (Camera + UICamera) and that camera's Panel,
	// placed so that PSD (0,0) is the screen's top left; the helpers then fill that Panel.
	static GameObject Stage(string name, int layer, float z = 0)
	{
		// Stages hang from P.root, not from P, so they are siblings under /Main wherever P points
		// at the moment.
		GameObject s = Obj(P.root, name);
		s.layer = layer;
		// Cam leaves P at the stage's Panel, so the helpers that follow fill this stage.
		Cam(s, layer, z);
		return s;
	}

	static void Cam(GameObject s, int layer, float z)
	{
		GameObject c = Obj(s.transform, "Camera");
		c.layer = layer;
		Camera cam = c.AddComponent<Camera>();
		// With an orthographic size of 1 the view is 2 units tall, which under /Main's 2/H scale
		// equals H design pixels.
		cam.orthographic = true;
		cam.orthographicSize = 1;
		// Each camera draws and takes events only from its own layer. For example, L_Home = 10
		// gives the mask 1 << 10 = 1024.
		cam.cullingMask = 1 << layer;
		c.AddComponent<UICamera>().eventReceiverMask = 1 << layer;
		GameObject p = Obj(c.transform, "Panel");
		p.AddComponent<UIPanel>();
		p.AddComponent<AnchorTopLeft>();
		// The Panel is shifted by half the design to (−533.5, 320, z), so PSD (0,0) falls on the
		// screen's top left. z separates the overlays' depth.
		p.transform.localPosition = new Vector3(-W / 2f, H / 2f, z);
		// Later helper calls fill this Panel.
		P = p.transform;
	}

	// A widget placed by hand (no PSD_Layer: something else moves or fades it), top-left pivot; a sprite shows its name.
	static T Plain<T>(string name, float x, float y, float w, float h, int depth = 1, string obj = null) where T : UIWidget
	{
		// The object name is obj when one is given, otherwise name.
		GameObject g = Obj(P, obj ?? name);
		T wd = g.AddComponent<T>();
		wd.pivot = UIWidget.Pivot.TopLeft;
		// The casts truncate, so a width of 12.7 would become 12.
		wd.width = (int)w;
		wd.height = (int)h;
		wd.depth = depth;
		// PSD y grows downward while local y grows upward, hence −y. z is −depth, so depth 3 sits
		// at z −3.
		g.transform.localPosition = new Vector3(x, -y, -depth);
		UISprite sp = wd as UISprite;
		// Only sprites take the name as their sprite name. Labels and textures ignore it.
		if (sp != null) sp.spriteName = name;
		return wd;
	}

	// A widget placed by a PSD_Layer (no root: PSD_Layer scales by the screen ratio).
	static T Psd<T>(string name, float x, float y, float w, float h, int depth = 1, bool visible = true) where T : UIWidget
	{
		// Psd first places the widget as Plain does, then records the same rectangle in a
		// PSD_Layer.
		T wd = Plain<T>(name, x, y, w, h, depth);
		PSD_Layer l = wd.gameObject.AddComponent<PSD_Layer>();
		l.name = name;
		l.x = x; l.y = y; l.w = w; l.h = h;
		l.depth = depth;
		l.is_visible = visible;
		l.root = psdRoot;
		// Only inside AdsAside does a sprite get its image name and an atlas entry. Elsewhere the
		// image name is left unset.
		if (psdRoot != null && wd is UISprite) atlas.AddSprite(l.image = name);
		return wd;
	}

	static UISprite Sprite(string name, float x, float y, float w, float h, int depth = 1, bool visible = true)
	{
		// A sprite placed by a PSD_Layer. When visible is false the layer is created hidden.
		return Psd<UISprite>(name, x, y, w, h, depth, visible);
	}

	static UILabel Label(string name, string text, float x, float y, float w, float h, string id = null)
	{
		// Every Label sits at depth 5, above button sprites, which sit at depth 3.
		UILabel l = Psd<UILabel>(name, x, y, w, h, 5);
		l.text = text;
		l.bitmapFont = FontRef.I.font;
		// Only labels given an id get a Translate component.
		if (id != null) l.gameObject.AddComponent<Translate>().id = id;
		return l;
	}

	// A label placed each frame by its aligner (AlignOver, AlignWith), not by a PSD_Layer: centre pivot.
	static UILabel Kept(string name, string text, float w, float h, string id = null)
	{
		// The label starts at the Panel's origin with a centre pivot. Its aligner moves it each
		// frame.
		UILabel l = Plain<UILabel>(name, 0, 0, w, h, 5);
		l.pivot = UIWidget.Pivot.Center;
		l.text = text;
		l.bitmapFont = FontRef.I.font;
		if (id != null) l.gameObject.AddComponent<Translate>().id = id;
		return l;
	}

	// A button: "BTN …" with ButtonSprite whose ws are sibling sprites (index = 2*state_factor + state):
	// 2 = off, on; 3 = off, on, locked; 4 = factor 0 (muted) off, on, then factor 1 off, on; 6 = three factors.
	static ButtonSprite Button(string name, string sprite, float x, float y, float w, float h, int states = 2)
	{
		// Any count other than 3, 4 or 6 falls back to two states. For example, Button(...,
		// "pause_btn_sound", ..., 4) makes pause_btn_sound_muted_off, _muted_on, _off and _on.
		string[] suffix = states == 3 ? new[] { "_off", "_on", "_locked" }
			: states == 4 ? new[] { "_muted_off", "_muted_on", "_off", "_on" }
			: states == 6 ? new[] { "_0_off", "_0_on", "_1_off", "_1_on", "_2_off", "_2_on" }
			: new[] { "_off", "_on" };
		UIWidget[] ws = new UIWidget[suffix.Length];
		// All state sprites share the button's rectangle at depth 3 and are made in P before the
		// button itself, so they are its siblings, not its children.
		for (int i = 0; i < ws.Length; i++)
			ws[i] = Sprite(sprite + suffix[i], x, y, w, h, 3);
		GameObject g = Obj(P, name);
		// The button sits at the centre of its rectangle. BTN Play at (433, 284, 208, 208) lands
		// at (537, −388).
		g.transform.localPosition = new Vector3(x + w / 2, -y - h / 2, 0);
		ButtonSprite b = g.AddComponent<ButtonSprite>();
		// The collider is fetched, not added. It is sized to the rectangle with a depth of 100.
		g.GetComponent<BoxCollider>().size = new Vector3(w, h, 100);
		b.ws = ws;
		b.more = new UIWidget[0];
		return b;
	}

	static ButtonSprite Back()
	{
		// Every Back button uses the same bottom-left rectangle.
		return Button("BTN Back", "common_btn_back", 20, 540, 90, 80);
	}

	static GameObject Mark(string sprite, int layer)
	{
		// A 40×40 mark drawn at depth 100, centred on its position once the pivot below is set.
		UISprite s = Plain<UISprite>(sprite, 0, 0, 40, 40, 100);
		s.pivot = UIWidget.Pivot.Center;
		s.gameObject.layer = layer;
		return s.gameObject;
	}

	// A Choose: its buttons (with their sprites) move into the group, which sits at the Panel's origin.
	static void MakeChoose(string name, params ButtonSprite[] choices)
	{
		// The group sits at the Panel's origin with unit scale, so the widgets moved into it keep
		// the same local coordinates.
		GameObject g = Group(name);
		foreach (ButtonSprite b in choices)
		{
			foreach (UIWidget w in b.ws) w.transform.parent = g.transform;
			b.transform.parent = g.transform;
		}
		g.AddComponent<Choose>().choices = choices;
	}

	// A Slideshow clipped to its target frame (an invisible PSD sprite that gives the image place and size).
	static Slideshow Show(string name, string frame, float x, float y, float w, float h)
	{
		// An invisible depth-0 frame whose PSD_Layer gives the slideshow its place and size.
		Sprite(frame, x, y, w, h, 0, false);
		GameObject g = Group(name);
		// Clips to the frame's rectangle, centre first. shop_image_frame (70, 160, 430, 300) gives
		// the region (285, −310, 430, 300).
		g.AddComponent<UIPanel>().baseClipRegion = new Vector4(x + w / 2, -y - h / 2, w, h);
		Slideshow s = g.AddComponent<Slideshow>();
		// Looks up the frame made above by name under P, so each frame name must be unique within
		// its Panel.
		s.target = P.Find(frame).GetComponent<PSD_Layer>();
		s.children = new List<Transform>();
		return s;
	}

	// A PSD_Import of the whole design, for layers that need a root.
	static PSD_Import Root(string name)
	{
		// Size, screen and real_screen are all W×H, so this root is the whole design at one-to-one
		// scale.
		PSD_Import imp = Group(name).AddComponent<PSD_Import>();
		imp.atlas = atlas;
		imp.textures = new Texture[0];
		imp.size = imp.screen = imp.real_screen = new Vector2(W, H);
		return imp;
	}

	// A popup the square ad covers (Ads.Update): its contents under one PSD root that PSD_ScreenSize shrinks and AdsAlign moves aside.
	static void AdsAside(string name, Action contents)
	{
		// Sets psdRoot only while contents runs, then clears it, so Psd calls made outside
		// AdsAside get no root.
		psdRoot = Root(name);
		psdRoot.gameObject.AddComponent<PSD_ScreenSize>();
		psdRoot.gameObject.AddComponent<AdsAlign>();
		In(psdRoot.gameObject, contents);
		psdRoot = null;
	}

	// === STAGES ===
	static void BuildHome(Automata a)
	{
		// Each stage's script is added to the stage object, not to its Camera or Panel.
		Stage("Home", L_Home).AddComponent<Home>();
		// The background is made outside AdsAside, so its PSD_Layer has no root.
		a.background = Psd<UITexture>("home_background", 0, 0, W, H, 0);
		PSD_Import imp = Root("home_psd");
		// psdRoot is null here, so the title's root and image name are set by hand. Its 500×200
		// size matches the atlas entry made in Build.
		a.home_title = Sprite("home_title", 283, 30, 500, 200, 2).GetComponent<PSD_Layer>();
		a.home_title.root = imp;
		a.home_title.image = "home_title";
		GameObject magic = Group("home_magic");
		magic.AddComponent<MeshFilter>();
		// The renderer's MeshFilter is added first, with no mesh set here.
		a.magicalRenderer = magic.AddComponent<MeshRenderer>();
		Button("BTN Play", "home_btn_play", 433, 284, 208, 208);
		Button("BTN Shop", "home_btn_shop", 60, 470, 150, 120);
		Sprite("private_btn_shop_indice", 180, 455, 40, 40, 5);
		Button("BTN Private Zone", "home_btn_private", 857, 470, 150, 120);
		Button("BTN Settings", "home_btn_settings", 967, 20, 80, 80);
		// The sound button has four states: muted off/on, then off/on.
		Button("BTN Global Sound", "home_btn_sound", 877, 20, 80, 80, 4);
		Button("BTN More Games", "home_btn_moregames", 20, 20, 80, 80);
		Button("BTN AppOfDay", "home_btn_appofday", 110, 20, 80, 80);
		Button("BTN Facebook", "home_btn_facebook", 333, 560, 80, 60);
		Button("BTN Share", "home_btn_share", 653, 560, 80, 60);
		Label("lbl_credit", "0", 433, 565, 200, 40);
	}

	static void BuildInGame(GameObject found, GameObject error)
	{
		InGame g = Stage("InGame", L_InGame).AddComponent<InGame>();
		g.prefab_found = g.prefab_found2 = found;
		g.prefab_error = error;
		g.found_targets = new List<GameObject>();
		g.toFind = new List<GameObject>();
		// The top 5 pixels are left for the HUD. Each half is W/2 − Panel.space wide, so the gap
		// between the halves is W − 2w = 2 × Panel.space. global::Panel names the type, because
		// this class has a static member called Panel-like helpers such as Stage.
		float hud = 5, w = W / 2f - global::Panel.space, h = H - hud;
		foreach (bool left in new[] { true, false })
		{
			GameObject p = Group(left ? "Left" : "Right");
			Panel pa = p.AddComponent<Panel>();
			pa.side = left;
			// The left half starts at x = 0 and the right half ends flush with the screen's right
			// edge. Both start at y = −5.
			pa.localPosition = p.transform.localPosition = new Vector3(left ? 0 : W - w, -hud, 0);
			// The clip region and the collider both cover the half's own w × h rectangle, measured
			// from its top left.
			p.AddComponent<UIPanel>().baseClipRegion = new Vector4(w / 2, -h / 2, w, h);
			BoxCollider box = p.AddComponent<BoxCollider>();
			box.center = new Vector3(w / 2, -h / 2, 0);
			box.size = new Vector3(w, h, 1);
			// Each half gets its own PSD_Import with empty arrays, sized to that half.
			PSD_Import imp = Obj(p.transform, "Contents").AddComponent<PSD_Import>();
			imp.screen = imp.real_screen = new Vector2(w, h);
			imp.ratio = true;
			imp.textures = new Texture[0];
			imp.layers = new PSD_Layer[0];
			// The two imports fill InGame's lpsd and rpsd.
			if (left) g.lpsd = imp; else g.rpsd = imp;
		}
		g.FX = Group("FX");
		GameObject tuto = Group("Tuto");
		Tuto_Classic t = tuto.AddComponent<Tuto_Classic>();
		// The tutorial object is created with shouldStart already set.
		t.shouldStart = true;
		In(tuto, () =>
		{
			t.pointer = Plain<UISprite>("tuto_pointer", 0, 0, 100, 100, 200).gameObject;
			t.found = Plain<UISprite>("tuto_found", 0, 0, 60, 60, 199).gameObject;
		});
		// Both pivots are set after the In block, once Plain has placed the widgets with top-left
		// pivots.
		t.pointer.GetComponent<UISprite>().pivot = t.found.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
	}

	static void BuildHUD()
	{
		// The HUD camera's Panel sits at z −10.
		HUD hud = Stage("HUD", L_HUD, -10).AddComponent<HUD>();
		Sprite("ingame_timer_bg", 283, 6, 500, 26, 1);
		Sprite("ingame_timer_bg_ref", 283, 6, 500, 26, 0, false);
		// The bar is inset 4 pixels on every side of its background: 283 + 4 = 287, and 500 − 8 =
		// 492 wide, 26 − 8 = 18 high.
		Sprite("ingame_timer_bar", 287, 10, 492, 18, 2);
		Label("Clock", "", 793, 4, 70, 30);
		hud.marks_root = Group("Marks");
		// Hidden templates for the spot marks, drawn at depth 4 and 5.
		Sprite("ingame_spot_bg", 300, 600, 30, 30, 4, false);
		Sprite("ingame_spot_blue_on", 300, 600, 30, 30, 5, false);
		hud.pause = Button("BTN Pause", "ingame_btn_pause", 10, 40, 70, 70).gameObject;
		// The help button has six states: three factors, each off and on.
		hud.help = Button("BTN Help", "ingame_btn_help", 987, 40, 70, 70, 6).gameObject;
		// the help count on the help button's bottom right corner
		AlignOver over = Kept("LBL Help Quantity", "", 30, 25).gameObject.AddComponent<AlignOver>();
		// The count follows ws[0], the help button's _0_off sprite.
		over.target = hud.help.GetComponent<ButtonSprite>().ws[0].gameObject;
		over.decalage = new Vector2(20, -32.5f);
		hud.stop = Button("BTN Blind Stop", "ingame_btn_stop", 483, 550, 100, 70).gameObject;
	}

	static void Stars()
	{
		string[] n = { "left", "center", "right" };
		for (int i = 0; i < 3; i++)
			Sprite("goodjob_star_" + n[i] + "_on", 333 + 145 * i, i == 1 ? 70 : 90, 110, 110, 2).gameObject.AddComponent<AnimLive>();
	}

	static void BuildGoodJobs()
	{
		Stage("GoodJob Classic", L_GoodJob).AddComponent<GoodJob>();
		// Only the Classic panel is built under an AdsAside root. HardSpot and TwoPlayers use
		// plain PSD layers with no root.
		AdsAside("goodjob_psd", () =>
		{
			Sprite("goodjob_bg", 233, 60, 600, 520, 0);
			Stars();
			Label("LBL Errors", "", 313, 230, 200, 40);
			Label("LBL Time Used", "", 553, 230, 200, 40);
			Label("LBL Time Left", "", 313, 280, 200, 40);
			Label("LBL Total Time", "", 553, 280, 200, 40);
			// the coins column, centred on the screen whatever its width
			GameObject coins = Group("Coins");
			// The coin labels are Plain labels, so they have no PSD_Layer and take their position
			// from AlignCenter.
			coins.AddComponent<AlignCenter>();
			In(coins, () =>
			{
				// Plain does not set a font, so the font is set here by hand.
				Plain<UILabel>("lbl_increment_credit", 0, 330, 200, 40, 5).bitmapFont = FontRef.I.font;
				Plain<UILabel>("lbl_credit", 0, 380, 200, 40, 5).bitmapFont = FontRef.I.font;
			});
			Button("BTN Home", "goodjob_btn_home", 253, 450, 130, 100);
			Button("BTN Retry Game", "goodjob_btn_retry", 403, 450, 130, 100);
			Button("BTN Next Game", "goodjob_btn_next", 553, 450, 130, 100);
			Button("BTN Shop", "goodjob_btn_shop", 703, 450, 130, 100);
			Sprite("goodjob_icn_alert", 803, 440, 40, 40, 5);
		});

		Stage("GoodJob HardSpot", L_GoodJobHard).AddComponent<GoodJob>();
		Sprite("goodjob_bg", 233, 60, 600, 520, 0);
		Stars();
		Label("LBL Errors", "", 313, 230, 200, 40);
		Label("LBL Time Left", "", 313, 280, 200, 40);
		Label("LBL Total Time", "", 553, 280, 200, 40);
		Label("lbl_increment_credit", "", 433, 330, 200, 40);
		Button("BTN Home", "goodjob_btn_home", 333, 450, 130, 100);
		Button("BTN Next Game", "goodjob_btn_next", 603, 450, 130, 100);

		Stage("GoodJob TwoPlayers", L_GoodJob2P).AddComponent<GoodJob>();
		Sprite("goodjob_bg", 233, 60, 600, 520, 0);
		for (int i = 0; i < 2; i++)
		{
			// Player 1's star is at x 333 and player 2's at 623, which is 290 pixels apart.
			UIWidget face = Sprite("goodjob_p" + (i + 1) + "_star", 333 + 290 * i, 90, 112, 100, 2);
			GameObject f = Group(i == 0 ? "Star Left" : "Star Right");
			// Each Star group carries its own top-left-pivot sprite next to a StarFace that points
			// at the face sprite.
			f.AddComponent<UISprite>().pivot = UIWidget.Pivot.TopLeft;
			StarFace sf = f.AddComponent<StarFace>();
			sf.target = face;
			sf.atlas = atlas;
			Label("lbl_count_p" + (i + 1), "", 333 + 290 * i, 220, 112, 40);
			Label("LBL Total Errors P" + (i + 1), "", 293 + 290 * i, 280, 200, 40);
		}
		Label("lbl_total", "", 433, 330, 200, 40);
		Button("BTN Home", "goodjob_btn_home", 333, 450, 130, 100);
		Button("BTN New Game", "goodjob_btn_new", 603, 450, 130, 100);

		Stage("EndGame", L_EndGame).AddComponent<EndGame>();
		Label("LBL Total Time", "", 383, 250, 300, 50);
		Label("LBL Total Errors", "", 383, 320, 300, 50);
	}

	static void BuildMenus()
	{
		// global::Stage names the type, because this class's own Stage method hides that name.
		Stage("Pause", L_Pause).AddComponent<global::Stage>();
		AdsAside("pause_psd", () =>
		{
			Sprite("pause_bg", 283, 100, 500, 500, 0);
			Button("BTN Continue", "pause_btn_resume", 433, 170, 200, 100);
			Button("BTN Home", "pause_btn_home", 433, 300, 200, 100);
			Button("BTN Sound", "pause_btn_sound", 343, 450, 90, 90, 4);
			Button("BTN Music", "pause_btn_music", 633, 450, 90, 90, 4);
		});

		Stage("Quit", L_Quit).AddComponent<global::Stage>();
		Label("lbl_quit", "Quit?", 383, 200, 300, 60);
		Button("BTN Quit", "quit_btn_yes", 383, 300, 140, 90);
		// The quit screen's BTN Back uses the quit_btn_no sprites, not the common back button.
		Button("BTN Back", "quit_btn_no", 543, 300, 140, 90);

		Stage("Settings", L_Settings).AddComponent<global::Stage>();
		Button("BTN Sound", "settings_btn_sound", 283, 100, 100, 100, 4);
		Button("BTN Music", "settings_btn_music", 483, 100, 100, 100, 4);
		Button("BTN Tuto", "settings_btn_tuto", 683, 100, 100, 100, 4);
		Button("BTN About", "settings_btn_about", 283, 240, 150, 70);
		Button("BTN Changelog", "settings_btn_changelog", 458, 240, 150, 70);
		Button("BTN Privacy Policy", "settings_btn_privacy", 633, 240, 150, 70);
		Button("BTN Google+", "settings_btn_gplus", 283, 340, 150, 70);
		// The connected and disconnected Google+ buttons share one rectangle.
		Button("BTN Google+ DC", "settings_btn_gplus_dc", 283, 340, 150, 70);
		Button("BTN Game Center", "settings_btn_gamecenter", 458, 340, 150, 70);
		Button("BTN Magma News", "settings_btn_news", 633, 340, 150, 70);
		Button("BTN Newsletter", "settings_btn_newsletter", 283, 440, 150, 70);
		Button("BTN Other Games", "settings_btn_othergames", 458, 440, 150, 70);
		Back();

		Stage("About", L_About).AddComponent<global::Stage>();
		Label("lbl_description", "", 100, 60, 867, 460);
		Back();

		Stage("Changelog", L_Changelog).AddComponent<global::Stage>();
		Label("lbl_full_changelog", "", 100, 60, 867, 460);
		Back();

		Stage("Mode", L_Mode).AddComponent<ModeScreen>();
		Label("lbl_title", "Choose Mode", 333, 30, 400, 60, "Choose Mode");
		// Each MakeChoose call gathers its buttons into its own group with a Choose component.
		MakeChoose("Choose Difficulty",
			Button("BTN Easy", "mode_btn_easy", 233, 120, 180, 70),
			Button("BTN Medium", "mode_btn_medium", 443, 120, 180, 70),
			Button("BTN Hard", "mode_btn_hard", 653, 120, 180, 70));
		MakeChoose("Choose Mode",
			Button("BTN Mode Classic", "mode_btn_classic", 83, 240, 170, 170, 3),
			Button("BTN Mode HardSpot", "mode_btn_hardspot", 273, 240, 170, 170, 3),
			Button("BTN Mode Blind", "mode_btn_blind", 463, 240, 170, 170, 3),
			Button("BTN TwoPlayers", "mode_btn_2players", 653, 240, 170, 170, 3),
			Button("BTN Mode Free", "mode_btn_free", 843, 240, 170, 170, 3));
		Button("BTN Go Play", "mode_btn_go", 433, 450, 200, 120);
		Back();

		Stage("GooglePlus", L_GooglePlus).AddComponent<GooglePlus>();
		Sprite("gplus_bg", 283, 100, 500, 440, 0);
		GameObject login = Button("BTN G+ Connexion", "gplus_btn_login", 333, 150, 400, 80).gameObject;
		// The login label follows the login button through AlignWith.
		Kept("lbl_g+_login", "log_in", 360, 50, "log_in").gameObject.AddComponent<AlignWith>().target = login;
		Button("BTN G+ Achievements", "gplus_btn_achievements", 333, 260, 400, 80, 3);
		Button("BTN G+ Leaderboard", "gplus_btn_leaderboard", 333, 370, 400, 80, 3);
		Back();
	}

	static void BuildShop()
	{
		Stage("Shop", L_Shop).AddComponent<Shop>();
		Label("LBL Coins", "0 coins", 433, 20, 200, 40);
		Button("BTN Shop Images", "shop_tab_images", 283, 80, 200, 60);
		Button("BTN Shop Pack", "shop_tab_pack", 583, 80, 200, 60);
		// Both slideshows share the same rectangle; the second shows the pack.
		Show("Slideshow", "shop_image_frame", 70, 160, 430, 300).gameObject.AddComponent<ShopList>();
		Transform pack = Show("Slideshow Pack", "shop_pack_frame", 70, 160, 430, 300).transform;
		In(pack.gameObject, () =>
		{
			for (int i = 1; i <= 3; i++)
				Plain<UITexture>("Image " + i, 70, 160, 430, 300, 4 - i).mainTexture = Tex(i == 1 ? "shop_pack_all" : "shop_promo_" + i);
		});
		// Images 2 and 3 are looked up by name under the pack slideshow.
		Automata.I.popupPromo.shopPromo = new[] { pack.Find("Image 2").GetComponent<UITexture>(), pack.Find("Image 3").GetComponent<UITexture>() };
		Button("BTN Shop Prev", "shop_btn_prev", 10, 270, 50, 80);
		Button("BTN Shop Next", "shop_btn_next", 510, 270, 50, 80);
		Label("lbl_image_ident", "", 205, 470, 160, 40);
		Label("lbl_comingsoon", "comingsoon", 135, 280, 300, 50, "comingsoon");
		// The coins button and the pack button share one rectangle, as do their price labels
		// below.
		Button("BTN Buy With Coins", "shop_btn_coins", 650, 180, 300, 90);
		Sprite("shop_icn_coin", 660, 195, 60, 60, 5);
		Label("lbl_price_left", "", 730, 200, 200, 50);
		Button("BTN Buy With Money", "shop_btn_money", 650, 300, 300, 90);
		Label("lbl_price_right", "", 680, 320, 240, 50);
		Button("BTN Buy Pack With Money", "shop_btn_pack", 650, 180, 300, 90);
		Label("lbl_price_pack", "buy", 680, 200, 240, 50, "buy");
		Button("BTN Restore Purchase", "shop_btn_restore", 650, 420, 300, 70);
		Back();
	}

	static void BuildPrivateZone(GameObject row)
	{
		Stage("Private Zone", L_PrivateZone).AddComponent<PrivateZone>();
		// its PSD_Layer hands the text PrivateZone.ShowTab sets to the Translate, through its PSD_Import root
		PSD_Layer title = Label("lbl_titre", "my images", 383, 20, 300, 50, "my images").GetComponent<PSD_Layer>();
		title.root = Root("private_psd");
		title.text = "my images";
		Button("BTN My Images", "private_tab_images", 283, 80, 200, 60);
		Button("BTN Achievements", "private_tab_achievements", 583, 80, 200, 60);
		GameObject images = Group("Tab Images");
		// The two tabs are told apart by tag.
		images.tag = "Images";
		In(images, () =>
		{
			Show("Panel My Images", "private_image_frame", 80, 160, 420, 300).gameObject.AddComponent<ShopList>().private_zone = true;
			Button("BTN Images Prev", "private_btn_prev", 20, 270, 50, 80);
			Button("BTN Images Next", "private_btn_next", 510, 270, 50, 80);
			Label("lbl_countplayed", "", 650, 200, 300, 40);
			Label("lbl_countspots", "", 650, 260, 300, 40);
			Button("BTN Play Current", "private_btn_start", 650, 360, 300, 100);
		});
		GameObject achiev = Group("Tab Achievements");
		achiev.tag = "Achievements";
		In(achiev, () =>
		{
			GameObject list = Group("Achievements List");
			list.AddComponent<UIPanel>();
			In(list, () =>
			{
				PSD_Layer bar = Sprite("private_scrollbar", 1030, 160, 12, 440, 2).GetComponent<PSD_Layer>();
				// ui_height repeats the scrollbar's 440-pixel height.
				bar.ui_height = 440;
				GameObject thumb = Plain<UISprite>("private_scrollbar_thumb", 1030, 160, 12, 80, 3).gameObject;
				GameObject contents = Group("Contents");
				// Contents starts at PSD (130, 160), given directly in local coordinates with y
				// negated.
				contents.transform.localPosition = new Vector3(130, -160, 0);
				contents.AddComponent<BoxCollider>();
				StackChildren st = contents.AddComponent<StackChildren>();
				// The drag component is added to the contents and handed to StackChildren.
				st.drag = contents.AddComponent<UIDragObject>();
				Achievements ac = list.AddComponent<Achievements>();
				ac.prefab_achievement = row;
				ac.scrollbar = bar;
				ac.real_scrollbar = thumb;
			});
		});
		Back();
	}

	// Not stages: the promo popup, the alert and the video offer, each on its own camera above the stages.
	static PromoSpot BuildPromo()
	{
		// The promo stage is built with P at /Main, before Automata exists. Its Panel sits at z
		// −20.
		Stage("Promo", L_Promo, -20);
		// Off-screen, the popup sits 30 pixels past the right edge (x 1097). On-screen, its left
		// edge is at 797, so its 260-pixel width ends at 1057, 10 pixels from the right edge.
		Vector3 on = new Vector3(797, -120, 0), off = new Vector3(W + 30, -120, 0);
		GameObject popup = Plain<UISprite>("promo_bg", 0, 0, 260, 110, 20, "Promo Popup").gameObject;
		popup.transform.localPosition = off;
		TweenPosition tw = popup.AddComponent<TweenPosition>();
		tw.from = off; tw.to = on; tw.duration = 0.5f;
		// The tween stays disabled until something enables it, so the popup waits off-screen.
		tw.enabled = false;
		popup.AddComponent<ColliderSize>();   // the whole popup is the link
		popup.AddComponent<ClickPromo>();
		PromoSpot ps = popup.AddComponent<PromoSpot>();
		In(popup, () =>
		{
			ps.icon = Plain<UITexture>("promo_icon", 10, 10, 90, 90, 21);
			ps.lbl_title = Plain<UILabel>("lbl_promo_title", 110, 35, 140, 40, 21);
		});
		ps.icons = new[] { Tex("promo_icon_spot1"), Tex("promo_icon_spot2"), Tex("promo_icon_spot3") };
		ps.shopPromoImages = new[] { Tex("shop_promo_spot1"), Tex("shop_promo_spot2"), Tex("shop_promo_spot3") };
		ps.currentGame = PromoSpot.CurrentGame.Spot1;
		ps.PromoForSpot = 2;
		// The popup keeps one icon and one shop image per game, three of each.
		return ps;
	}

	static void BuildOverlays(Automata a)
	{
		// The alert stage is the top overlay, with its Panel at z −50, and is stored as a.alert.
		a.alert = Stage("Alert", L_Alert, -50);
		Sprite("alert_bg", 283, 250, 500, 140, 10);
		Label("lbl_alert", "", 303, 270, 460, 100);


		// The video offer: BTN UnityAds Yes / No under "Buttons", whose parent holds the TweenPosition.
		Stage("UnityAds", L_UnityAds, -30);
		GameObject offer = Group("Popup UnityAds");
		// The offer starts 660 pixels down, 20 pixels below the screen, and tweens up to the
		// Panel's origin.
		Vector3 down = new Vector3(0, -H - 20, 0);
		offer.transform.localPosition = down;
		TweenPosition ot = offer.AddComponent<TweenPosition>();
		ot.from = down; ot.to = Vector3.zero; ot.duration = 0.4f;
		ot.enabled = false;
		In(offer, () =>
		{
			Plain<UISprite>("unityads_bg", 283, 150, 500, 340, 30);
			UILabel title = Plain<UILabel>("lbl_unityads_title", 303, 170, 460, 50, 31);
			UILabel money = Plain<UILabel>("lbl_unityads_money", 303, 230, 460, 50, 31);
			UILabel total = Plain<UILabel>("lbl_unityads_total", 303, 290, 460, 50, 31);
			In(Group("Buttons"), () =>
			{
				foreach (string yes in new[] { "Yes", "No" })
				{
					// Yes is at x 333 and No at 553. Each sprite is centred 90 pixels right of
					// that x and 420 pixels down.
					float x = yes == "Yes" ? 333 : 553;
					UISprite on1 = Plain<UISprite>("unityads_btn_" + yes.ToLower() + "_on", x + 90, 420, 180, 80, 32);
					UISprite off1 = Plain<UISprite>("unityads_btn_" + yes.ToLower() + "_off", x + 90, 420, 180, 80, 32);
					on1.pivot = off1.pivot = UIWidget.Pivot.Center;
					// The "on" sprite starts transparent, so each button first shows its "off"
					// look.
					on1.alpha = 0;
					GameObject b = Group("BTN UnityAds " + yes);
					b.AddComponent<BoxCollider>().size = new Vector3(180, 80, 1);
					BTN_popupUnityAds u = b.AddComponent<BTN_popupUnityAds>();
					u.btn_On = on1; u.btn_Off = off1;
					// Both buttons share the same three labels.
					u.title = title; u.money = money; u.total = total;
				}
			});
		});
		// a tap on the offer outside its buttons stops there, not on the images below
		offer.AddComponent<BoxCollider>();
		offer.AddComponent<ColliderSizeChildren>();
	}

	// === THE SCREEN ===
	static string Name(GameObject g)
	{
		// Writes "-" in place of a missing object.
		return g == null ? "-" : g.name;
	}

	// The current stage and popup, each widget that shows (text or sprite, screen rectangle), then what the game printed.
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		Automata a = Automata.I;
		sb.Append("== ").Append(a == null ? "-" : Name(a.current)).Append(" | popup: ").Append(a == null ? "-" : Name(a.popup)).Append(" | music:");
		if (Music.I != null && Music.I.musics != null)
			foreach (Media.Music m in Music.I.musics)
				if (m != null && m.isPlaying && sb.ToString().IndexOf(" " + m.name) < 0) sb.Append(' ').Append(m.name);
		sb.Append('\n');
		foreach (UICamera.Drawn d in UICamera.ListDrawn())
		{
			string c = (d.content ?? "").Replace("\n", " ");
			// Long content is cut to 157 characters plus "...", which makes 160.
			if (c.Length > 160) c = c.Substring(0, 157) + "...";
			Rect r = d.rect;
			sb.AppendFormat("  {0}  {1}  ({2},{3} {4}x{5})\n", d.name, c, Mathf.Round(r.x), Mathf.Round(r.y), Mathf.Round(r.width), Mathf.Round(r.height));
		}
		// a line printed again and again (Ads.Update's, each frame) shows once with its count
		for (int i = 0, n; i < Engine.Log.Count; i += n)
		{
			// Counts equal lines that follow in a row. A, A, A, B prints "A (x3)" then "B"; a line
			// that repeats later with others in between prints again.
			for (n = 1; i + n < Engine.Log.Count && Engine.Log[i + n] == Engine.Log[i]; n++) { }
			sb.Append("> ").Append(Engine.Log[i]).Append(n > 1 ? " (x" + n + ")" : "").Append('\n');
		}
		// The log is cleared, so each screen shows only the lines printed since the previous one.
		Engine.Log.Clear();
		return sb.ToString();
	}
}

// A stage's Panel stays at the screen's top left, as its anchor keeps it in the Unity scene, when the screen's size changes.
public class AnchorTopLeft : MonoBehaviour
{
	void Update()
	{
		// Uses the same half-size offset as Cam, but reads the current SpotUI size each frame and
		// keeps the Panel's z.
		transform.localPosition = new Vector3(-SpotUI.width / 2f, SpotUI.height / 2f, transform.localPosition.z);
	}
}
