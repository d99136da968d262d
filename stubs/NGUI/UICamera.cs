// Replacement for NGUI (outside UI library, not served by any registry): UICamera sends a touch or a drag to the nearest collider under it and lists what the drawing cameras show.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class Drawn
	{
		public UIWidget widget;
		public string name;
		public string content;
		public Rect rect;
		public override string ToString() { return name + " '" + content + "' " + rect; }
	}

	public static Vector2 lastTouchPosition;
	public LayerMask eventReceiverMask = -1;

	/// <summary>
	/// Registers itself as Engine's touch receiver when constructed, whereas NGUI's UICamera reads
	/// input itself each frame.
	/// </summary>
	public UICamera()
	{
		Engine.TouchHandler = Touch;
	}

	static bool Live(Behaviour b) { return b != null && b.enabled && b.gameObject.activeInHierarchy; }
	static bool InMask(int mask, GameObject g) { return (mask & (1 << g.layer)) != 0; }

	// screen bounds of a local rectangle (x, y = bottom left) at local depth z
	static Rect ScreenRect(Camera cam, Transform t, Rect r, float z)
	{
		Matrix4x4 m = t.localToWorldMatrix;
		float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
		for (int i = 0; i < 4; i++)
		{
			Vector3 w = m.MultiplyPoint3x4(new Vector3(i % 2 == 0 ? r.xMin : r.xMax, i < 2 ? r.yMin : r.yMax, z));
			Vector3 s = cam.WorldToScreenPoint(w);
			x0 = Mathf.Min(x0, s.x); y0 = Mathf.Min(y0, s.y);
			x1 = Mathf.Max(x1, s.x); y1 = Mathf.Max(y1, s.y);
		}
		return Rect.MinMaxRect(x0, y0, x1, y1);
	}

	static bool Inside(Vector2[] q, Vector2 p)
	{
		int pos = 0, neg = 0;
		for (int i = 0; i < 4; i++)
		{
			Vector2 a = q[i], b = q[(i + 1) % 4];
			float c = (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
			if (c > 0) pos++;
			if (c < 0) neg++;
		}
		return pos == 0 || neg == 0;
	}

	// the object of the nearest live collider under that screen point, or null
	static GameObject Hit(Vector2 screen)
	{
		lastTouchPosition = screen;
		BoxCollider best = null;
		float bestZ = float.MaxValue;
		BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
		foreach (UICamera uc in Object.FindObjectsOfType<UICamera>())
		{
			Camera cam = uc.GetComponent<Camera>();
			if (!Live(uc) || cam == null) continue;
			int mask = uc.eventReceiverMask;
			foreach (BoxCollider b in boxes)
			{
				if (b == null || !b.enabled || !b.gameObject.activeInHierarchy || !InMask(mask, b.gameObject)) continue;
				Vector3 c = b.center, h = b.size * 0.5f;
				if (h.x == 0 || h.y == 0) continue;
				Matrix4x4 m = b.transform.localToWorldMatrix;
				Vector2[] q = new Vector2[4];
				for (int i = 0; i < 4; i++)
				{
					float x = i == 0 || i == 3 ? -h.x : h.x, y = i < 2 ? -h.y : h.y;
					q[i] = cam.WorldToScreenPoint(m.MultiplyPoint3x4(new Vector3(c.x + x, c.y + y, c.z)));
				}
				if (!Inside(q, screen)) continue;
				float z = m.MultiplyPoint3x4(c).z - cam.transform.position.z;
				if (best == null || z < bestZ)
				{
					best = b;
					bestZ = z;
				}
			}
		}
		return best == null ? null : best.gameObject;
	}

	/// <summary>
	/// Press, release and click all arrive within this one call with no frame between, whereas NGUI
	/// sends them as input comes in over frames; each later message is skipped once the object is
	/// destroyed.
	/// </summary>
	public static void Touch(Vector2 screen)
	{
		GameObject g = Hit(screen);
		if (g == null) return;
		g.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		if (g) g.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (g) g.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	// A touch that moves dy screen pixels up (+) or down (-) over ten frames: the pressed object gets OnDrag (virtual pixels) each frame, then the release, no click.
	public static void Drag(Vector2 screen, float dy)
	{
		GameObject g = Hit(screen);
		if (g == null) return;
		UIRoot root = Object.FindObjectOfType<UIRoot>();
		float step = dy / 10 * (root == null ? 1 : root.activeHeight / (float)Screen.height);
		g.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		for (int i = 0; i < 10 && g; i++)
		{
			g.SendMessage("OnDrag", new Vector2(0, step), SendMessageOptions.DontRequireReceiver);
			Engine.Frame();
		}
		if (g) g.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}

	public static List<Drawn> ListDrawn()
	{
		List<Drawn> list = new List<Drawn>();
		UIWidget[] widgets = Object.FindObjectsOfType<UIWidget>();
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
		{
			if (!Live(cam) || !Live(cam.GetComponent<UICamera>()) || cam.cullingMask == 0) continue;
			foreach (UIWidget w in widgets)
			{
				if (!Live(w) || !InMask(cam.cullingMask, w.gameObject) || w.finalAlpha <= 0) continue;
				Rect r = ScreenRect(cam, w.transform, w.localRect, 0);
				bool shown = true;
				for (Transform t = w.transform; shown && t != null; t = t.parent)
				{
					UIPanel p = t.GetComponent<UIPanel>();
					Vector4 c = p == null ? Vector4.zero : p.baseClipRegion;
					if (c.z == 0 || c.w == 0) continue;
					Rect clip = ScreenRect(cam, t, new Rect(c.x - c.z / 2, c.y - c.w / 2, c.z, c.w), 0);
					shown = r.Overlaps(clip);
					r = Rect.MinMaxRect(Mathf.Max(r.xMin, clip.xMin), Mathf.Max(r.yMin, clip.yMin), Mathf.Min(r.xMax, clip.xMax), Mathf.Min(r.yMax, clip.yMax));
				}
				// at least half a pixel of it on the screen
				if (!shown || Mathf.Min(r.xMax, Screen.width) - Mathf.Max(r.xMin, 0) < 0.5f || Mathf.Min(r.yMax, Screen.height) - Mathf.Max(r.yMin, 0) < 0.5f) continue;
				UILabel l = w as UILabel;
				UISprite s = w as UISprite;
				UITexture x = w as UITexture;
				string content = l != null ? l.text : s != null ? s.spriteName : x != null && x.mainTexture != null ? x.mainTexture.name : "";
				list.Add(new Drawn { widget = w, name = w.gameObject.name, content = content, rect = r });
			}
		}
		return list.OrderByDescending(d => Mathf.Round(d.rect.yMax)).ThenBy(d => Mathf.Round(d.rect.xMin)).ThenBy(d => d.widget.depth).ToList();
	}
}
