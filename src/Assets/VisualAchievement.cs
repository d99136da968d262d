/*
 * Shows one achievement's progress, stored as an integer percent under a key built from index, and
 * forwards increases to the achievement service through D.Achieve. The percentage setter accepts
 * only rises, capped at 100, and announces completion. Update refreshes the labels and icon only
 * when the whole percent shown changes.
 */
using UnityEngine;
using System;

public class VisualAchievement : MonoBehaviour {

	public int index; // index of achievement

	private Persistant_int percent;
	public PluginProps.Achievement achievID;

		// field
	public string translation=null;
	public string name=null;
	public string description=null;

	public float percentage {
		get {
			AcquirePercent();
			return percent.Value/100.0f;
		}
		set {
			AcquirePercent();
			// A value of 0.456 becomes 45. Values at or below the stored percent are ignored, so
			// this setter never lowers progress.
			int p = (int)Mathf.Floor(100*value);
			if (p>100)
				p=100;
			if (p<=percent.Value)
				return;
			percent.Value=p;

			// The percent is saved before this check, so an achievement without an ID still keeps
			// its progress locally.
			if (achievID==null) return;

			// Shows achievement
			if (p>=100) {
				ShowAchievements.I.Show(TextManager.translate[translation+"_title"]);
			}

			// Send to game center
			D.Achieve(achievID, p);
		}
	}

	/// <summary>
	/// Sends the achievement progress to game center.
	/// </summary>
	public void OnSignIn() {
		if (achievID==null) return;

		AcquirePercent();


		Debug.Log("Achievement.OnSignIn: " + achievID.idIOS + " => " + percent.Value + " ... " + achievID.idAndroid);
		D.Achieve(achievID, percent.Value);
	}

	private void AcquirePercent() {
		// Loads lazily, so the getter, the setter and OnSignIn work even before Start runs.
		if (percent==null)
			percent=Memory.Get("achiev_"+index, 0);
	}

	UILabel lbl_name, lbl_description, lbl_percentage;
	UISprite icon;

	void Start() {
		AcquirePercent();
		lbl_name=SuckLess.Get<UILabel>(gameObject, "lbl_achievement_title");
		lbl_description=SuckLess.Get<UILabel>(gameObject, "lbl_achievement_label");
		lbl_percentage=SuckLess.Get<UILabel>(gameObject, "lbl_achievement_percent");
		icon=SuckLess.Get<UISprite>(gameObject, "tmp_logo_achievement");
	}

	private int current_percentage=-1;

	void Update() {
		int p = (int)Mathf.Floor(100* percentage);
		if (p<0)   p=0;
		if (p>100) p=100;
		if (current_percentage==p) return; // up to date
		current_percentage=p;

		if (!SuckLess.IsEmpty(translation)) {
			name = TextManager.translate[translation+"_title"];
			description=TextManager.translate[translation+"_descr"];
			description=TextManagerOld.CutAt(description, 40);
			// Drops the last character of the cut description.
			description=description.Substring(0, description.Length-1);
		}

		lbl_name.text=name;
		lbl_description.text=description;
		lbl_percentage.text=p+"%";
		gameObject.name="Achievement " + index + ": " + name;
		icon.spriteName=(p==100) ? "tmp_logo_achievement" : "tmp_logo_achievement_off";
	}
}
