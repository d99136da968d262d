/*
 * Exposes a UIFont through I, which every constructed instance overwrites with itself.
 */
using UnityEngine;

public class FontRef : MonoBehaviour
{
	public static FontRef I;
	public UIFont font;
	
	public FontRef()
	{
		I = this;
	}
}
