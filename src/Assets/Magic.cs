/*
 * Exposes the most recently constructed Magic as I, with a public pressing flag.
 */
using UnityEngine;

public class Magic : MonoBehaviour
{
	public static Magic I;
	public bool pressing;

	public Magic() { I = this; }
}
