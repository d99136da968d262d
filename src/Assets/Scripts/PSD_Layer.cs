/*
 * Places and sizes one NGUI widget from layout values (x, y, w, h, depth) scaled to the current
 * screen. Init runs from Start, from PSD_Import.Load and on every LateUpdate, and recomputes the
 * scale ratios each time. In play mode it returns early once initialised, unless DoStart's name
 * rules marked the layer NoStatic or the screen size or ratios changed. With a root it chooses a
 * UILabel, a UISprite when the root atlas has the image, or a UITexture; without one it adopts the
 * widget already present. In play mode it then destroys widget kinds other than the chosen one.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class PSD_Layer : MonoBehaviour
{
	
	public string name;
	public int depth;
	public float w;
	public float h;
	public int ui_width;
	public int ui_height;
	public float x;
	public float y;
	public string image;
	public bool is_visible = true;
	public bool ignore_alpha;
	public bool is_label = false;
	public string text;
	public UIWidget.Pivot pivot;
	public bool set_text = true;
	public bool debug;
	public PSD_Import root;
	public bool Static;
	public bool init;
	
	public bool ads_insensible;
	public bool break_ratio;
	
	/// <summary>
	/// Last seen SpotUI.H and SpotUI.W; a change forces a rebuild.
	/// </summary>
	int UI_h, UI_w;
	
	public float dec_x = 0;
	public UIWidget widg;
	/// <summary>
	/// Last applied ratios; because they start at 0, the first Init with non-zero ratios always
	/// rebuilds.
	/// </summary>
	private float rW = 0;
	private float rH = 0;
	
	int frame_counter;
	
	bool NoStatic = false;
	public bool show_NoStatic = false;
	
	private bool cached_is_label = false;
	
	void Start()
	{
		// Play buttons on layer 10 get fixed geometry here, before the first Init.
		if (gameObject.layer == 10)
		{
			if (gameObject.name == "home_btn_play_off" || gameObject.name == "home_btn_play_on")
			{
				if (Automata.I.is_BrazilMode)
				{
					x = 450;
					y = 284;
					w = h = 175;
				}
				else
				{
					x = 433;
					y = 284;
					w = h = 208;
				}
			}
		}
		Init("Start");
	}
	
	bool started;
	
	private void DoStart()
	{
		if (started) return;
		started = true;
		if (!NoStatic)
		if (name.Length >= 8)
		{
			NoStatic |= name.StartsWith("goodjob_star");
			NoStatic |= name.StartsWith("tmp_star");
			NoStatic |= name.Contains("star");
			NoStatic |= name.EndsWith("_icn_alert");	
			NoStatic |= name.EndsWith("shop_indice");		
			NoStatic |= name.Contains("arrow");		
			NoStatic |= name == "lbl_titre";			
			NoStatic |= name.Contains("lbl_price");	
		}		
		// A name starting with lbl in any case marks a label. Names containing play_on or
		// continue_on become home_btn_play_on, and the off forms become home_btn_play_off; for
		// example, home_continue_off_2 becomes home_btn_play_off.
		if (name.Length > 3)
		{
			string prefix = name.Substring(0, 3);			
			is_label = prefix.ToLower() == "lbl";
			
			if (name.Contains("play_on") || name.Contains("continue_on"))
			{
				name = "home_btn_play_on";
			}
			else if (name.Contains("play_off") || name.Contains("continue_off"))
			{
				name = "home_btn_play_off";
			}
			
			cached_is_label = is_label;
		}
		show_NoStatic = NoStatic;
	}
	
	public void Init(string debug_from)
	{		
		DoStart();
		// Recomputed on each call, then cleared below when the screen or the ratios change.
		Static = !NoStatic; 
		
		frame_counter++;
		if (UI_h != SpotUI.H || UI_w != SpotUI.W)
		{
			Static = false;
			UI_h = SpotUI.H;
			UI_w = SpotUI.W;
		}

		//Alpha
		if (!ignore_alpha && widg != null) {
			// Applied before the early return, so visibility still updates on static layers.
			float alpha = is_visible ? 1 : 0;
			
			if (widg.alpha != alpha) {
				widg.alpha = alpha;
			}
		}
		
		bool has_root = root != null;
		float hRatio = 1;
		float wRatio = 1;
		if (has_root)
		{
			Vector2 screen_to_use = ads_insensible ? root.real_screen : root.screen;
			if (root.ratio)
			{
				// Example: a screen of 2134 x 1280 over a size of 1067 x 640 gives both ratios as
				// 2; with root.ratio off, both stay 1.
				hRatio = screen_to_use.y / root.size.y;
				wRatio = screen_to_use.x / root.size.x;
			}
			else
			{
			}
		}
		else
		{
			hRatio = UI_h / 640.0f;
			wRatio = UI_w / 1067.0f;
		}
		
		if (hRatio != rH || wRatio != rW)
		{
			rH = hRatio;
			rW = wRatio;
			Static = false;
		}
		// In edit mode this never returns, so every call rebuilds.
		if (Static && init && Application.isPlaying) return;

		init = true;
		
		gameObject.name = name;
		if (name.Length >= 3)
		{
			is_label = cached_is_label;
		}
		else
		{
			is_label = false;
		}
		bool is_sprite = false;
		if (!has_root)
		{
			UILabel label = gameObject.GetComponent<UILabel>();
			UISprite sprite = gameObject.GetComponent<UISprite>();
			UITexture texture = gameObject.GetComponent<UITexture>();
			is_label = label != null;
			is_sprite = sprite != null;
			widg = label ?? (UIWidget)sprite ?? texture;
		}
		else
		{
		
			is_sprite = !is_label && root.atlas != null && root.atlas.GetSprite(image) != null;
			
			if (is_label)
			{				
				UILabel label = gameObject.GetComponent<UILabel>();				
				if (label == null)
				{
					label = gameObject.Add<UILabel>();
				}
				label.bitmapFont = FontRef.I.font;
				
	
				if (set_text)
				{
					Translate trans = gameObject.GetComponent<Translate>();
					if (trans)
					{
						// Without text, the id is the name minus its first four characters; for
						// example, lbl_title gives title.
						trans.id = text.IsEmpty() ? name.Substring(4) : text;
					}
				}
				
				widg = label;
			}
			else if (is_sprite)
			{
				UISprite sprite = gameObject.GetComponent<UISprite>();				
				if (sprite == null)
				{
					sprite = gameObject.AddComponent<UISprite>();
				}				
								
				if (sprite.atlas != root.atlas)
				{
					sprite.atlas = root.atlas;					
				}
				sprite.spriteName = image;				
				widg = sprite;
			}
			else
			{
				UITexture texture = gameObject.GetComponent<UITexture>();
				if (texture == null)
				{
					texture = gameObject.AddComponent<UITexture>();
				}
				
				Texture t = LoadTexture(image);
				if (texture.mainTexture != t)
				{				
					texture.mainTexture = t;					
				}				
								
				widg = texture;
			}
		}
		
		if (is_label)
		{
			SpotText label = gameObject.GetComponent<SpotText>();
			if (label == null)
			{
				label = gameObject.Add<SpotText>();
			}
			label.size = new Vector2(w * rW, h * rH);
		}
		
		
		float new_w = w * rW;
		float new_h = h * rH;
		
		widg.depth = (depth);
		
		// Labels keep their own width and height; only sprites and textures take the rounded size.
		ui_width = (int) Mathf.Round(new_w);
		ui_height = (int) Mathf.Round(new_h);
		if (!is_label)
		{
			widg.width = ui_width;
			widg.height = ui_height;		
		}
		
		Transform t2 = gameObject.transform;		
		widg.pivot = pivot;
		Vector2 pivot_offsest = widg.pivotOffset;		
		float new_x = x + dec_x;
		// y is negated because layout y grows downward. For example, x 100, y 50, w 200, h 100,
		// ratios of 1 and a centre pivot give (200, -100, -depth), the centre of the box.
		t2.localPosition = new Vector3(new_x * rW + pivot_offsest.x * new_w, -y * rH - (1 - pivot_offsest.y) * new_h, -depth);
		
		AnimLive al = gameObject.GetComponent<AnimLive>();
		if (al == null && !is_label)
		{
			// Scale absorbs the rounding: new_w 100.4 with ui_width 100 gives an x scale of 1.004.
			// Zero sizes skip this to avoid dividing by zero, and objects with AnimLive keep their
			// scale.
			if (ui_width != 0 && ui_height != 0 && new_w != 0 && new_h != 0)
			t2.localScale = new Vector3(new_w / ui_width, new_h / ui_height, 1);
		}
		if (!is_label)
		{
			
		}
		
		if (Application.isPlaying)
		{		
			UILabel label = gameObject.GetComponent<UILabel>();
			UISprite sprite = gameObject.GetComponent<UISprite>();
			UITexture texture = gameObject.GetComponent<UITexture>();
			if (!is_label && label)
			{
				Destroy(label);
			}
			if (is_label || !is_sprite && sprite)
			{
				Destroy(sprite);
			}
			if ((is_label || is_sprite) && texture)
			{
				Destroy(texture);
			}
		}
		// With debug on, a label also gets a UITexture that matches its box and pivot.
		if (!debug) return;
		
		if (is_label)
		{
			UITexture texture = gameObject.GetComponent<UITexture>();
			if (texture == null)
			{
				texture = gameObject.AddComponent<UITexture>();			
			}
			texture.pivot = widg.pivot;
			texture.width = ui_width;
			texture.height = ui_height;
		}
	}
		
	public Texture LoadTexture(string name)
	{		
		return root.FindTexture(name);
	}
	
	void LateUpdate()
	{		
		Init("LateUpdate");
	}
}
