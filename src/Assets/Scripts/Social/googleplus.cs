/*
 * Drives the sign-in, achievements and leaderboard buttons. If the persisted signInAuto flag
 * (default true) is set and D.HasGameCenter() is false, Start calls D.GameCenterLog(true) once and
 * clears the flag. The connection button passes the negation of D.HasGameCenter(). Each frame
 * Update sets the label to "log_out" and both buttons to state 0 while D.HasGameCenter() is true;
 * otherwise it sets "log_in" and state 2.
 */
using UnityEngine;

public class GooglePlus : MonoBehaviour
{
	ButtonSprite connexion;
	ButtonSprite achievements;
	ButtonSprite leaderboard;
	Translate lbl_connexion;
	Persistant_bool signInAuto;
	
	void Start()
	{
		signInAuto = Memory.Get ("signInAuto", true);
		
		connexion = this.Find<ButtonSprite>("BTN G+ Connexion");
		achievements = this.Find<ButtonSprite>("BTN G+ Achievements");
		leaderboard = this.Find<ButtonSprite>("BTN G+ Leaderboard");
		lbl_connexion = this.Find<Translate>("lbl_g+_login");
		
		if (!D.HasGameCenter() && signInAuto.Value) {
			D.GameCenterLog(true);
			signInAuto.Value = false;
			signInAuto.Refresh();
		}
		
		connexion.gameObject.OnClick().Run += () =>
		{ D.GameCenterLog(!D.HasGameCenter()); };
		
		achievements.gameObject.OnClick().Run += () =>
		{ D.Achievements(); };
		
		leaderboard.gameObject.OnClick().Run += () =>
		{ D.Leaderboard(); };
	}
	
	void Update()
	{
		if(D.HasGameCenter()) {
			if(lbl_connexion.id != "log_out")
				lbl_connexion.id = "log_out";
			if(achievements.state == 2)
				achievements.state = 0;
			if(leaderboard.state == 2)
				leaderboard.state = 0;
		
		} else {
			if(lbl_connexion.id != "log_in")
				lbl_connexion.id = "log_in";
			if(achievements.state != 2)
				achievements.state = 2;
			if(leaderboard.state != 2)
				leaderboard.state = 2;
		}
		
	}
}
