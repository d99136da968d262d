/*
 * Caches the UI's virtual size. Init recomputes it only when the screen size changes, keeping the
 * UIRoot activeHeight as the height and scaling the width to the screen's aspect ratio. Update
 * copies width and height into W and H every frame.
 */
using UnityEngine;

public class SpotUI : MonoBehaviour {
    static float r;
    static int sw, sh, w, h;
    static UIRoot uiroot;

    // == SINGLETON ==
    public static UIRoot UIRoot
    {
        get { Init(); return uiroot; }
    }
    public static float ratio
    {
        get { Init(); return r; }
    }
    public static int width
    {
        get { Init(); return w; }
    }
    public static int height
    {
        get { Init(); return h; }
    }

    public static void Init()
    {
        int nsw = Screen.width;
        int nsh = Screen.height;
        if (sw == nsw && sh == nsh) return;
        sw = nsw;
        sh = nsh;

        // The UIRoot on /Main is found once and then reused.
        if (uiroot == null) uiroot = GameObject.Find("/Main").GetComponent<UIRoot>();
        float new_h = uiroot.activeHeight;
        float ratio = sh / new_h;

        // Example: a 1280x800 screen with activeHeight 640 gives a ratio of 1.25, a width of 1024
        // and r of 0.8.
        float new_w = Mathf.Ceil(sw / ratio);
        w = (int)new_w;
        h = (int)new_h;
        r = (float)h / sh;
        size = new Vector2(w, h);
        screen_size = new Vector2(sw, sh);
    }

    public static Vector2 size;
    public static Vector2 screen_size;
    public static int W, H;

    void Update()
    {
        SpotUI.Init();
        SpotUI.W = SpotUI.width;
        SpotUI.H = SpotUI.height;
    }
}
