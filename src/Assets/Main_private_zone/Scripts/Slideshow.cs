/*
 * Shows one child at a time and fits it onto a target PSD_Layer's position, scale and size.
 * Refresh raises a flag; the next Update starts DoRefresh, which after 0.1 s re-collects the
 * children and jumps to the first one. SetCurrent wraps the index, plays a direction sound,
 * deactivates every child and activates and aligns the chosen one, and Update re-aligns the
 * current child every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Slideshow : MonoBehaviour {
	public PSD_Layer target;
	public List<Transform> children;
	/// <summary>
	/// -1 means no slide is chosen; DoRefresh resets it to -1 so that SetCurrent(0, 0) isn't
	/// skipped by the equality check.
	/// </summary>
	public int current=-1;
	public bool should_refresh = true;
	
	public void Refresh() {
		should_refresh=true;
	}
	public void ForceRefresh() {
		if(!should_refresh) {
			return ;
		}
		should_refresh=false;
		StartCoroutine(DoRefresh());
	}

	IEnumerator DoRefresh() {
		yield return new WaitForSeconds(0.1f);
		children = new List<Transform>();
		foreach(Transform child in transform) {
			children.Add(child);
		}
		current=-1;
		SetCurrent(0, 0);

	}

	void Update() {
		ForceRefresh();
		AlignCurrent();
	}


	public void Visible(bool b) {
		// Only changes alpha on UITexture or UISprite components, leaving the active states alone.
		float val = b? 1 : 0;
		foreach(Transform t in children) {
			if(t) {
				UITexture p = t.gameObject.GetComponent<UITexture>();
				UISprite q = t.gameObject.GetComponent<UISprite>();
				if(p!=null) {
					p.alpha=val;
				}
				if(q!=null) {
					q.alpha=val;
				}
			}
		}
	}

	void Start() {
		Refresh();
		Inactive();
		SetCurrent(0,0);
		StartCoroutine(DoAlign());
	}

	IEnumerator DoAlign() {
		// Waits until a refresh has collected at least one child.
		while(children==null || children.Count==0) {
			yield return null;
		}
		AlignImage(children[0]);
	}

	void Inactive() {
		foreach(Transform child in children) {
			child.gameObject.SetActive(false);
		}
	}

	public void Next() {
		SetCurrent(current+1, 1);
	}

	public void Prev() {
		SetCurrent(current-1, -1);
	}

	public int GetCurrent() {
		return current;
	}

	public void SetCurrent(int c, int dc) {
		int n=children.Count;
		if(n==0) {
			return;
		}
		// Wraps in both directions: with 4 children, -1 becomes 3 and 4 becomes 0.
		c%=n;
		if(c<0) {
			c+=n;
		}
		// Choosing the current slide again does nothing, and a dc of 0 changes the slide silently.
		if(current==c) {
			return;
		}
		current=c;
		if(dc>0) {
			MakeSound.I.sfx_menu_nextimage.P();
		} else if(dc<0) {
			MakeSound.I.sfx_menu_previmage.P();
		}
		Inactive();
		Transform child = children[c];
		child.gameObject.SetActive(true);
		AlignImage(child);
	}

	public void AlignCurrent() {
		if(current>=0 && current<children.Count) {
			AlignImage(children[current]);
		}
	}

	public void AlignImage(Transform focus) {
		if(!focus) {
			return;
		}
		// The local position is reset even without a target, and with one the child takes its
		// world position, scale and widget size.
		focus.localPosition = Vector3.zero;
		if(target==null) {
			return;
		}
		focus.transform.position = target.transform.position;
		focus.transform.localScale = target.transform.localScale;
		
		UIWidget widget = focus.gameObject.Get<UIWidget>();
		widget.width=target.ui_width;
		widget.height=target.ui_height;
	}
}
