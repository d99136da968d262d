/*
 * Fires Run once, after a Tween on this object has appeared and later disappeared.
 */
using System;
using UnityEngine;

public class AfterTween : MonoBehaviour
{
	public event Action Run = () => {};
	public bool init = false;

	void Update ()
	{
		if (! init)
		{
			if (gameObject.GetComponent<Tween>() != null)
				init = true;
			// Arms only after a Tween has been seen.
			return;
		}

		if (gameObject.GetComponent<Tween>() == null)
		{
			Run();
			Destroy(this);
		}
	}
}
