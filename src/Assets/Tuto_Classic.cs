/*
 * Runs a tutorial hint during play. Once shouldStart is set, Init picks the InGame.I.toFind object
 * whose scaled centre is nearest a reference point. Update then pulses a pointer and a ring sprite
 * over that object until it appears in found_targets, and at that point turns off the Tuto
 * preference.
 */
using UnityEngine;

public class Tuto_Classic : MonoBehaviour {

	public bool shouldStart=false;
	public bool running=false;
	public GameObject pointer;
	public GameObject toFind;
	public GameObject found;
	public Vector3 target;

	// Use this for initialization
	void Start() {
		Hide();
	}

	void Init() {
		if (running && toFind!=null) return;
		running=true;

		toFind=null;
		float delta=1000000;
		target=Vector3.zero;
		Vector3 scale = SuckLess.Get<UIPanel>(SuckLess.Get(InGame.I.gameObject, "Camera"), "Panel").transform.lossyScale;
		// The reference point is the InGame local position offset by half the SpotUI size, scaled
		// by the panel's world scale.
		Vector3 myPos = InGame.I.transform.localPosition+new Vector3(scale.x*SpotUI.width/2, scale.y*SpotUI.height/2, 1 /* deep */);
		foreach (GameObject go in InGame.I.toFind) {
			Vector2 size=  SuckLess.InvY(Extend_UIWidget.UISize(go).Value);
			size.Scale((Vector2)go.transform.lossyScale);
			Vector3 pos = go.transform.position;
			pos=pos + (Vector3)(0.5f * size);
			float d = (myPos-pos).sqrMagnitude;
			if (d<delta) {
				delta=d;
				target=pos;
				toFind=go;
			}
		}
	}

	public bool Found() {
		foreach (GameObject go in InGame.I.found_targets) {
			if (go==toFind) return true;
		}
		return false;
	}

	public void Hide() {
		SuckLess.Get<UISprite>(pointer).alpha=0;
		SuckLess.Get<UISprite>(found).alpha=0;
	}

	// Update is called once per frame
	void Update() {
		// The hint stays hidden outside the ingame state, during the first half second, when the
		// tutorial preference is off, or while a popup is open.
		if (Automata.I.current!=Main.ingame || (HUD.I.TimeUsed()<0.5f) ||  !Pref.I.Tuto.Value || Automata.I.popup!=null) {
			Hide();
			return;
		}
		if (! shouldStart) return;
		
		Init();
		
		if (Found()) {
			Pref.I.Tuto.Value=false;
			Hide();
			return;
		}

		// Init pointers
		pointer.transform.localScale=new Vector3(0.3f, 0.3f, 0.3f);
		UISprite ptr=SuckLess.Get<UISprite>(pointer);
		// t_rot swings between 0 and 1, so the pointer alpha moves between 1 and 0.5 and its
		// rotation between 135 and 105 degrees.
		float t_rot=0.5f*(1+Mathf.Sin(Time.time*1.5f));
		float alpha=ptr.alpha=1-0.5f*t_rot;
		Vector3 tgSize=pointer.transform.localScale;
		tgSize.x*=ptr.width;
		tgSize.y*=ptr.height;
		float ptr_dst = 0.45f;
		Vector3 direction = new Vector3(ptr_dst, -ptr_dst,ptr_dst);
		pointer.transform.position=target + direction;
		pointer.transform.localRotation=Quaternion.Euler(0, 0, 135-30*t_rot);
		
		// target
		float rot_amp = 0.4f;
		t_rot=rot_amp * t_rot + 0.2f;
		found.transform.localScale=new Vector3(1,1,1);
		found.transform.position=target;
		SuckLess.Get<UISprite>(found).alpha=alpha;
		// After remapping t_rot to 0.2..0.6, the ring scales between 1.8 and 1.4.
		found.transform.localScale=new Vector3(2-t_rot, 2-t_rot,1);
	}
}
