/*
 * Slides in a promo panel for one of three related games and fills it with that game's icon, title
 * suffix and store fields, plus shop images of the other two games. Start picks the promoted game,
 * sets the textures and title, then calls switchPromo to fill in the store fields. showPromo and
 * hidePromo play the TweenPosition forward or back, and a ten-second coroutine hides the panel on
 * its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PromoSpot : MonoBehaviour
{
    public UILabel lbl_title;
    public enum CurrentGame
    {
        None = 0,
        Spot1 = 1,
        Spot2 = 2,
        Spot3 = 3
    }


    public bool isShow;

    public UITexture icon;
    public Texture[] icons;


    public UITexture[] shopPromo;
    public Texture[] shopPromoImages;

    public int PromoForSpot = 3;

    TweenPosition TP;
    
    public CurrentGame currentGame;

    public bool useRandom;

    public string promoAndroidURL;
    public string ItunesID;

    public string track;
    
    void Start ()
    {
        TP = GetComponent<TweenPosition>();

        // Integer Random.Range excludes the upper bound, so this draws 1 to 3. A draw equal to the
        // current game moves up one and 4 wraps to 1: with current game Spot3, a draw of 3 gives
        // 4, then 1.
        if(useRandom)
        {
            PromoForSpot = Random.Range(1,4);
            if(PromoForSpot == (int) currentGame)
                PromoForSpot ++;

            if (PromoForSpot > 3)
                PromoForSpot = 1;
        }

        string spot = string.Empty;
        switch (PromoForSpot)
        {
            case(1):
            spot = string.Empty;
            break;
            case(2):
            spot = "2";
            break;
            case(3):
            spot = "3";
            break;
            default:
            spot = string.Empty;
            break;

        }

        // The promo number starts at 1, so game k's icon is icons[k-1]. A number above the array
        // length leaves the icon unchanged.
        if(PromoForSpot <= icons.Length)
            icon.mainTexture = icons[PromoForSpot-1];
    
        // The two shop slots show the games other than the current one: Spot1 or None gives images
        // 2 and 3, Spot2 gives 1 and 3, and Spot3 gives 1 and 2.
        int promoToShow = (1 < (int)currentGame)?  1 : 2;
        shopPromo[0].mainTexture = shopPromoImages[promoToShow-1];
        
        promoToShow = (2 < (int)currentGame)? 2 : 3;
        shopPromo[1].mainTexture = shopPromoImages[promoToShow-1];

        lbl_title.text = TextManager.translate["app_name"]+spot;
        
        switchPromo(PromoForSpot);
    }

    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Keypad1))
        {
            isShow = !isShow;
            if (isShow)
                showPromo();
            else
                hidePromo();
        }
    }

    public void showPromo ()
    {
		Debug.Log("show");
        isShow = true;
        TP.PlayForward();
        // hidePromo stops this coroutine by name, so a manual hide cancels the pending one.
        StartCoroutine("autoHide", 10);
    }
    
    public void hidePromo ()
    {
		// The delay is cleared so the slide-out starts at once, even if the show was given a start
		// delay.
		TP.delay = 0;
		StopCoroutine("autoHide");
		Debug.Log("hide");
        isShow = false;
        TP.PlayReverse();
    }

    IEnumerator autoHide (float delay)
    {
        yield return new WaitForSeconds(delay);
        // The isShow check keeps a panel that is already hidden from playing in reverse again.
        if (isShow)
            hidePromo();
    }

    /// <summary>
    /// Any number other than 1 to 3, including the default -1, falls back to the first game's
    /// values.
    /// </summary>
    public void switchPromo (int num = -1)
    {
        switch (num)
        {
            case(1):
            promoAndroidURL = "details?id=com.example.game.SpotTheDifferences";
            ItunesID = "ITUNES_APP_ID_SPOT1";
            track = "Spot1";
            break;
            case(2):
            promoAndroidURL = "details?id=com.example.game.SpotTheDifferences2";
            ItunesID = "ITUNES_APP_ID_SPOT2";
            track = "Spot2";
            break;
            case(3):
            promoAndroidURL = "details?id=com.example.game.SpotTheDifferences3";
            ItunesID = "ITUNES_APP_ID_SPOT3";
            track = "Spot3";
            break;
            default:
            promoAndroidURL = "details?id=com.example.game.SpotTheDifferences";
            ItunesID = "ITUNES_APP_ID_SPOT1";
            track = "Spot1";
            break;
        }
    }






}
