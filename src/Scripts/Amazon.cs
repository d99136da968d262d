/*
 * IS_AMAZON is always false, so the first Update removes only this component and keeps its object.
 */
using UnityEngine;

public class Amazon : MonoBehaviour
{
	public static bool IS_AMAZON { get { return false; } }

	public void Update()
	{
		if(!IS_AMAZON)
		{
			GameObject.Destroy(this);
			return;
		}
		GameObject.Destroy(this.gameObject);
	}
}
