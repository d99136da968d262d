/*
 * On the first Update, sizes this object's BoxCollider from its UI top-left and UI size, plus
 * border.
 */
using UnityEngine;

public class ColliderSizeChildren : MonoBehaviour
{
	public bool debug;
	public bool computed;
	public Vector2 border = Vector2.zero;

	void Start()
	{

	}

	void Update()
	{
		if (computed)
			return;
		// Set before Compute, so a missing value leaves the collider unchanged for good.
		computed = true;
		Compute();
	}

	void Compute()
	{
		Vector2? top_left = gameObject.TopLeft();
		if (!top_left.HasValue)
			return;
		Vector2? size_ = gameObject.UISize(debug);
		if (!size_.HasValue)
			return;
		BoxCollider box = SuckLess.Get<BoxCollider>(gameObject);
		Vector2 size = size_.Value;
		Vector2 center = top_left.Value;
		box.size = new Vector3(size.x + border.x, size.y + border.y, 1f);
		// Top-left (0,0) with size 100×40 gives a centre of (50,-20).
		box.center = new Vector3(center.x+box.size.x/2, center.y-box.size.y/2, 1f);
	}
}
