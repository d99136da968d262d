/*
 * Copies the transform's local position into pos in both Update and LateUpdate every frame.
 */
using UnityEngine;

public class ObserveTransform : MonoBehaviour
{
	Vector3 pos;
	Vector3 scale;
	void Update()
	{
		Vector3 w = transform.localPosition;
		if (w != pos)
		{
			pos = w;
		}
	}
	void LateUpdate()
	{
		Vector3 w = transform.localPosition;
		if (w != pos)
		{
			pos = w;
		}
	}
}
