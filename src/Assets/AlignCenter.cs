/*
 * Every frame, editor included, sets each direct child's local x to half the room SpotUI.width
 * leaves beside the widest child; y and z stay.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AlignCenter : MonoBehaviour {

    void Update () {

        var size = ChildrenSize();

        var off = new Vector3(SpotUI.width, SpotUI.height,0f);
        off -= size;
        // Example: width 800 and widest child 200 give x = (800 - 200) * 0.5 = 300.
        off *= 0.5f;
        var delta = off.x;

        foreach(Transform ctransform in transform){
            ctransform.localPosition = new Vector3(delta, ctransform.localPosition.y,ctransform.localPosition.z);
        }

    }

    private Vector3 ChildrenSize(){
        var max = Vector3.zero;
        foreach(Transform ctransform in transform){
            var x = ctransform.gameObject.Size();
            max.x = Mathf.Max(max.x, x.x);
            max.y = Mathf.Max(max.y, x.y);
            max.z = Mathf.Max(max.z, x.z);
        }
        return max;
    }

}
