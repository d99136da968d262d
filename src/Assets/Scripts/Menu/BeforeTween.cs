/*
 * Fires Run once, on the first frame a Tween exists here, then removes itself.
 */
using System;
using UnityEngine;

public class BeforeTween : MonoBehaviour
{
	public event Action Run = () => {};

	void Update ()
	{
		if (gameObject.GetComponent<Tween>() == null)
			return;

		Run();
		Destroy(this);
	}
}
