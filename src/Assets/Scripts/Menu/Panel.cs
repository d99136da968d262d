/*
 * Each frame sizes a panel to half the screen width minus space and places it below the HUD. It
 * copies that size to the clip region, the collider and the Contents screen.
 */
using UnityEngine;

public class Panel : MonoBehaviour
{
	public bool side = false;
	public Vector3 localPosition;
	public static float space = 2F;

	void Update()
	{
		float hud_a = HUD.I.height;
		float hud_h = SpotUI.height - hud_a;
		float max_w = SpotUI.width / 2F - space;
		float max_x = max_w / 2F;
		float max_y = hud_h / 2F;
		// For example, a SpotUI.width of 100 gives max_w 48, so a side panel sits at 0 and the
		// other at 52, leaving 4 between them.
		float local_x = side ? 0F : SpotUI.width - max_w;
		transform.localPosition = localPosition = new Vector3(local_x, -hud_a, 0F);
		var panel = gameObject.Get<UIPanel>();
		panel.baseClipRegion = new Vector4(max_x, -max_y, max_w, hud_h);
		var box = gameObject.Get<BoxCollider>();
		box.center = new Vector3(max_x, -max_y, 0F);
		box.size = new Vector3(max_w, hud_h, 1);
		var content = gameObject.Get<PSD_Import>("Contents");
		content.real_screen = content.screen = new Vector2(max_w, hud_h);
	}
}
