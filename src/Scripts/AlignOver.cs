/*
 * Every frame, even in the editor, centres this object's local x and y on the midpoint of target's
 * corners plus decalage, keeping z; a missing corner counts as zero.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class AlignOver : MonoBehaviour
{
	public GameObject target;
	public Vector2 decalage;

	void Update()
	{
		Func<Vector2?, Vector2> f = (corner) =>
			corner.HasValue ? corner.Value : Vector2.zero;
		Vector2 top_left = f(target.TopLeft());
		Vector2 bottom_right = f(target.BottomRight());

		Vector2 mid_point = 0.5f * (top_left + bottom_right);
		mid_point += decalage;

		Vector3 lp = transform.localPosition;
		lp.x = mid_point.x;
		lp.y = mid_point.y;
		transform.localPosition = lp;
	}
}
