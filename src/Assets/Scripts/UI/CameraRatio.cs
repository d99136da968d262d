/*
 * Forces the attached camera to a fixed aspect ratio on start.
 */
using UnityEngine;

public class CameraRatio : MonoBehaviour
{
	void Start ()
	{
		GetComponent<Camera>().aspect = 1.66666666f;
	}
}
