// Replacement for NGUI (outside UI library, not served by any registry): UIRoot scaling, TweenPosition, UIDragObject (moved by UICamera's drag) and NGUITools.SetLayer, written from the game's calls.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	// virtual pixels that fill the screen's height (cameras below have orthographicSize 1)
	public int activeHeight = 640;

	void Start() { Update(); }

	void Update()
	{
		float s = 2f / activeHeight;
		transform.localScale = new Vector3(s, s, s);
	}
}

public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1;
	public float delay;
	float factor, direction = 1, wait;

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }

	void Play(float dir)
	{
		direction = dir;
		wait = delay;
		enabled = true;
	}

	void Update()
	{
		float dt = Time.deltaTime;
		if (wait > 0)
		{
			wait -= dt;
			if (wait > 0) return;
			dt = -wait;
		}
		factor = Mathf.Clamp01(factor + direction * (duration > 0 ? dt / duration : 1));
		transform.localPosition = Vector3.Lerp(from, to, factor);
		if (factor == (direction > 0 ? 1 : 0)) enabled = false;
	}
}

public class UIDragObject : MonoBehaviour
{
	public bool restrictWithinPanel;

	// Moves by the drag; with restrictWithinPanel its collider's area stays inside the parent panel's clip region, or covers it when larger.
	void OnDrag(Vector2 delta)
	{
		// There is no momentum or spring here, so the object stops where the drag leaves it.
		// NGUI's UIDragObject by default keeps moving and springs back.
		Vector3 p = transform.localPosition + new Vector3(delta.x, delta.y, 0);
		UIPanel panel = transform.parent == null ? null : transform.parent.GetComponent<UIPanel>();
		BoxCollider box = GetComponent<BoxCollider>();
		if (restrictWithinPanel && panel != null && box != null)
		{
			Vector4 c = panel.baseClipRegion;
			p.x = Keep(p.x, box.center.x, Mathf.Abs(box.size.x), c.x, c.z);
			p.y = Keep(p.y, box.center.y, Mathf.Abs(box.size.y), c.y, c.w);
		}
		transform.localPosition = p;
	}

	static float Keep(float at, float center, float size, float clip, float clipSize)
	{
		float low = clip - clipSize / 2 + size / 2 - center, high = clip + clipSize / 2 - size / 2 - center;
		return Mathf.Max(Mathf.Min(low, high), Mathf.Min(at, Mathf.Max(low, high)));
	}
}

public static class NGUITools
{
	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform c in go.transform)
			SetLayer(c.gameObject, layer);
	}
}
