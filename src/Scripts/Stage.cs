/*
 * Base class for a screen that fades the Panel under its Camera in on enter and out on leave. Each
 * call adds a new Tween lasting ANIM_TIME.
 */
using UnityEngine;

public class Stage : MonoBehaviour
{
	// === CONSTS ===
	public const float ANIM_TIME = .4F;

	// === CALLBACKS ===
	public virtual void OnEnter()
	{
		// Finds the child "Camera", then its "Panel" UIPanel.
		UIPanel panel = SuckLess.Get<UIPanel>(SuckLess.Get(gameObject, "Camera"), "Panel");
		Tween tween = gameObject.Add<Tween>();
		tween.Length = ANIM_TIME;
		tween.Run += delegate(float t) { panel.alpha = t; };
		tween.Init();
	}
	public virtual void OnLeave()
	{
		UIPanel panel = SuckLess.Get<UIPanel>(SuckLess.Get(gameObject, "Camera"), "Panel");
		Tween tween = gameObject.Add<Tween>();
		tween.Length = ANIM_TIME;
		// Uses 1 - t, the reverse of OnEnter's fade.
		tween.Run += delegate(float t) { panel.alpha = 1 - t; };
		tween.Init();
	}
    public virtual void OnClosePopup() { }
}
