/*
 * Extension methods that give NGUI widget corners in parent-local space, with y pointing up. A
 * single widget's corner comes from its localPosition, pivotOffset, width, height and localScale.
 * The GameObject overloads use the object's own widget when it has one. Otherwise they recurse
 * into the children, multiply each child corner by this object's localScale, and keep the
 * outermost values: smallest x and largest y for top-left, largest x and smallest y for
 * bottom-right. The array overloads merge widget corners the same way without scaling, and UISize
 * subtracts one corner from the other.
 */
using UnityEngine;

public static class Extend_UIWidget
{
	public static Vector2 TopLeft(this UIWidget w, bool debug = false)
	{
		float offset_x = 0;
		float offset_y = 0;
		Transform t = w.transform;
		Vector3 pos = t.localPosition;
		Vector3 scale = t.localScale;
		Vector2 pivot_offsest = w.pivotOffset;
		// Example: a centre pivot (0.5, 0.5), position (10, 20), scale 1 and size 100 x 40 give
		// offsets -0.5 and 0.5, so the corner is (-40, 40).
		offset_x = 0 - pivot_offsest.x;
		offset_y = 1 - pivot_offsest.y;
		Vector2 v = new Vector2(pos.x + offset_x * scale.x * w.width, pos.y + offset_y * scale.y * w.height);
		if (debug)
		{
			Debug.Log("TL vec: " + v + " [w=" + w.width + ",h=" + w.height+"] " + pivot_offsest);
		}
		return v;		
    }
	public static Vector2 BottomRight(this UIWidget w, bool debug = false)
	{
		float offset_x = 0;
		float offset_y = 0;
		Transform t = w.transform;
		Vector3 pos = t.localPosition;
		Vector3 scale = t.localScale;
		Vector2 pivot_offsest = w.pivotOffset;
		// With the same example the offsets are 0.5 and -0.5, giving (60, 0).
		offset_x = 1 - pivot_offsest.x;
		offset_y = 0 - pivot_offsest.y;
		Vector2 v = new Vector2(pos.x + offset_x * scale.x * w.width, pos.y + offset_y * scale.y * w.height);
		if (debug)
		{
			Debug.Log("BR vec: " + v + " [w=" + w.width + ",h=" + w.height+"] " + pivot_offsest);
		}
		return v;
	}
	public static Vector2 UISize(this UIWidget w)
	{
		// Uses size only; position and pivot play no part.
		return new Vector2(w.transform.localScale.x * w.width, w.transform.localScale.y * w.height);
	}
	
	
	public static Vector2? TopLeft(this GameObject g)
	{
		UIWidget w = g.GetComponent<UIWidget>();
		// A widget on the object ends the search, and its children are not visited.
		if (w != null)
		{
			return w.TopLeft();
		}
		
		Vector3 scale = g.transform.localScale;
		Vector2? r = null;
		foreach (Transform c in g.transform)
		{
			Vector2? opt = c.gameObject.TopLeft();
			if (!opt.HasValue) continue;
			if (!r.HasValue)
			{
				r = new Vector2(opt.Value.x * scale.x, opt.Value.y * scale.y);
				continue;
			}
			
			Vector2 t = opt.Value;
			t.x *= scale.x;
			t.y *= scale.y;
			
			Vector2 cur = r.Value;
			cur.x = Mathf.Min(cur.x,t.x);
			cur.y = Mathf.Max(cur.y,t.y);
			r = cur;			
		}		
		// Null when no descendant carries a UIWidget.
		return r;
	}
	
	public static Vector2? BottomRight(this GameObject g)
	{
		UIWidget w = g.GetComponent<UIWidget>();
		if (w != null)
		{
			return w.BottomRight();
		}
		
		Vector3 scale = g.transform.localScale;
		Vector2? r = null;
		foreach (Transform c in g.transform)
		{
			Vector2? opt = c.gameObject.BottomRight();
			if (!opt.HasValue) continue;
			if (!r.HasValue)
			{
				r = new Vector2(opt.Value.x * scale.x, opt.Value.y * scale.y);
				continue;
			}
			
			Vector2 t = opt.Value;			
			t.x *= scale.x;
			t.y *= scale.y;
			Vector2 cur = r.Value;			
			cur.x = Mathf.Max(cur.x,t.x);
			cur.y = Mathf.Min(cur.y,t.y);
			r = cur;			
		}		
		return r;
	}
	
	public static Vector2? UISize(this GameObject g, bool debug = false)
	{
		Vector2? topleft = g.TopLeft();
		Vector2? bottomright = g.BottomRight();
		if (!topleft.HasValue) return null;
		if (!bottomright.HasValue) return null;
		if (debug)
		{
			Debug.Log("topleft: " + topleft);
			Debug.Log("bottomright: " + bottomright);
		}
		Vector2 topleft2 = topleft.Value;
		Vector2 bottomright2 = bottomright.Value;
		// Height is top minus bottom because y grows upward; the example corners above give (100,
		// 40).
		return new Vector2(bottomright2.x - topleft2.x, topleft2.y - bottomright2.y);
	}
	
	public static Vector2? UISize(this UIWidget[] gs, bool debug = false)
	{
		Vector2? topleft = gs.TopLeft(debug);
		Vector2? bottomright = gs.BottomRight(debug);
		if (debug)
		{
			Debug.Log("topleft: " + topleft);
			Debug.Log("bottomright: " + bottomright);
		}
		// An empty array leaves both corners null, so the result is null.
		if (!topleft.HasValue) return null;
		if (!bottomright.HasValue) return null;
		Vector2 topleft2 = topleft.Value;
		Vector2 bottomright2 = bottomright.Value;
		return new Vector2(bottomright2.x - topleft2.x, topleft2.y - bottomright2.y);
	}

	public static Vector2? TopLeft(this UIWidget[] gs, bool debug = false)
	{
		Vector2? v = null;		
		foreach (UIWidget w in gs)
		{			
			Vector2 opt = w.TopLeft(debug);
			if (!v.HasValue)
			{
				v = opt;
			}
			else
			{
				Vector2 t = v.Value;
				t.x = Mathf.Min(t.x, opt.x);
				t.y = Mathf.Max(t.y, opt.y);
				v = t;
			}
		}
		if (!v.HasValue) return null;
		return v.Value;
	}

	public static Vector2? BottomRight(this UIWidget[] gs, bool debug = false)
	{
		Vector2? v = null;		
		foreach (UIWidget w in gs)
		{			
			Vector2 opt = w.BottomRight(debug);
			if (!v.HasValue)
			{
				v = opt;
			}
			else
			{
				Vector2 t = v.Value;				
				t.x = Mathf.Max(t.x, opt.x);
				t.y = Mathf.Min(t.y, opt.y);
				v = t;
			}
		}
		if (!v.HasValue) return null;
		return v.Value;
	}

}
