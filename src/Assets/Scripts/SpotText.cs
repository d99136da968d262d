/*
 * Stores a size, and when one is set copies it, rounded, into the width and height of a UILabel on
 * the same object.
 */
using UnityEngine;

public class SpotText : MonoBehaviour
{
	Vector2 _size;
	public Vector2 size
	{
		get { return _size; }
		set
		{
			_size = value;
			UILabel label = GetComponent<UILabel>();
			if (label == null) return;
			// Values are rounded before the cast: (120.6, 40.4) becomes 121 × 40.
			label.width = (int) Mathf.Round(value.x);
			label.height = (int) Mathf.Round(value.y);
		}
	}
}
