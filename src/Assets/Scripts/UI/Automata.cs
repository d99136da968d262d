/*
 * Runs the menu as a set of screen objects with one current screen and at most one popup. It
 * switches them by turning the culling and event masks of each one's child "Camera" on or off.
 * Start registers the scenes, hides them and shows the first. Show, ShowPopup and ClosePopup move
 * between them through SetState, which activates objects and sends OnEnter, while OnLeave and
 * OnClosePopup are sent on the way out. active_layer records which layer takes input, OnBack maps
 * Escape to the right button or screen, and the promo panel and music follow each Show.
 */
using System;
using System.Collections;
using UnityEngine;

public class Automata : MonoBehaviour
{
    /// <summary>
    /// Set in the constructor, so it points to the most recently built instance.
    /// </summary>
    public static Automata I;
    #pragma warning disable 1591
    
    public GameObject[] scenes;
    public GameObject current;
    public GameObject popup;

	public int[] musics;

    /// <summary>
    /// ss and bs are parallel: bs[i] is the screen OnBack goes to from ss[i]. A screen's index in
    /// ss also picks its entry in musics.
    /// </summary>
    public GameObject[] ss;
    public GameObject[] bs;

    public GameObject alert;
    public float alert_hide_time = 0.0f;
    
    public bool back_to_home = true;
    
    
    [Header("Brazil")]
	public bool is_BrazilMode;    
    public PSD_Layer home_title;
    public UITexture background;
    public Texture fond;
    public Texture fondBrazil;
    public MeshRenderer magicalRenderer;
    public Material sparkles;
    public Material confetti;
    
        
    [Header ("Promo Spot2")]
    public PromoSpot popupPromo;
    public bool usePromo;
    
    [Header ("UnityAds")]
    public bool useUnityAds;

	/// <summary>
	/// Until Start finishes, SetState skips its already-in-that-state shortcut, so every scene gets
	/// its camera and object set explicitly.
	/// </summary>
	bool initialized = false;
    public LayerMask active_layer = 0;
	
    bool first = false;
    


    
    
    public Automata ()
    {
		I = this;
	}
	
	public bool IsActiveLayer (int layer)
	{
	    // While the InGame layer is active, the HUD layer counts as active too.
	    return (active_layer == layer) || (active_layer == LayerMask.NameToLayer("InGame") && (layer == LayerMask.NameToLayer("HUD")));
	}

    public void Alert (string msg)
    {
        if (alert == null)
            alert = GameObject.Find("Alert"); 
        SuckLess.Find<UILabel>(alert, "lbl_alert").text = msg;
        SetCamera (alert, true);
        
        // Stopping first restarts the three-second timer, so a new alert stays up for the full
        // time.
        StopCoroutine ("DoHideAlert");
        StartCoroutine ("DoHideAlert");
    }
    
    IEnumerator DoHideAlert ()
    {
        yield return new WaitForSeconds(3.0f);
        HideAlert ();
    }

    public void HideAlert ()
    {
        if (alert == null)
            alert = GameObject.Find("Alert"); 
        SetCamera (alert, false);
    }

    void Awake ()
    {
        // With promos off, Awake destroys the popup's great-grandparent and the shop slideshow's
        // second and third images.
        if (!usePromo)
        {
            //Destroy Popup Promo
            DestroyImmediate(popupPromo.transform.parent.parent.parent.gameObject);
            
            //Destroy Promo in Shop
            Slideshow ss = SuckLess.Find<Slideshow>( gameObject ,"Slideshow Pack");
            DestroyImmediate(SuckLess.Get(ss.gameObject, "Image 2"));
            DestroyImmediate(SuckLess.Get(ss.gameObject, "Image 3"));
        }
    }

    public void Start ()
    {
        if (is_BrazilMode)
        {
            home_title.image = "logo_spot_brazil";
            background.mainTexture = fondBrazil;
            magicalRenderer.material = confetti;
        }
        else {
            home_title.image = "home_title";
            background.mainTexture = fond;
            magicalRenderer.material = sparkles;
            }

		// Each scene's layer is applied to all its children, and its camera masks are cleared so
		// nothing shows until Show runs.
		int n = ss.Length;
		scenes = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			scenes[i] = ss[i];
			NGUITools.SetLayer(scenes[i], scenes[i].layer);
		    
			SetCamera (scenes[i], false);
		}
		
