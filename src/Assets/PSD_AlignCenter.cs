/*
 * Holds a public array of UI widgets and has no behaviour.
 */
using UnityEngine;

public class PSD_AlignCenter : MonoBehaviour {

	public UIWidget[] all;
}
