/*
 * Drives a multi-state button built from stacked UI widgets: the array ws holds one widget per
 * visual state, and exactly one of them is shown at a time. State picks that widget, hides the
 * others and tints any extra labels in more. Update reapplies the state every frame, then resizes
 * the required BoxCollider and recenters the object on the bounds of the shown widget plus the
 * extras. OnPress switches between the normal and pressed looks, or runs fallback while the button
 * is in state 2. SetVisible shows or hides the whole button and caches its last result in
 * ivisible.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
[RequireComponent (typeof(BoxCollider))]
public class ButtonSprite : MonoBehaviour {

    public int       initial_state;
    public int       state_factor;
    public int       state;
    public UIWidget[] ws;
    public UIWidget[] more;
    public string    text;
    public bool      debug;
    public bool      clignotte;
    /// <summary>
    /// -1 matches neither 0 nor 1, so the first SetVisible call always takes effect.
    /// </summary>
    public int       ivisible = -1;

    /// <summary>
    /// With two looks per row, state_factor picks the row and state the column; for example
    /// state_factor 1 and state 0 give index 2, so ws[2] is shown.
    /// </summary>
    public int       index { get { return 2*state_factor + state; } }

    public Color lbl_color = new Color(162,215,251, 255) / 255f;
    public Color lbl_pressed = new Color(255, 191,46,255) / 255f;
    public Color lbl_inactv = new Color(100f, 100f, 100f, 255f) / 255f;
    static System.Action ou;
    public System.Action fallback = delegate {} ;

    /// <summary>
    /// Clears the PSD_Layer visibility flag on every widget before the GameObject is destroyed.
    /// </summary>
    public void SelfDestruct(){
        foreach(var w in ws){
            var psd = w.GetComponent<PSD_Layer>();
            if(psd){
                psd.is_visible = false;
            }
        }
        foreach(var w in more){
            var psd = w.GetComponent<PSD_Layer>();
            if(psd){
                psd.is_visible = false;
            }
        }
        Destroy(gameObject);
    }

    public void SetVisible(bool b){
        var i = b ? 1 : 0;
        // A repeated call with the same visibility returns early, so the button is not reset to
        // initial_state again.
        if(i == ivisible)return;
        ivisible = i;
        foreach(var w in ws){
            w.gameObject.SetActive(b);
            var psd = w.GetComponent<PSD_Layer>();
            if(psd != null) psd.is_visible = b;
            w.alpha = (b ? 1 : 0);
        }
        if(b){
            State(initial_state);
        }
    }

    public void Show(){
        SetVisible(true);
    }
    public void Hide(){
        SetVisible(false);
    }

    /// <summary>
    /// Setting state to -1 and hiding every layer first means only the layer chosen by
    /// State(initial_state) ends up visible. OnPress(false) then moves to state 0, or runs fallback
    /// if the initial state was 2.
    /// </summary>
    void Start(){
        state = -1;
        foreach(var w in ws){
            var psd = w.GetComponent<PSD_Layer>();
            if(psd != null) psd.is_visible = false;
        }
        State(initial_state);
        OnPress(false);

        // The last widget's AnimLive becomes the source that every other widget's AnimLive copies.
        var last = ws.Length - 1;
        var l = ws[last].GetComponent<AnimLive>();
        if(l != null){
            l.copyOf = null;
            for (int i = 0; i < ws.Length; ++i){
                if(i == last)continue;
                var a = ws[i].GetComponent<AnimLive>();
                if(a)a.copyOf = l;
            }
        }
    }

    void Update(){
        // State is reapplied every frame, so external changes to state or state_factor show up
        // without any extra call.
        State(state);
        if(state < 0 || state >= ws.Length){
            return;
        }
        UIWidget[] psds = MakeAll();
        var topleft = psds.TopLeft().Value;
        var bottomright = psds.BottomRight().Value;
        Vector3 size = psds.UISize(debug).Value;
        if(debug) Debug.Log(name + ".size: " + size);
        var col  = gameObject.Get<BoxCollider>();
        // The collider uses the x and y of the combined widget size, but its depth is fixed at
        // 100.
        if(size != col.size)col.size = new Vector3(size.x, size.y, 100f);
        if(col.center != Vector3.zero)col.center = Vector3.zero;
        // The object is moved to the midpoint of the combined bounds, which keeps the collider
        // centered on the visible art.
        Vector3 center = 0.5f * (topleft + bottomright);
        if(transform.localPosition != center)transform.localPosition = center;
        var v3one = Vector3.one;
        if(transform.localScale != v3one)transform.localScale = v3one;
        if(clignotte){
            // clig swings between 0 and 1, one cycle per pi seconds, and ws[1] fades opposite to
            // it; ignore_alpha is set on its layer each frame.
            var clig = 0.5f * (1 + Mathf.Sin(Time.time * 2));
            ws[1].alpha = 1 - clig;
            ws[1].gameObject.Get<PSD_Layer>().ignore_alpha = true;
        }
    }

    void OnPress(bool p){
        Magic.I.pressing = p;
        // State 2 is the inactive look, so a press there only runs fallback and the state does not
        // change.
        if(state == 2){
            fallback();
            return;            
        }
        // Presses within one second of D.quittingTime are ignored.
        if(Time.time - D.quittingTime < 1f){
            return;
        }
        State(p ? 1 : 0);
    }

    void State(int i){       
        state = i;
        // A single-widget button is a label: state 0, 1 or 2 picks its normal, pressed or inactive
        // color.
        if(ws.Length == 1){
            var lbl = ws[0].gameObject.Get<UILabel>();
            ws[0].gameObject.Get<PSD_Layer>().is_visible = true;
            var col = new Color[]{ lbl_color, lbl_pressed, lbl_inactv } ;
            lbl.color = col[state];
            return;
        }
        i = index;
        for (int j = 0; j < ws.Length; ++j){
            var w = ws[j];
            if(w == null){
                Debug.Log(this.gameObject.name + " oups ws[j]: " + j);
                continue;
            }
            var psd = w.GetComponent<PSD_Layer>();
            if(psd != null) psd.is_visible = (i == j);
            int alpha = (i == j) ? 1 : 0;
            if(ws[j].alpha != alpha)ws[j].alpha = alpha;
        }
        // Extra labels follow the same three-color rule based on state, not on index.
        foreach(var m in more){
            var actual = m.GetComponent<UILabel>();
            if(actual != null){
                actual.color = (state == 0) ? lbl_color :( (state == 1) ? lbl_pressed : lbl_inactv);
            }
        }
    }

    /// <summary>
    /// Returns the widget ws[state] followed by all of more, which is the set Update measures for
    /// the collider.
    /// </summary>
    public UIWidget[] MakeAll(){
        var p = ws[state];
        var t = new UIWidget[1 + more.Length];
        t[0] = p;
        for (int i = 0; i < more.Length; ++i)
            t[1+i] = more[i];
        return t;
    }
}
