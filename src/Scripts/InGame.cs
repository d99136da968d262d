/*
 * Runs one spot-the-difference round. Two panels are loaded from the same level data, one copy of
 * each chosen difference is hidden on a random side, and taps are scored by their distance to the
 * copies still visible. NewGame and ContinueGame both go through MakeGame, which throttles repeat
 * calls, resets the round flags and starts the MakeLevel coroutine. Taps reach Clicked, which
 * calls either Found or Error; Found feeds the HUD and the mode, then calls Won once nb spots are
 * found. The won, timeover and transition flags gate input. TimeOver reveals one leftover spot
 * through Help before handing control to the mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class InGame: Stage {
    /// <summary>
    /// Assigned in the constructor, so it points at the last constructed instance; MakeGame passes
    /// it to Automata to show this stage.
    /// </summary>
    public static InGame I;
   private void Start() {
      // NewGame, ContinueGame, Error and Found all call into mode, so they rely on Start having
      // run first.
      mode = new Mode_Classic();
      }

   public InGame() {
        I = this;
        }

   /// <summary>
   /// target_nb is the requested number of differences, while nb is recomputed by MakeLevel as the
   /// smaller of target_nb and the number of usable candidates.
   /// </summary>
   public int target_nb = 6;
   public int nb = 6;
   public float zoom_x = 1.7f;
   public GameObject prefab_found;
   public GameObject prefab_found2;
   public GameObject prefab_error;
   Camera cam;
   public List<GameObject> found_targets;
   public List<GameObject> toFind;
   public PSD_Import lpsd, rpsd;
   public GameObject FX;
   public Mode mode;
   public Loader.Level current_level;
   
   // This method fixes the fact that sometimes when the player clicks
   // play the level creation does not run.
   float previous_creation;
   public void NewGame() {
        mode.NewGame();
   // mode.NewGame runs before the throttle check in MakeGame, so a throttled call still reaches
   // the mode.
   MakeGame(Do_NewGame());
   }
   public void ContinueGame() {
      mode.ContinueGame();
      HUD.I.Init();
      // Unlike NewGame, this path re-inits the HUD and does not restart its timer.
      MakeGame(MakeLevel());
      }
   IEnumerator Do_NewGame() {
   // Waiting for the whole coroutine means the timer restarts only after both panels are loaded
   // and the differences are picked.
   yield return StartCoroutine(MakeLevel());
      HUD.I.RestartTimer();
   }

   void MakeGame(IEnumerator c) {
   
      float t = Time.time;
      // For example, a previous call at 5.0s and a new one at 5.6s gives 0.6 < 1, so the coroutine
      // is dropped and the flags are left untouched.
      if (t - previous_creation < 1f)
         return;
      previous_creation = t;

      // Clearing these before the level builds lets Clicked and Won accept input for the new
      // round.
      won = false;
      timeover = false;
   StartCoroutine(c);
   Automata.I.Show(I);
      Automata.I.SetState(HUD.I.gameObject, true);
   }

   public override void OnEnter() {
   // Passing false slides the panels into place, re-enables their Panel components and resumes the
   // HUD timer after 0.1s.
   MakeAnim(false);
      Automata.I.SetState(HUD.I.gameObject, true);
      HUD.I.OnEnter();
      base.OnEnter();
   }

   public override void OnLeave() {
      Automata.I.SetState(HUD.I.gameObject, false);
      HUD.I.OnLeave();
      base.OnLeave();
   }

   /// <summary>
   /// These hold the viewport offset of the previous level. They start far away so the first pick
   /// always passes the distance test.
   /// </summary>
   float prev_top_x = -1000;
   float prev_top_y = -1000;
   /// <summary>
   /// Removes the previous round's marks, which Found and Error parent to the panel, while keeping
   /// the Contents child that is reloaded.
   /// </summary>
   void DeleteAll(GameObject g) {
   foreach (Transform child in g.transform)
      if (child.name != "Contents")
         Destroy(child.gameObject);
      }


   public bool debug_count_differences;
   IEnumerator MakeLevel() {
      // In normal play this loop runs once and leaves through the break at the end. With
      // debug_count_differences set, it cycles through every level index forever and tallies
      // differences.
      for (int c = 0;; c++) {
         found_targets = new List<GameObject>();
         toFind = new List<GameObject>();

         cam = SuckLess.Get<Camera>(gameObject, "Camera");
      GameObject Lp = SuckLess.Find<Panel>(gameObject, "Left").gameObject;
      GameObject Rp = SuckLess.Find<Panel>(gameObject, "Right").gameObject;

      DeleteAll(Lp);
      DeleteAll(Rp);

      lpsd = SuckLess.Get<PSD_Import>(Lp, "Contents");
      rpsd = SuckLess.Get<PSD_Import>(Rp, "Contents");

      lpsd.Static = true;
      rpsd.Static = true;

      if (debug_count_differences) {
         Loader.I.hack_force_level = c%Loader.I.levels.Length;
         }
      Loader.Level level_data = Loader.I.RandomLevel();

      Music.I.Play(level_data.music);

      current_level = level_data;

      // Both sides get identical atlas, data and background, so they start as exact copies before
      // any layer is hidden.
      rpsd.atlas = lpsd.atlas = level_data.atlas;
      rpsd.texturePath = lpsd.texturePath = level_data.texture;
      rpsd.data = lpsd.data = level_data.data;
      rpsd.textures = lpsd.textures = new Texture[] {level_data.background};

      // Always delete previous to make sure we start with a clean slate.
      lpsd.Clear();
      rpsd.Clear();
      yield return new WaitForSeconds(0.1f);
      lpsd.Load();
      rpsd.Load();

      // The only way to shift the spots is to zoom out on the screen and center it on the last
      // screen used for that! There is no other way! 
      float sx = rpsd.screen.x;
      float sy = rpsd.screen.y;
      float be = 10f;
      // fy is the vertical scale that keeps the zoomed view filling the screen; ix and fx are the
      // visible width and height in content units. Example: a 1000x500 screen with zoom_x 1.7
      // gives fy 3.4, ix ≈ 588.2 and fx ≈ 147.1.
      float fy = zoom_x * sx / sy;
      float fx = sy / fy;
      float ix = sx / zoom_x;

      // With s = 2, each axis has three possible offsets: 0, half or all of the slack. Using the
      // numbers above, rx is one of 0, 205.9 or 411.8.
      int s = 2;
      int limit = 0;
      float rx,ry;

      // Draws offsets until the squared distance from the previous level's offset is at least 100
      // (10 units), with at most 11 draws. If the limit is hit, the last draw is kept even if it
      // repeats.
      do {
      rx = (sx - ix) / s * Random.Range(0, s + 1);

      ry = (sy - fx) / s * Random.Range(0, s + 1);
      limit++;
      if (limit > 10)
         break;

      float dx = rx - prev_top_x;
      float dy = ry - prev_top_y;

      float md = dx * dx + dy * dy;

      if (md >= 100f)
         break;
         } while(true);

      prev_top_x = rx;
      prev_top_y = ry;
      
      // t, l, bx and by bound the visible window in content coordinates, inset by be (10 units) on
      // every side.
      float by = ry + fx;
      float bx = rx + ix;
      float t = ry + be;
      float l = rx + be;

      by -= be;
      bx -= be;



      // Get all found differences, put them in one big pool.
      GameObject[] fs = SuckLess.Map<PSD_Layer, GameObject>(lpsd.layers, x => x.gameObject);
      // The first left layer is always excluded from the candidates.
      GameObject required = fs[0];

      float border = 0;
      // Keeps layers with a UISprite whose centre lies inside the inset window. localPosition is
      // the sprite's top-left corner and y is negated, so y grows downward like t and by.
      fs = SuckLess.Filter(fs, (GameObject g) => {
         UISprite s2 = g.GetComponent<UISprite>();
         if (s2 == null)
            return false;

         float x = g.transform.localPosition.x;
         float y = -g.transform.localPosition.y;

         float X = x + s2.width / 2f;
         float Y = y + s2.height / 2f;
     
         return s2 != null && g != required && 
            X - 2 * border >= l &&
            X + border <= bx &&

            Y - border >= t &&
            Y + border <= by;
      });

      // Shuffle and extract the differences.
      // Not all of them are going to be used.
      SuckLess.Shuffle(fs);

      int count = fs.Length;
      // If only 4 candidates fit while target_nb is 6, the round asks for 4.
      nb = count < target_nb ? count : target_nb;

      if (debug_count_differences) {
         nb = count;
         }
      GameObject[] gs = SuckLess.Map<PSD_Layer, GameObject>(rpsd.layers, x => x.gameObject);
      // Pairs each left candidate with the right layer of the same name, so the restore indices
      // line up with fs after the shuffle.
      GameObject[] restore = new GameObject[count];

      for (int q = 0; q < count; q++) {
         restore[q] = SuckLess.Select(gs, x => x.name == fs[q].name);
         }

      if (debug_count_differences) {
         for (int q = 0; q < nb; q++) {
            HasDifference(level_data.index,fs[q].name);
            }
         }
      
      // Yields a frame. In debug mode the loop then moves on to the next level without hiding
      // anything.
      yield return null;
      if (debug_count_differences)
         continue;
      {// Pick the number of differences to do.
         for (int q = 0; q < nb; q++) {
            GameObject left_first = fs[q];
            GameObject right_first = restore[q];
            // A coin flip picks the side to hide. The copy left visible goes into toFind, so taps
            // are measured against it.
            GameObject to_hide = Random.value > 0.5f ? right_first : left_first;
            
            Hide(to_hide);
            toFind.Add(to_hide == right_first ? left_first : right_first);
            }
         // Delete the other differences
         int half = nb + (count - nb) / 2;
         for (int q = half; q < count; q++) {
            Destroy(fs[q]);
            Destroy(restore[q]);
            }

         // The wiring is crossed: tapping the right panel calls Clicked(Lp). Clicked then takes
         // the opposite import, which resolves to the panel actually tapped.
         Rp.OnClick().Clear().NoSound().NoTrack().Run += () => Clicked(Lp);
         Lp.OnClick().Clear().NoSound().NoTrack().Run += () => Clicked(Rp);
         
         // Set the two layers to the given scale.
         rx *= zoom_x;
         ry *= fy;
         rpsd.transform.localScale = new Vector3(zoom_x,fy,1f);
         rpsd.transform.localPosition = new Vector3(-rx,ry,0);

         lpsd.transform.localScale = new Vector3(zoom_x,fy,1f);
         lpsd.transform.localPosition = new Vector3(-rx,ry,0);

         HUD.I.MakeMarks(nb);
         
         break;
         }
      }
      }


   /// <summary>
   /// Makes the layer fully transparent and marks it invisible instead of destroying it.
   /// </summary>
   void Hide(GameObject g) {
      UISprite a = SuckLess.Get<UISprite>(g);
      a.color = new Color(0,0,0,0);
      PSD_Layer p = SuckLess.Get<PSD_Layer>(g);
      p.is_visible = false;
      
      }

   public bool NotPlaying { get { return won || timeover || transition; } }
   public bool MakeAnim(bool s) {
      GameObject l = SuckLess.Find<Panel>(gameObject, "Left").gameObject;
      GameObject r = SuckLess.Find<Panel>(gameObject, "Right").gameObject;
      return MakeAnim(s, l, r);
      }
   public bool transition;

   /// <summary>
   /// Returns false and does nothing while a transition is running. The easing is 1-(1-dt)², an
   /// ease-out, so at dt 0.5 the panel is 75% of the way. With swap false, each panel slides from
   /// an offset to its Panel position and is re-enabled; with swap true, the direction is reversed.
   /// </summary>
   public bool MakeAnim(bool swap, GameObject left, GameObject right) {
      if (transition) return false;
      transition = true;
      {
      Panel to_react = SuckLess.Get<Panel>(left);
      to_react.enabled = false;
      Tween ct = SuckLess.Add<Tween>(left);
      Vector3 to = to_react.localPosition;
      Vector3 from = to + SuckLess.InvY(SuckLess.Size(left));
      if (swap) {
         Vector3 tmp = to; to = from; from = tmp;
         }
      ct.Length = ANIM_TIME;
      ct.Run += (dt) => {
         dt = 1f - dt;
         dt *= dt;
         dt = 1f - dt;
         left.transform.localPosition = SuckLess.Lerp(from, dt, to);
         };
      if (!swap)
         ct.OnFinish += () => to_react.enabled = true;
      // Both tweens reset the shared flag; they have equal length, so either finishing ends the
      // transition.
      ct.OnFinish += () => transition = false;
      ct.Init();
      }
      {
      Panel to_react = SuckLess.Get<Panel>(right);
      to_react.enabled = false;
      Tween ct = SuckLess.Add<Tween>(right);
      Vector3 to = to_react.localPosition;
      Vector3 from = to - SuckLess.Size(right);
      if (swap) {
         Vector3 tmp = to; to = from; from = tmp;
         }

      ct.Length = ANIM_TIME;
      ct.Run += (dt) => {
         dt = 1f - dt;
         dt *= dt;
         dt = 1f - dt;
         right.transform.localPosition = SuckLess.Lerp(from, dt, to);
         };
      if (!swap)
         ct.OnFinish += () => to_react.enabled = true;
      ct.OnFinish += () => transition = false;
      ct.Init();
      }

      if (!swap)
         StartCoroutine(RestartHUDTimer());

      return true;
      }
   public IEnumerator RestartHUDTimer() {
      yield return new WaitForSeconds(0.1f);
      HUD.I.timer.Continue();
   }

   /// <summary>
   /// Maps the tap into the local space of the tapped panel and takes the closest unfound target by
   /// DistanceWith. A hit needs a score under 10. m starting at 0 does not matter, because td ==
   /// null forces the first target to be taken.
   /// </summary>
   void Clicked(GameObject g) {
      if (won || timeover)
         return;

      PSD_Import[] bs = new PSD_Import[] { lpsd, rpsd };
      bool is_left = SuckLess.Get<Panel>(g).side;
      int k = is_left ? 0 : 1;
      PSD_Import not_g = bs[1 - k];

      // Got the right background of the current layer

      Vector2 p = UICamera.lastTouchPosition;
      Vector3 wp = cam.ScreenToWorldPoint(p);
      Vector3 ip = not_g.transform.worldToLocalMatrix.MultiplyPoint3x4(wp);

      // Get all the closest point to a given difference
      GameObject td = null;
      float tm = 10f;
      float m = 0;

      for (int u = 0; u < toFind.Count; u++) {
         GameObject y = toFind[u];
         // The object cast skips Unity's overloaded equality, so only genuinely null entries are
         // skipped.
         if ((object)y == null) continue;

         if (found_targets.Contains(y))
            continue;
         float d = DistanceWith(ip, y.transform);
         if (d < m || td == null) {
            td = y;
            m = d;
            }
         }
      if (m < tm && td != null)
         Found(td, is_left, false);
      else
         Error(g);
      }

   /// <summary>
   /// Inside the sprite rectangle, the result is the larger normalised axis distance, from 0 to 1.
   /// Outside, it is 1 plus the distance to the rectangle in local units. Example: hw 20, hh 10 and
   /// offset (25, 5) give 1 + 5 = 6, a hit; offset (30, 5) gives 11, a miss.
   /// </summary>
   public static float DistanceWith(Vector3 pos, Transform t) {
      UISprite sp2 = SuckLess.Get<UISprite>(t.gameObject);
      float hw = 0.5f * sp2.width;
      float hh = 0.5f * sp2.height;

      Vector3 offset = new Vector3(hw, -hh, 0);
      Vector3 object_center = t.localPosition + offset;
      
      Vector3 rel = pos - object_center;

      Vector2 abs = new Vector2(Mathf.Abs(rel.x), Mathf.Abs(rel.y));

      float r = Mathf.Max(abs.x / hw, abs.y / hh);
      if (r <= 1)
         return r;

      if (abs.x <= hw)
         return 1 + abs.y - hh;
      if (abs.y <= hh)
         return 1 + abs.x - hw;

      Vector2 diff = abs - new Vector2(hw, hh);

      return 1 + diff.magnitude;
      }

   /// <summary>
   /// Error ignores repeats within 0.2s. Found also refuses any find within 1s of an error.
   /// </summary>
   float last_error;
   void Error(GameObject g) {
      float t = Time.time;
      if (t - last_error < 0.2f)
         return;
      last_error = t;

      // Marks are placed at the tap point in both panels. Reparenting to the panel's parent keeps
      // their world position. They shrink from scale 2 to 1, then fade out over 2s.
      GameObject[] wins = new GameObject[] {Instantiate(prefab_error), Instantiate(prefab_error)};
      PSD_Import[] bs = new PSD_Import[] { lpsd, rpsd };
      bool is_left = SuckLess.Get<Panel>(g).side;
      int k = is_left ? 0 : 1;
      PSD_Import not_g = bs[1 - k];

      // Got the right background of the current layer

      Vector2 p = UICamera.lastTouchPosition;
      Vector3 wp = cam.ScreenToWorldPoint(p);
      Vector3 ip = not_g.transform.worldToLocalMatrix.MultiplyPoint3x4(wp);

      for (int q = 0; q < 2; q++) {
         GameObject win = wins[q];
         Transform pa = bs[q].transform;

         win.layer = pa.gameObject.layer;
         win.transform.parent = pa;
         win.transform.localScale = new Vector3(1, 1, 1);

         win.transform.localPosition = new Vector3(ip.x,ip.y,-100);
         win.transform.parent = pa.parent;
         SuckLess.Get<UISprite>(win).depth = 100;
         Tween t1 = SuckLess.Add<Tween>(win);
         t1.Length = 0.5f;
         t1.Run += (dt) => {
            dt = 2f - dt;
            win.transform.localScale = new Vector3(dt, dt, 1);
            };
         t1.OnFinish += () => {
            Tween y = SuckLess.Add<Tween>(win);
            y.Length = 2;
            y.Run += (dt) => SuckLess.Get<UISprite>(win).alpha = 1 - dt;
            
            };
         }
      Extend_Sound.P(MakeSound.I.sfx_ingame_wrong);
      // k here names the panel opposite the one tapped, because of the crossed wiring in
      // MakeLevel.
      HUD.I.Error(k);
      mode.Error();
      }

   /// <summary>
   /// Ignores calls within 1s of the last error, and targets already found. A cheated find, from
   /// Help, gets red marks and skips the click sound, the special-spot count and the achievement.
   /// </summary>
   void Found(GameObject g, bool is_left, bool cheated) {
      float t = Time.time;
      if (t - last_error < 1)
         return;

      if (found_targets.Contains(g))
         return;

      SuckLess.Add<Vibrant>(g);

      if (!cheated && g.name == current_level.special_spot_name)
         current_level.special_spot.Value++;

      GameObject[] wins = new GameObject[] {Instantiate(prefab_found2), Instantiate(prefab_found2)};
      PSD_Import[] bs = new PSD_Import[] { lpsd, rpsd };

      string left_mark = "ingame_spot_blue", right_mark = "ingame_spot_blue";
      if (cheated) {
         right_mark = left_mark = "ingame_spot_red";
         }
      else {
         // In single-player games, every find is credited to the left side.
         if (!mode.two_players) {
            is_left = true;
         }
         else if (is_left) {
            right_mark = "ingame_spot_green";
            left_mark = "ingame_spot_grey";
            }
         else {
            left_mark = "ingame_spot_blue";
            right_mark = "ingame_spot_grey";
            }
         }

      SuckLess.Get<UISprite>(wins[0]).spriteName = left_mark;
      SuckLess.Get<UISprite>(wins[1]).spriteName = right_mark;

      for (int q = 0; q < wins.Length; q++) {
         GameObject win = wins[q];
         win.layer = bs[q%2].gameObject.layer;
         win.transform.parent = bs[q%2].transform;
         win.transform.localScale = new Vector3(1, 1, 1);

         // Marks go to the centre of the found sprite. Prefabs without a UISprite are moved under
         // FX at the same world position, on FX's layer.
         UISprite e = SuckLess.Get<UISprite>(g);
         Vector3 p = g.transform.localPosition;
         p += new Vector3(e.width / 2, -e.height / 2, -100);
         win.transform.localPosition = p;
         win.transform.parent = bs[q%2].transform.parent;
         
         Vector3 center = win.transform.position;

         UISprite sprite = win.GetComponent<UISprite>();
         if (sprite != null) {
            sprite.depth = 100;
            }
         else {
            win.transform.parent = FX.transform;
            win.transform.position = center;
            NGUITools.SetLayer(win, FX.layer);
            }

         win.transform.localScale = new Vector3(1, 1, 1);
         Tween t1 = SuckLess.Add<Tween>(win);
         t1.Length = 0.5f;
         t1.Run += (dt) => {
            // Scales from 3 down to 1 over half a second.
            dt = 3f - 2f * dt;
            win.transform.localScale = new Vector3(dt, dt, 1);
            };
         t1.Init();
         }
      // c is the count before this find; it indexes the HUD slot and the find sound. After the
      // increment it is the new total, and Won fires when it reaches nb.
      int c = found_targets.Count;
      HUD.I.FoundBy(c, is_left ? 0 : 1, cheated);

      found_targets.Add(g);

      if (!cheated) {
         Extend_Sound.P(MakeSound.I.find[c]);

         // Store the color of the click sound.
         UISprite sp2 = SuckLess.Get<UISprite>(g);
         current_level.Found(sp2.spriteName);

         }

      c++;

      HUD.I.Found(c);
      if (!timeover)
         mode.Found();

      if (!cheated) {
         Achievements.I.nb_differences_found.Value++;
         }

      if (c >= nb) {
         Won();
         }
      }

   // "Free" hack to activate automatically a found when the player loose.
   public void  Help() {
      // Reveals the first target not yet found, as a cheated find.
      for (int u = 0; u < toFind.Count; u++) {
         GameObject y = toFind[u];
         if (found_targets.Contains(y))
            continue;

         Extend_Sound.P(MakeSound.I.sfx_ingame_hints);
         Found(y, true, true);
         break;
         }
      }

   void Update() {

      // cheat_won is consumed on the next frame and triggers a normal win.
      if (cheat_won) {
         cheat_won = false;
         Won();
         }
      }

   public bool cheat_won;
   public bool playing { get { return !won && !timeover; } }
   public bool won;
   public bool timeover;

   public void Won() {
      if (timeover || won)
         return;
      
      // Mode_Blind rounds never end through this method, even after all spots are found.
      if (mode is Mode_Blind)
         return;

      won = true;
      StartCoroutine(DoWon());
      }

   IEnumerator DoWon() {
      // Hides the HUD and waits one second before the mode handles the win.
      HUD.I.HideSelf();
      yield return new WaitForSeconds(1f);
      mode.Won();
      }
   // Call when the counter reached zero.

   public void TimeOver() {
      if (timeover)
         return;
      HUD.I.HideSelf();

      timeover = true;
      HUD.I.Pause();
      StartCoroutine(DoTimeOver());
      }

   /// <summary>
   /// If spots remain, stops the music and reveals exactly one of them through Help; the break
   /// after d reaches 1 ends the loop. Because timeover is already true, that find skips
   /// mode.Found, and a resulting Won returns at once.
   /// </summary>
   IEnumerator DoTimeOver() {
      int nb = 0;
      foreach (var a in toFind) {
         if (found_targets.Contains(a))
            continue;
         nb ++;
         }
      
      if (nb != 0) {
         Music.I.Stop();
         yield return new WaitForSeconds(0.5f);
         

         int d = 0;
         foreach (var a in toFind) {
            if (found_targets.Contains(a))
               continue;
   
            Help();

            yield return new WaitForSeconds(1.5f);
            d ++;
            if (d >= 1)
               break;
            }
         }
      mode.TimeOver();
      }

   /// <summary>
   /// Reacts only when the app is pausing. Nothing happens if a popup is open or the stage camera
   /// renders nothing. Otherwise it fires the HUD pause button.
   /// </summary>
   public void OnApplicationPause(bool status) {
      if (!status) {
         return;
         }
      if (Automata.I.popup != null)
         return;

      if (SuckLess.Get<Camera>(gameObject, "Camera").cullingMask == 0)
         return;

      SuckLess.Find<RunClick>(HUD.I.gameObject, "BTN Pause").OnClick();
      }
   /// <summary>
   /// Lazily sizes stats to the level list, and each level's slots to its spot names, then
   /// increments the slot whose name matches "Spots_" plus name. Any exception, including a name
   /// with no slot, is caught and the count is dropped.
   /// </summary>
   public void HasDifference(int lvl, string name) {
      name = "Spots_" + name;
      try {
         if (stats == null || stats.Length != Loader.I.levels.Length) {
            stats = new InfoLevel[Loader.I.levels.Length];
            for (int e = 0; e < stats.Length; e++) {
               stats[e] = new InfoLevel();
               }
            }
         if (stats[lvl].levels == null || stats[lvl].levels.Length != Loader.I.levels[lvl].spots_name.Length) {
            stats[lvl].levels = new Info[Loader.I.levels[lvl].spots_name.Length];
            for (int e = 0; e < stats[lvl].levels.Length; e++) {
               stats[lvl].levels[e] = new Info();
               stats[lvl].levels[e].name = "Spots_" + Loader.I.levels[lvl].spots_name[e];
               }
            }
         int g = 0;
         for (; g < stats[lvl].levels.Length; g++) {
            Info i = stats[lvl].levels[g];
            if (i == null || i.name == null || i.name == string.Empty)
               break;
            if (i.name == name)
               break;
            }
         Info j = stats[lvl].levels[g];
         if (j == null) j = new Info();
         if (j == null || j.name == null || j.name == string.Empty) {
            j.name = name;
            j.count = 0;
            stats[lvl].levels[g] = j;
            }

         j.count ++;
         }
      catch (System.Exception) {
         }
      }
   /// <summary>
   /// Holds one spot name and how often it was picked during debug counting.
   /// </summary>
   [System.Serializable]
   public class Info {
      public string name;
      public int count;
      }
   [System.Serializable]
   public class InfoLevel {
      public Info[] levels;
      }
   /// <summary>
   /// Per-level spot tallies, filled only by HasDifference in debug mode.
   /// </summary>
   public InfoLevel[] stats;
   }
