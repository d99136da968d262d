/*
 * Each frame, keeps this widget over panel p, offset by align and sized to p's clip region plus
 * border on every side, and copies this widget's rotation onto p.
 */
using UnityEngine;

public class OverWidget : MonoBehaviour
{
	public UIPanel p;
	public Vector2 align = Vector2.zero;
	public Vector2 border = new Vector2(20,20);
	UIWidget s;
	public float z = -300;

	void Start ()
	{
		s = SuckLess.Get<UIWidget>(gameObject);
	}

	void Update ()
	{
		Vector4 r = p.baseClipRegion;

		transform.localPosition = p.transform.localPosition + (Vector3) align;
		s.width = (int)(r.z + 2 * border.x);
		s.height = (int)(r.w + 2 * border.y);
		p.transform.localRotation = transform.localRotation;

	}
}
