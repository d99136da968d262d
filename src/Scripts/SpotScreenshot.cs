/*
 * Automates screenshot capture. Two seconds after start, Arthur steps through six device
 * resolutions, and for each one it starts levels 0 to 4 and saves a PNG into __Screenshots/en
 * beside the data folder. The window is always 800 pixels wide with the device's aspect ratio, and
 * the capture supersize factor scales the saved image up toward the device width. Setting doit
 * instead takes a single screenshot on the next frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class SpotScreenshot : MonoBehaviour {
    public bool doit = false;
    public bool doit_big = false;

    void Start()
    {
        StartCoroutine(Arthur());
	}

    void Update()
    {
        if (!doit) return;
        // The flag is reset at once so that each setting yields only one capture.
        doit = false;

        string container = "ingame_screenshot.png";
        Application.CaptureScreenshot(container, 1);
    }

    IEnumerator Arthur()
    {
        yield return new WaitForSeconds(2);

        string[] names = { "android", "android", "android", "iphone4", "iphone5", "ipad" };
        int[] heights = { 480, 800, 1600, 640, 640, 1536 };
        int[] widths = { 800, 1280, 2560, 960, 1136, 2048 };
        int N = names.Length;

        for (int i = 0; i < N; i++)
        {
            yield return StartCoroutine(SetResolution(widths[i], heights[i]));
            yield return new WaitForSeconds(3);

            for (int level = 0; level < 5; level++)
            {
                Loader.I.hack_force_level = level;
                InGame.I.NewGame();

                yield return new WaitForSeconds(2);

                string lg = "en";

                string path = Application.dataPath + "/../__Screenshots/" + lg + "/";
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);

                // Waiting for the end of the frame lets the new level finish rendering before the
                // capture.
                yield return new WaitForEndOfFrame();
                int width = widths[i];
                int height = heights[i];
                DoScreenshot(path + width + "x" + height + "." + names[i] + "_" + level, width, height);
            }
        }
    }

    IEnumerator SetResolution(int width, int height)
    {
        int max_width = 800;
        
        int w = max_width;
        // Example: a 1136x640 target gives h = ceil(800 * 640 / 1136) = 451.
        int h = (int)Mathf.Ceil(w * height / (float)width);

        if (Screen.width != w || Screen.height != h)
        {
            Screen.SetResolution(w, h, false);
            // Ten frames are given for the window resize to take effect before capturing.
            for (int i = 0; i < 10; i++) yield return new WaitForEndOfFrame();
        }
    }

    void DoScreenshot(string name, int width, int height)
    {
        int max_width = 800;
        string container = name + ".png";
        Debug.Log("Screenshot at " + container);
        // Example: a width of 2560 gives a factor of ceil(2560 / 800) = 4, and a width of 1136
        // gives 2.
        Application.CaptureScreenshot(container, (int)Mathf.Ceil((float)width / max_width));
    }
}
