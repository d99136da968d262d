/*
 * Sets the sprite's alpha to 0 every frame, so it stays hidden whatever other code sets.
 */
using UnityEngine;

public class ForceAlpha : MonoBehaviour
{
	void Update()
	{
		UISprite sprite = SuckLess.Get<UISprite>(gameObject);
		sprite.alpha = 0;
	}
}
