// Replacement for NGUI (outside UI library, not served by any registry): widgets (sprite, label, texture), panels, atlas and font, written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public int width = 100;
	public int height = 100;
	public int depth;
	public Pivot pivot = Pivot.Center;
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}

	// (0,0) = bottom left, (1,1) = top right, as the pivot's place on the widget
	public Vector2 pivotOffset
	{
		get { int i = (int)pivot; return new Vector2((i % 3) * 0.5f, 1 - (i / 3) * 0.5f); }
	}

	// alpha times the alpha of every panel above (own object included)
	internal float finalAlpha
	{
		get
		{
			float a = alpha;
			for (Transform t = transform; t != null; t = t.parent)
			{
				UIPanel p = t.GetComponent<UIPanel>();
				if (p != null) a *= p.alpha;
			}
			return a;
		}
	}

	// the drawn area in the widget's local space: x, y = bottom left
	internal virtual Rect localRect
	{
		get { Vector2 o = pivotOffset; return new Rect(-o.x * width, -o.y * height, width, height); }
	}
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }
	/// <summary>
	/// Only the two straight fills exist here. NGUI also has radial fills (Radial90, Radial180,
	/// Radial360).
	/// </summary>
	public enum FillDirection { Horizontal, Vertical }

	public Type type;
	public FillDirection fillDirection;
	public float fillAmount = 1;
	public bool invert;

	internal override Rect localRect
	{
		get
		{
			Rect r = base.localRect;
			if (type != Type.Filled) return r;
			float f = Mathf.Clamp01(fillAmount);
			if (fillDirection == FillDirection.Horizontal)
			{
				if (invert) r.x += r.width * (1 - f);
				r.width *= f;
			}
			else
			{
				if (invert) r.y += r.height * (1 - f);
				r.height *= f;
			}
			return r;
		}
	}
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
	public Rect uvRect = new Rect(0, 0, 1, 1);
}

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont bitmapFont;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
	// center x, y and size x, y in the panel's local space; a zero size clips nothing
	public Vector4 baseClipRegion;
}

public class UISpriteData
{
	public string name;
	public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData AddSprite(string name, int width = 0, int height = 0)
	{
		UISpriteData s = new UISpriteData { name = name, width = width, height = height };
		spriteList.Add(s);
		return s;
	}

	public UISpriteData GetSprite(string name)
	{
		foreach (UISpriteData s in spriteList)
			if (s.name == name) return s;
		return null;
	}
}

public class UIFont : MonoBehaviour
{
}
