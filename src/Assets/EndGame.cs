/*
 * On entering this stage, shows HUD's total time and error count, then after one second starts a
 * new game.
 */
using UnityEngine;
using System.Collections;

public class EndGame : Stage {

    public static EndGame I;

    public EndGame() {
        I = this;
    }

    public override void OnEnter() {
        SuckLess.Find<UILabel>(this, "LBL Total Time"  ).text = Extend_float.ShowTime(HUD.I.TotalTime());
        SuckLess.Find<UILabel>(this, "LBL Total Errors").text = HUD.I.nb_total_errors + " errors";
        StartCoroutine(ExitSoon());
    }

    public IEnumerator ExitSoon() {
        yield return new WaitForSeconds(1);
        InGame.I.NewGame();
    }
}
