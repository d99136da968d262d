/*
 * On click, hides the promo spot, stores a preference flag saying the promo for its slot was
 * clicked, opens the store link with referrer tracking, and logs an analytics event.
 */
using UnityEngine;

public class ClickPromo : MonoBehaviour
{
    PromoSpot promo;
    
    void Start ()
    {
        promo = Automata.I.popupPromo;
    }

    void Update ()
    {
    
    }

    void OnClick ()
    {
        promo.isShow = false;
        promo.hidePromo();

        switch (promo.PromoForSpot)
        {
            case(1):
            Pref.I.clickPromo.Value = true;
            Pref.I.clickPromo.Refresh();
            break;
            case(2):
            Pref.I.clickPromo2.Value = true;
            Pref.I.clickPromo2.Refresh();
            break;
            case(3):
            Pref.I.clickPromo3.Value = true;
            Pref.I.clickPromo3.Refresh();
            break;
            // Any slot number other than 2 or 3 sets the first promo flag.
            default:
            Pref.I.clickPromo.Value = true;
            Pref.I.clickPromo.Refresh();
            break;
       }

        // Each utm field is the current game name plus Home, with = and & percent-encoded so they
        // stay inside the single referrer value.
        string url =
        "market://"+promo.promoAndroidURL+
	       "&referrer=utm_source%3D"+ promo.currentGame.ToString() +"Home"+
	       "%26utm_medium%3D"+ promo.currentGame.ToString() +"Home"+
	       "%26utm_campaign%3D"+ promo.currentGame.ToString() +"Home";
        
        Debug.Log(url);
        Application.OpenURL(url);
        
        PluginScript.Instance.track("ClickPromo/"+promo.track+"/Home");
    }



}
