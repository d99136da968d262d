/*
 * Fills in the end-of-image results screen when the stage is entered. Start looks up the labels by
 * name once, and any label this screen lacks stays null and is skipped. OnEnter reads the round's
 * counts and times from HUD. It uses the presence of the left star sprite to choose between the
 * one-player star rule and the two-player comparison. It then updates achievement counters and
 * time records and reports the result to InGame's mode through FinishGame.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;
using Media;

public class GoodJob : Stage {

    public static GoodJob I;
    UILabel lbl_errors;
    UILabel lbl_time_used;
    UILabel lbl_total_errors;
    UILabel lbl_time_left;
    UILabel lbl_total_time;
    UILabel lbl_total_errors_p1;
    UILabel lbl_total_errors_p2;
    UILabel lbl_total_found_p1;
    UILabel lbl_total_found_p2;
    UILabel lbl_total_found_players;
    UILabel lbl_increment_money;

    public GoodJob() {
        I = this;
    }

    void Start() {
        lbl_errors              = SuckLess.Find<UILabel>(this, "LBL Errors");
        lbl_time_used           = SuckLess.Find<UILabel>(this, "LBL Time Used");
        lbl_total_errors        = SuckLess.Find<UILabel>(this, "LBL Total Errors");
        lbl_time_left           = SuckLess.Find<UILabel>(this, "LBL Time Left");
        lbl_total_time          = SuckLess.Find<UILabel>(this, "LBL Total Time");
        lbl_increment_money     = SuckLess.Find<UILabel>(this, "lbl_increment_credit");
        lbl_total_errors_p1     = SuckLess.Find<UILabel>(this, "LBL Total Errors P1");
        lbl_total_errors_p2     = SuckLess.Find<UILabel>(this, "LBL Total Errors P2");
        lbl_total_found_p1      = SuckLess.Find<UILabel>(this, "lbl_count_p1");
        lbl_total_found_p2      = SuckLess.Find<UILabel>(this, "lbl_count_p2");
        lbl_total_found_players = SuckLess.Find<UILabel>(this, "lbl_total");
    }
    
    public override void OnEnter() {
        base.OnEnter();

        // First Game is always Solo and Easy
        if(MagmaMenu.I.first_game.Value) {
            MagmaMenu.I.first_game.Value = false;
            SuckLess.Get<ModeScreen>(Main.mode).mode.selection = MagmaMenu.MODE_CLASSIC;
        }

        if(lbl_errors != null) lbl_errors.text = HUD.I.nb_errors + " errors";
        if(lbl_time_used != null) lbl_time_used.text = "- " + Mathf.Round(HUD.I.TimeUsed());
        
        // The later assignment from nb_total_errors replaces this text.
        if(lbl_total_errors != null) lbl_total_errors.text = 42 + "";

        if(lbl_time_left != null) lbl_time_left.text = Extend_float.ShowTime(HUD.I.RemainingTime());
        if(lbl_total_errors != null) lbl_total_errors.text = "" + HUD.I.nb_total_errors;
        if(lbl_total_time != null) lbl_total_time.text = Extend_float.ShowTime(HUD.I.TotalTime());

        if(lbl_total_errors_p1 != null) lbl_total_errors_p1.text = "Errors: " + HUD.I.nb_total_errors_p1;
        if(lbl_total_errors_p2 != null) lbl_total_errors_p2.text = "Errors: " + HUD.I.nb_total_errors_p2;
        if(lbl_total_found_p1  != null) lbl_total_found_p1 .text =    "" + HUD.I.nb_found_p1;
        if(lbl_total_found_p2  != null) lbl_total_found_p2 .text =    "" + HUD.I.nb_found_p2;
        if(lbl_total_found_players != null) lbl_total_found_players.text = ""+HUD.I.nb_total_found_p1 + "/" + HUD.I.nb_total_found_p2;

        if(lbl_increment_money != null) {
            // The credit shown is doubled when useUnityAds is set. For example, an increment of 5
            // displays "+ 10  ", and a value of 0 or less leaves the label empty.
            var base_ = InGame.I.mode.increment_money;
			if(Automata.I.useUnityAds){
				base_ = InGame.I.mode.increment_money * 2;
			}
			var text = string.Empty;
			if( base_ > 0){
				text = "+ "+ base_ + "  " ;
			}
			lbl_increment_money.text = text;
        }

        // SHOW STARS ON SCREEN
        int starf = 0;
        var star = new UISprite[] { SuckLess.Find<UISprite>(gameObject, "goodjob_star_left_on"), 
                    SuckLess.Find<UISprite>(gameObject, "goodjob_star_center_on"),
                    SuckLess.Find<UISprite>(gameObject, "goodjob_star_right_on")};
        // Only the one-player layout has the star sprites, so a null first star selects the
        // two-player branch.
        if(star[0]) { // Rule for 1-Player Games
            // For example, 10 targets, 9 found and 0 cheated leave 1 target, which earns 3 - 1 = 2
            // stars. nb is clamped at 0, but starf keeps the unclamped value.
            var targets_left = HUD.I.nb_targets - HUD.I.nb_found + HUD.I.nb_cheated;
            int nb = starf = 3 - targets_left; if(nb < 0) nb = 0;
            for(int nbi = 0; nbi < star.Length; ++nbi) {
                var show = nbi < nb;
                var starnbi = star[nbi];
                starnbi.alpha = show ? 1 : 0;
                var psd = starnbi.GetComponent<PSD_Layer>();
                if(psd == null) continue;
                psd.is_visible = show;
                // Each star's appear animation is delayed by its index in seconds, which lines up
                // with the one-second steps in StarAppearSound. Stars without a PSD_Layer skip
                // both visibility and animation.
                starnbi.gameObject.Get<AnimLive>().Appear(nbi * 1f);
            }
            StartCoroutine(StarAppearSound(nb));
            switch(nb) {
            // The default case is reached only when nb is above 3, which needs more found targets
            // than targets plus cheats.
            default:
                Debug.LogError("Unknown number of stars: " + nb);
                break;
            case 0:
                Achievements.I.nb_full_lost.Value++;
                break;
            case 1:
                Achievements.I.nb_images_1_stars.Value++;
                break;
            case 2:
                Achievements.I.nb_images_2_stars.Value++;
                break;
            case 3:
                Achievements.I.nb_images_3_stars.Value++;
                break;
            }
            // A clean three-star round counts separately only when the image had no errors.
            if(nb == 3 && HUD.I.nb_errors == 0)
                Achievements.I.nb_images_3_stars_no_errors.Value++;
            InGame.I.mode.FinishGame(nb);
        }
        else { // Rule for 2-Player Games
            var highlight_left  = SuckLess.Find<StarFace>(this, "Star Left");
            var highlight_right = SuckLess.Find<StarFace>(this, "Star Right");
            var equality = HUD.I.nb_found_p1 == HUD.I.nb_found_p2;
            var p1_wins = HUD.I.nb_found_p1 > HUD.I.nb_found_p2;
            if(equality) {
                Achievements.I.nb_2players_equality.Value++;
                highlight_left.star = highlight_right.star = StarFace.OK;
            }
            else if(p1_wins) {
                highlight_left.star = StarFace.WINNER;
                highlight_right.star = StarFace.LOOSER;
            }
            else {
                highlight_left.star = StarFace.LOOSER;
                highlight_right.star = StarFace.WINNER;
            }
            if(!equality) {
                // A win where the loser found nothing counts as a full loss for that player.
                if(HUD.I.nb_found_p1 == 0 || HUD.I.nb_found_p2 == 0) {
                    Achievements.I.nb_2players_full_lost.Value++;
                }
            }
            // Two-player rounds always report 1 to FinishGame, whatever the outcome.
            InGame.I.mode.FinishGame(1);
        }
        var remaining = HUD.I.RemainingTime();
        var worst = Achievements.I.worst_time_at_the_end_of_image.Value;
        // Records are stored as whole seconds, truncated by the int cast.
        if(remaining < worst)Achievements.I.worst_time_at_the_end_of_image.Value = (int)remaining;
        var time_used = HUD.I.TimeUsed();
        var best = Achievements.I.best_time_image.Value;
        // The best time is recorded only when starf is exactly 3.
        if(time_used < best && starf == 3)Achievements.I.best_time_image.Value = (int)time_used;
    }

    /// <summary>
    /// Plays one sound per star slot, one second apart: a star sound for each earned star and the
    /// wrong sound for each missing one.
    /// </summary>
    private IEnumerator StarAppearSound(int nb) {
        for(int i = 0; i < 3; ++i) {
            if(i < nb) 
                switch(i) {
                case 0: Extend_Sound.P(MakeSound.I.sfx_ingame_star1); break;
                case 1: Extend_Sound.P(MakeSound.I.sfx_ingame_star2); break;
                case 2: Extend_Sound.P(MakeSound.I.sfx_ingame_star3); break;
                }
            else Extend_Sound.P(MakeSound.I.sfx_ingame_wrong); 
            yield return new WaitForSeconds(1f);
        }
    }

}
