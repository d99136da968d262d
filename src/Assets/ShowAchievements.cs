/*
 * Queues achievement titles and shows them one at a time as a popup on the panel found under the
 * "Camera" child. Show pushes a title onto a stack. Once no popup is running, Update pops the
 * newest title and starts DoShow. DoShow fades the panel in while sliding the popup into place,
 * holds it, fades out and destroys it. The showing_achievement flag, set and cleared only in
 * DoShow, keeps popups from overlapping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowAchievements : MonoBehaviour {
	public static ShowAchievements I;

	public ShowAchievements() {
		I=this;
	}

	private Stack<string> stack;
	private const float anim_time=0.5f;
	private const float wait_before=1f;
	private const float waiting_time=2f;
	private bool showing_achievement;
	public GameObject prefab_achievement;
	UIPanel panel;

	bool started=false;

	/// <summary>
	/// Update also calls this, so the started guard makes it run once and the stack exists
	/// whichever method Unity calls first.
	/// </summary>
	void Start() {
		if (started) return;
		started=true;
		stack = new Stack<string>();
		showing_achievement=false;
		panel=SuckLess.Get<UIPanel>(SuckLess.Get(gameObject, "Camera"), "Panel");
	}

	IEnumerator DoShow(string txt) {
		showing_achievement=true;
		yield return new WaitForSeconds(wait_before);
		GameObject go = Instantiate(prefab_achievement);
		go.transform.parent=panel.transform;
		go.transform.localScale=new Vector3(0.4f, 0.4f, 1);
		float d=5;

		// While the promo popup is showing, every position in this coroutine sits 85 units lower.
		if (Automata.I.popupPromo != null && Automata.I.popupPromo.isShow)
			go.transform.localPosition=new Vector3(d, - d - 3*d - 85, d);
		else
			go.transform.localPosition=new Vector3(d, - d - 3*d, d);
		Extend_Sound.P(MakeSound.I.sfx_menu_havefun);


		// Texts
		SuckLess.Get<UILabel>(go, "lbl_achiev_unlock").text=TextManager.translate["has_unlock"];
		SuckLess.Get<UILabel>(go, "lbl_achiev_title").text=SuckLess.IsEmpty(txt) ? "no text?" : txt;

		// Show
		float t0=Time.time;
		float t;
		// t goes from 0 to 1 over anim_time, and u = 1-(1-t)^2 eases out. For example, t=0.5 gives
		// u=0.75, so with d=5 the y goes from -20 to -8.75 on its way to -5.
		while((t=(Time.time-t0)/anim_time)<1) {
			float u = 1-(1-t)*(1-t); // ease out
			panel.alpha=u;
			if (Automata.I.popupPromo != null && Automata.I.popupPromo.isShow)
				go.transform.localPosition=new Vector3(d, -d-3*d*(1-u) - 85, d);
			else
				go.transform.localPosition=new Vector3(d, -d
				                                       -3*d*(1-u), d);
			yield return null;
		}
		panel.alpha=1;

		if (Automata.I.popupPromo != null && Automata.I.popupPromo.isShow)
			go.transform.localPosition=new Vector3(d, -d - 85, d);
		else
			go.transform.localPosition=new Vector3(d, -d, d);

		yield return new WaitForSeconds(waiting_time);


		// Hide
		t0=Time.time;
		while((t=(Time.time-t0)/anim_time)<1) {
			// The alpha is set on the whole panel, not just this popup, so everything else on the
			// panel fades with it.
			panel.alpha=1-t;
			yield return null;
		}
		panel.alpha=0;
		
		Destroy(go);
		showing_achievement=false;
	}
	
	
	void Update() {
		Start();
		if (showing_achievement) return;
		if (stack.Count==0) return;
		StartCoroutine(DoShow(stack.Pop())); // show the last achievement won
	}

	public void Show(string txt) {
		stack.Push(txt);
	}
}
