/*
 * Keeps one sprite button selected and remembers its index under the object's name; Select resets
 * the others and, only on a change, plays a click and raises OnSelect, while Update saves the
 * index and re-marks its button each frame.
 */
using UnityEngine;

public class Choose : MonoBehaviour {

    Persistant_int last_selection;
    public int selection;

    public ButtonSprite[] choices;
    public event System.Action<int> OnSelect;

    void Start() {
        last_selection = Memory.Get(name, 0);
        selection = last_selection.Value;
        foreach(var x in choices) {
            // Per-step copy gives each handler its own button.
            var x_ = x;
            x_.gameObject.OnClick().NoSound().Run += () => {
                Select(x_);
            };
        }
        // The stored index already matches, so no sound or event fires here.
        Select(choices[selection]);
    }

    public void Select(ButtonSprite g) {
        var i = 0;
        var j = 0;
        foreach(var x in choices) {
            if(g != x && x.state != 2) {
                x.state = 0;
            }
            if(x == g) {
                i = j;
            }
            j++;
        }

        if(selection != i) {
            MakeSound.I.sfx_menu_click.P();
            g.state = 1;
            selection = i;
            if(OnSelect != null)
                OnSelect.Invoke(i);
        }
    }

    void Update() {
        last_selection.Value = selection;

        if(!choices.Contains(selection)) return;
        var x = choices[selection];
        if(x!=null && x.state != 1)
            x.state = 1;
    }
}
