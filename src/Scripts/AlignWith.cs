/*
 * Copies target's local position onto this object every frame; target must be assigned.
 */
using UnityEngine;

public class AlignWith : MonoBehaviour
{
	public GameObject target;

	void Start()
	{

	}

	void Update()
	{
		transform.localPosition = target.transform.localPosition;
	}
}