		SetState (Main.hud, false);

		current = popup = null;

		// initialized is set only after this first Show, so these SetState calls always run in
		// full.
		Show ( ss[0] );
		
		initialized = true;
		
        HideAlert ();
        // After ten frames, deactivates every scene except the current one, InGame and HUD. InGame
        // stays active, but its coroutines are stopped.
        StartCoroutine (DoKillAll ());
    }
    
    public IEnumerator DoKillAll ()
    {
        for (int _i = 0; _i < 10; _i++)
           yield return 0;
        
        foreach (var scene in scenes)
           {
              bool is_ingame = scene.name == "InGame";
              bool is_hud = scene.name == "HUD";
              if (scene != current && ! is_ingame && ! is_hud)
              {
                 scene.SetActive(false);
              }
              else if (is_ingame)
              {
                 SuckLess.Get<InGame>(scene).StopAllCoroutines();
              }
              else if (is_hud)
              {
              }
           }
    }
    
    
    
	void Update ()
	{
	   if (Input.GetKeyDown(KeyCode.Escape))
	   {
           // Escape does nothing while this flag is set.
           if(FuckingHackForFuckingCode.Instance.mmusiaIsOpen)
           return;
           
	       OnBack ();
	   }
    }

	
	public void Show (MonoBehaviour stage)
	{
		Show (stage.gameObject);
	}

	public void Show (GameObject stage)
	{
        ClosePopup ();
        
        SetCamera (stage, true);
		HideAlert ();
		// If a screen was current, ho runs before current is reassigned, and OnLeave goes to the
		// old screen. Otherwise current is set first, so ho's null check passes. Either way the
		// old screen is deactivated, and active_layer and the new camera's event mask follow the
		// new screen's layer.
		GameObject old = current;
		System.Action ho = () => {
			if (old != null)
				SetState(old, false);
			if (current != null)
			{
                active_layer = stage.layer;
                SuckLess.Get<UICamera>(stage, "Camera").eventReceiverMask = (1 << active_layer);
            }
            
            };
		if (current != null)
		{
		    ho();
			current.SendMessage("OnLeave", SendMessageOptions.DontRequireReceiver);
			current = stage;
		}
		else
		{
			current = stage;
			ho ();
		}
		SetState (current, true);
		
		if (current != Main.ingame)
		  PlayMusic ();

        if (usePromo)
        {
           // && binds tighter than ||, so each clause pairs a promo number with its own clicked
           // flag, and numbers outside 1 to 3 use the first flag. The panel shows only on home,
           // with a one-second delay the first time and none afterwards. Elsewhere, or once
           // clicked, it is hidden if shown.
           if(popupPromo.PromoForSpot == 1 && !Pref.I.clickPromo.Value ||
             (popupPromo.PromoForSpot == 2 && !Pref.I.clickPromo2.Value) ||
             (popupPromo.PromoForSpot == 3 && !Pref.I.clickPromo3.Value) ||
             (popupPromo.PromoForSpot < 1 || popupPromo.PromoForSpot > 3) && !Pref.I.clickPromo.Value )
           {
              if (current == Main.home)
              {
                 if(!first)
                 {
                    first = true;
                    popupPromo.GetComponent<TweenPosition>().delay = 1;
                 }
                 else
                 {popupPromo.GetComponent<TweenPosition>().delay = 0;}
                 
                 popupPromo.showPromo ();
              }
              else
              {
                 if(popupPromo.isShow == true)
                    popupPromo.hidePromo();
              }
           }
           else if(popupPromo.isShow == true)
               popupPromo.hidePromo();
           
        }
	}
    
    
	public void PlayMusic ()
	{
		if (musics.Contains(index))
			Music.I.Play (musics[index]);
	}

	public void UpdateMusic ()
	{
		if (! musics.Contains(index))
			return ;
		int m = musics[index];
		Music.I.Play(m);
	}

	public void ShowPopup (MonoBehaviour p)
	{
		ShowPopup (p.gameObject);
	}

	public void ShowPopup (GameObject p)
	{
		if (popup != null)
			ClosePopup();
		popup = p;
		SetState (popup, true);
		
		// The screen under the popup stops receiving events while the popup is open.
		if (current != null)
			SuckLess.Get<UICamera>(current, "Camera").eventReceiverMask = 0;
		
		active_layer = popup.layer;
	}

	public void ClosePopup ()
	{
		if (popup == null)
			return;
		GameObject old = popup;
		System.Action ho =() => { 
			SetState(old, false); 
			
			// Input returns to the current screen's layer, and the popup gets OnClosePopup only
			// after it has been deactivated.
			if (current != null)
			{
			    active_layer = current.layer;
			    SuckLess.Get<UICamera>(current, "Camera").eventReceiverMask = (1 << active_layer);
			}
			
			};
		ho ();
		popup.SendMessage("OnClosePopup", SendMessageOptions.DontRequireReceiver);
		popup = null;
	}

	public void SetState (GameObject stage, bool is_active)
	{
	    // Any SetState call on the game screen, active or not, clears back_to_home, and any call
	    // on home sets it. OnBack uses it to leave the shop or private zone.
	    if (stage == Main.ingame)
	        back_to_home= false;
	    if (stage == Main.home)
	        back_to_home = true;
	
		GameObject c = SuckLess.Get(stage, "Camera");
		// After start-up, a stage whose camera is already in the requested state is left alone and
		// gets no OnEnter.
		if (initialized && c.activeInHierarchy == is_active)
			return;
		System.Action ne = () =>
			{
				int layer = is_active?stage.layer:0;
				SetCameraMask (stage, layer);
				c.SetActive(is_active);
				
				// The InGame object itself stays active; only its camera is switched.
				if (stage.name != "InGame")
				    stage.SetActive(is_active);
			};
		ne();
		if (is_active)
			stage.SendMessage("OnEnter", SendMessageOptions.DontRequireReceiver);
	}

	void SetCamera (GameObject stage, bool ok)
	{
		int mask = 0;
		if (ok)
			mask = 1 << stage.layer;
		GameObject cam = SuckLess.Get (stage, "Camera");
		SuckLess.Get<Camera>(cam).cullingMask = mask;
		SuckLess.Get<UICamera>(cam).eventReceiverMask = mask;
	}

	void SetCameraMask (GameObject stage, int layer)
	{
		GameObject cam = SuckLess.Get(stage, "Camera");
		UICamera cam_e = SuckLess.Get<UICamera>(cam);
		int mask = layer==0?0:(1 << layer);
		SuckLess.Get<Camera>(cam).cullingMask = mask;
		cam_e.eventReceiverMask = mask;
	}

	public void OnBack ()
	{
		// In game, Escape presses the pause button, or the continue button while paused, or the
		// pause screen's home button on any of the three result popups. Other popups fall through
		// to the rules below.
		if (current == Main.ingame)
		{
			if (popup == null)
			{
				SuckLess.Find<RunClick>(HUD.I, "BTN Pause").OnClick();
				return;
			}
			else if (popup == Main.pause)
			{
				SuckLess.Find<RunClick>(Main.pause, "BTN Continue").OnClick();
				return;
			}
			else if (popup == Main.goodjob_classic || popup == Main.goodjob_twoplayers || popup == Main.goodjob_hardspot)
			{
			    SuckLess.Find<RunClick>(Main.pause, "BTN Home").OnClick();
			    return;
			}
		}

		if (current == Main.shop || current == Main.private_zone)
		{
			if (back_to_home)
				Show (Main.home);
			else
			    InGame.I.NewGame ();
		}
		else if (popup != null)
		{
			ClosePopup ();
		}
		else
		{
			// Goes to the screen paired with the current one in bs. A current screen not in ss
			// leaves the menu unchanged.
			for (int i = 0; i < ss.Length; i++)
			{
				GameObject s = ss[i];
				if (s == current)
				{
					this.Show(bs[i]);
					break;
				}
			}
		}

	}

	public int IndexOfCurrent ()
	{
		for (int i = 0; i < ss.Length; i++)
		{
			GameObject s = ss[i];
			if (s == current)
			{
				return i;
			}
		}
		// Returns -1 when the current screen is not in ss, including when there is none.
		return -1;
	}
 
	public int index
	{
		get
		{
			return IndexOfCurrent();
		}
	}
}
