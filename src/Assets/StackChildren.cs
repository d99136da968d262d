/*
 * Lays out the child widgets in a downward column and fits the BoxCollider around them. Setting
 * refresh triggers a single Refresh on the next Update.
 */
using UnityEngine;

public class StackChildren : MonoBehaviour {

	BoxCollider box;
	public bool refresh;
	public UIDragObject drag;
	public float space = 10;

	void Start() {
		box=SuckLess.Get<BoxCollider>(gameObject);
	}

	void Update() {
		if (!refresh) return;
		refresh=false;
		Refresh();
	}

	/// <summary>
	/// For example, with space 10 and child heights 20 and 30, the first child keeps its y and the
	/// second goes to -30. y ends at -70, so the collider is 60 high and centred at -30.
	/// </summary>
	public void Refresh() {
		int c=0;
		float y=0;
		float xMin=100000, xMax=0;
		foreach (Transform child in transform) {
			GameObject go = child.gameObject;
			Vector2? origin=Extend_UIWidget.TopLeft(go);
			Vector2? size=Extend_UIWidget.UISize(go);
			if (size==null) continue;
			Vector2 s=size.Value;
			if (c!=0)
				child.localPosition=SuckLess.WithY(child.localPosition, y);
			y-=s.y+space;
			c++;
			float x=(origin==null) ? 0 : origin.Value.x;
			if (x<xMin)
				xMin=x;
			if (s.x>xMax)
				xMax=s.x;
		}
		Vector3 collSize = box.size;
		Vector3 collCenter = box.center;
		collSize.x=xMax;
		collSize.y=-y-space;
		collCenter.x=xMin+xMax/2;
		collCenter.y=(y+space)/2;

		box.size=collSize;
		box.center=collCenter;

		drag.restrictWithinPanel=true;
	}
}
