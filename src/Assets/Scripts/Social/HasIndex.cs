/*
 * Holds an integer index for its GameObject, starting at -1.
 */
using UnityEngine;

public class HasIndex : MonoBehaviour
{
	public int index = -1;
}
