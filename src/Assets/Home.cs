/*
 * At start, hands the three-star image count a callback that calls D.AskRate whenever the count
 * has grown by 10 since the last stored value.
 */
using UnityEngine;
using Soomla.Store;

public class Home : Stage {

    public static Home I;
    public Persistant_int latest_ask4rate;

    public Home() {
        I = this;
    }

    void Start(){
        latest_ask4rate = Memory.Get("latest_ask4rate", 0);
        Achievements.I.nb_images_3_stars.Do(delegate(int x) {
            var d = x - latest_ask4rate.Value;
            Debug.Log("nb_images_3_stars = "+x +" and d = " + d);
            // Example: stored 5 and count 15 give d = 10, so it asks and stores 15.
            if(d >= 10){
                latest_ask4rate.Value = x;
                DoAskRate();
            }
        });
    }

    private void DoAskRate(){
        D.AskRate();
    }
}
