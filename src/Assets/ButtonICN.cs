/*
 * Lays out the ICN sprite at the origin and the LBL label 100 units right, then resizes a collider
 * each frame to span both.
 */
using UnityEngine;

public class ButtonICN : MonoBehaviour {

    UILabel    lbl;
    UISprite   icn;
    BoxCollider box;
    float space = 100;

    void Start(){
        icn = SuckLess.Get<UISprite>(gameObject, "ICN");
        lbl = SuckLess.Get<UILabel>(gameObject, "LBL");
        box = SuckLess.Add<BoxCollider>(gameObject);
        icn.transform.localPosition = new Vector3(0,0,0);
        lbl.transform.localPosition = new Vector3(space,0,0);
    }

    void Update(){
        box.size   = lbl.BottomRight(false) - icn.TopLeft(false);
        // Half the width puts the box's left edge at local x 0.
        box.center = new Vector3(0.5f * box.size.x,0,0);
    }

    Vector3 ChildrenSize(){
        return gameObject.Size();
    }
}
