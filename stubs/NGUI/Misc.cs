// Replacement for NGUI (outside UI library, not served by any registry): UIRoot scaling, TweenPosition, UIDragObject and NGUITools.SetLayer, written from the game's calls.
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
