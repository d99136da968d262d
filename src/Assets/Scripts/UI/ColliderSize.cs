/*
 * Each frame, sizes the BoxCollider to its UIWidget and centres it on the widget for any pivot: a
 * top-left pivot (0,1) at 100 by 40 gives centre (50, -20, z).
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ColliderSize : MonoBehaviour
{
	public float depth = 100;
	public float z = -50;

	void Update ()
	{
		UIWidget s = SuckLess.Get<UIWidget>(gameObject);
		BoxCollider c = SuckLess.Get<BoxCollider>(gameObject);
		
		float offx = s.pivotOffset.x;
		float offy = 1 - s.pivotOffset.y;
		float pivot = .5f;
		c.size = new Vector3(s.width, s.height, depth);
		c.center = new Vector3(+s.width*(-pivot + (1 - offx)), -s.height*(-pivot + (1 - offy)), z);
	}
}
