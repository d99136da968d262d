/*
 * Each frame places a star sprite at the target widget's local position and hides it while the
 * target's PSD_Layer is not visible. Otherwise it picks the face sprite from star, and scales it
 * by scale times the target's AnimLive appear value, or by scale alone when the target has no
 * AnimLive.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class StarFace : MonoBehaviour {

	public const int LOOSER = 0; // Tristesse
	public const int NEAR_LOOSER = 1; // Contente
	public const int OK = 2; // Drole
	public const int NEAR_WINNER = 3; // Cool
	public const int WINNER = 4; // Très content

	public UIWidget target;

	public UISprite me;
	
	public UIAtlas atlas;
	public int star;
	public float rotation=0;
	public bool scale_from_size=false;
	public float scale=0.5f;

	/// <summary>
	/// star indexes this array, so it must stay within 0 to 4, like the constants above.
	/// </summary>
	private string[] star_names = new string[] {
		"common_star_face1",
		"common_star_face2",
		"common_star_face3",
		"common_star_face4",
		"common_star_face5",
	};
	
	// Use this for initialization
	void Start() {
		me = SuckLess.Get<UISprite>(gameObject);
		me.atlas=atlas;
		me.depth=100;
		me.width=112;
		me.height=100;
	}
	
	// Update is called once per frame
	void Update() {
		PSD_Layer layer = SuckLess.Get<PSD_Layer>(target.gameObject);
		if (!layer.is_visible) {
			me.alpha=0;
			return;
		}
		me.alpha=1;
		me.spriteName=star_names[star];
		Vector2 pos=Vector2.zero;

		pos+=(Vector2)(target.transform.localPosition);
		me.transform.localPosition=new Vector3(pos.x, pos.y, -100);
		
		float appear_scale=1;
		AnimLive animLive = target.gameObject.GetComponent<AnimLive>();
		if (animLive!=null)
			appear_scale = animLive.appear;
		// With scale 0.5 and appear 0.5, the sprite ends at a uniform 0.25.
		me.transform.localScale = scale*appear_scale*new Vector3(1,1,1);
		me.transform.localRotation = Quaternion.Euler(0, 0, rotation);
	}
}
