/*
 * On wake, removes the banner and its label at once when the Android flag is set, or when the
 * Amazon flag is set on an Amazon device; otherwise shifts every base layer by offset_aotd, then
 * places the banner from the first shifted layer and the label from the banner.
 */
using UnityEngine;

public class BannerAotD : MonoBehaviour {

    [Header("KIll me in...")]
    public bool Android;
    public bool Amazon;
    public bool iOS;
    public bool WP8;

    [Header("App of the Day")]
    public PSD_Layer[] base_aotd;
    public PSD_Layer banner;
    public PSD_Layer banner_lbl;
    public Vector2 offset_aotd;
    public Vector2 offset_banner;
    public Vector2 offset_lbl;

    void Awake () {

        if( Android ){
            DestroyMe();
            return;
        }

        if( AndroidPlugin.Core.IsAmazon() && Amazon ){
            DestroyMe();
            return;
        }

        Init();
    }

    void DestroyMe(){
        DestroyImmediate(banner_lbl.gameObject);
        DestroyImmediate(banner.gameObject);
    }

    void Init(){
        for( int i = 0;i < base_aotd.Length; i++){
            base_aotd[i].x += offset_aotd.x;
            base_aotd[i].y += offset_aotd.y;
        }
        // Needs at least one base layer, and must run after the shift so the banner follows the
        // moved layer.
        banner.x = base_aotd[0].x + offset_banner.x;
        banner.y = base_aotd[0].y + offset_banner.y;
        banner_lbl.w = banner.w - 30;
        banner_lbl.h = banner.h;
        banner_lbl.x = banner.x + offset_lbl.x;
        banner_lbl.y = banner.y + offset_lbl.y;
    }
}
