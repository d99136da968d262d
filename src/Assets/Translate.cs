/*
 * Each frame, writes the TextManager.translate entry for id into the UILabel, upper-cased if
 * asked. When id is empty, it is first found by a reverse lookup of the lower-cased label text.
 * Start runs this once right away.
 */
using UnityEngine;

public class Translate : MonoBehaviour {
	public string id;
	UILabel lbl;
	public bool Captitalize = false;
	public string lang = null;
	public string translation;
	
	void Start() {
		lang = null; 
		lbl = SuckLess.Get<UILabel>(gameObject); 
		Update();
	}
	
	void Update() { 
		lang = TextManagerOld.I.lang;
		string t = lbl.text;
		if (SuckLess.IsEmpty(id))
			id=TextManagerOld.FindId(t.ToLower());
		if (! SuckLess.IsEmpty(id))
			t = TextManager.translate[id];
		translation=t;
		
		if (! SuckLess.IsEmpty(t)) {
			if (Captitalize)
				t = t.ToUpper();
			
			lbl.text = t;
		}
	}
}
