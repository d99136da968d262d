/*
 * Loads translation tables from text assets under Resources/Languages and looks strings up in
 * them. Awake loads English, then overlays the device language without clearing, so keys that
 * language lacks keep their English text. LoadLanguage parses msgid/msgstr pairs into textTable,
 * which maps id to text, and reftable, which maps text to id. GetText reads the first table and
 * FindId the second. Store descriptions come from Resources/Descriptions and are rewrapped into
 * lines of roughly 40 characters.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class TextManagerOld : MonoBehaviour {
	public static TextManagerOld I_=null;
	/// <summary>
	/// Finds and caches the scene instance on first use. Unity's object truth test also treats a
	/// destroyed instance as missing.
	/// </summary>
	public static TextManagerOld I {
		get {
			if (!I_) I_=FindObjectOfType<TextManagerOld>();
			return I_;
		}
	}

	static Hashtable textTable; // { id-->"translate", ... }
	public static Hashtable reftable;

	/// <summary>
	/// Maps the device's system language to a resource file name, and any language not listed falls
	/// back to "en".
	/// </summary>
	public static string FindLanguage() {
		switch (Application.systemLanguage) {
		case SystemLanguage.Czech           : return "cz";
		case SystemLanguage.Danish          : return "da";
		case SystemLanguage.German          : return "de";
		case SystemLanguage.Spanish         : return "es";
		case SystemLanguage.Finnish         : return "fi";
		case SystemLanguage.Hungarian       : return "hu";
		case SystemLanguage.SerboCroatian   : return "hr";
		case SystemLanguage.Indonesian      : return "id";
		case SystemLanguage.Italian         : return "it";
		case SystemLanguage.Japanese        : return "ja";
		case SystemLanguage.Korean          : return "ko";
		case SystemLanguage.Lithuanian      : return "lt";
		case SystemLanguage.Dutch           : return "nl";
		case SystemLanguage.Greek           : return "el";
		case SystemLanguage.Polish          : return "pl";
		case SystemLanguage.Portuguese      : return "pt";
		case SystemLanguage.Romanian        : return "ro";
		case SystemLanguage.Russian         : return "ru";
		case SystemLanguage.Swedish         : return "sv";
		case SystemLanguage.Turkish         : return "tr";
		case SystemLanguage.Chinese         : return "zh";
		case SystemLanguage.English         : return "en";
		case SystemLanguage.French          : return "fr";
		case SystemLanguage.ChineseTraditional:return "zhtw";
		case SystemLanguage.ChineseSimplified:return "zhcn";
		case SystemLanguage.Vietnamese      : return "vi";
		case SystemLanguage.Ukrainian       : return "uk";
		case SystemLanguage.Afrikaans       : return "af";
		case SystemLanguage.Arabic          : return "ar";
		case SystemLanguage.Basque          : return "eu";
		case SystemLanguage.Belarusian      : return "by";
		case SystemLanguage.Bulgarian       : return "bg";
		case SystemLanguage.Catalan         : return "ca";
		case SystemLanguage.Estonian        : return "et";
		case SystemLanguage.Faroese         : return "fo";
		case SystemLanguage.Hebrew          : return "iw";
		case SystemLanguage.Icelandic       : return "is";
		case SystemLanguage.Latvian         : return "lv";
		case SystemLanguage.Norwegian       : return "no";
		case SystemLanguage.Slovak          : return "sk";
		case SystemLanguage.Slovenian       : return "sl";
		case SystemLanguage.Thai            : return "th";
		case SystemLanguage.Unknown         : return "en";
		default:
			break;
		}
		return "en";
	}

	private static string _filename="";

	public static string[] all_languages = {"cz", "da", "de", "es", "fi", "hu", "hr", "id", "it", "ja", "ko", "no", "lt", "nl", "el", "pl", "pt", "ro", "ru", "sv", "tr", "zh", "en", "fr", "zhtw", "zhcn", "vi", "uk","af","ar","eu","by", "bg", "ca", "et", "fo", "iw", "is", "lv", "no", "sk", "sl", "th" };


	public string Changelog() {
		return
			"Version 1.0.3:\n- Achievements Fixes.\n- Faster Loading.\n\n"+
				"Version 1.0.2:\n- Bug Fixes.\n\n"+
				"Version 1.0.1:\n- Fix typos.\n\n"+
				"Version 1.0.0:\n- First Release.\n";
	}

	void Awake() {
		// English is loaded with clearing first, and SetLanguage then loads with clear false, so
		// the second pass only overwrites the keys it defines.
		LoadLanguage("en");
		
		string lg = FindLanguage();

		SetLanguage(lg);
	}

	public string lang="en";
	public void SetLanguage(string lg, bool clear = false) {
		lang = lg;
		_filename = Filename(lg);
		LoadLanguage(_filename, clear);
	}

	public static string Filename(string lg) {
		return lg;
	}
	
	public static string FullPath(string lg) {
		return "Languages/"+Filename(lg);
	}
	
	/// <summary>
	/// True only if a text asset exists at Languages/&lt;lg&gt;.
	/// </summary>
	public static bool SupportedLanguage(string lg) {
		string fullpath=FullPath(lg);
		var text = Resources.Load(fullpath, typeof(TextAsset));
		bool support = (text!=null);
		return support;
	}

	public static bool LoadLanguage(string filename, bool clear=true) {
		Debug.Log("load language "+filename+" clear="+clear);
		_filename=filename;
		if (filename==null) {
			textTable=null;
			return false;
		}
		string fullpath = "Languages/"+filename;
		var text = (TextAsset)Resources.Load(fullpath, typeof(TextAsset));
		// A missing non-English file falls back to English with clear left true, which wipes what
		// was loaded before. A missing English file returns false and leaves the tables as they
		// were.
		if (text==null) {
			if (filename!="en")
				return LoadLanguage ("en");
			return false;
		}
		if (textTable==null) {
			textTable=new Hashtable();
			reftable=new Hashtable ();
		}
		
		if (clear) {
			textTable.Clear();
			reftable.Clear();
		}
		StringReader sr = new StringReader(text.text + "\n\n"); // a blank line ends the last pair too
		string id=null;
		string trad=null;
		string ln;
		bool inString=false;
		while ((ln=sr.ReadLine())!=null) {
			// Lines are not trimmed while inside a multi-line msgstr, so continuation text keeps
			// its own spacing.
			if (!inString) 
				ln=ln.Trim ();
			
			// Substring drops the seven-character prefix and the closing quote, so msgid "play"
			// stores play.
			if (ln.StartsWith("msgid \"")) {
				id=ln.Substring (7,ln.Length-8);
			} else if (ln.StartsWith("msgstr \"")) {
				// A msgstr line ending in an unescaped quote is complete. Otherwise later lines
				// are appended with no separator until one ends in an unescaped quote.
				if (ln.EndsWith ("\"") && !ln.EndsWith ("\\\"")) {
					trad=ln.Substring (8,ln.Length-9);
					inString=false;
				} else {
					trad=ln.Substring (8,ln.Length-8);
					inString=true;
				}
			}else if (inString) {
				if (ln.EndsWith ("\"") && !ln.EndsWith ("\\\"")) {
					trad+=ln.Substring (0,ln.Length-1);
					inString=false;
				} else {
					trad+=ln.Substring (0,ln.Length);
					inString=true;
				}
			}
			else if (id!=null && trad!=null) {
				// Any other line, such as a blank one, commits the pending pair. A repeated id or
				// text overwrites the earlier entry in its table.
				inString=false;
				// create a reference hashtable
				if (!reftable.Contains(trad))
					reftable.Add (trad, id);
				else
					reftable[trad]=id;
				if (!textTable.Contains(id))
					textTable.Add (id, trad);
				else
					textTable[id]=trad;
				trad=id=null;
			}
		}
		sr.Close ();
		return true;
	}

	public string Description() {
		return Description (lang);
	}
	public static string Description(string lang) {
		return FormatDescription (GetDescription (lang));
	}
	
	/// <summary>
	/// A missing description in another language falls back to the English text with a request for
	/// translation appended. A missing English description yields "...".
	/// </summary>
	public static string GetDescription(string lang) {
		string fullpath="Descriptions/"+lang;
		var text = Resources.Load(fullpath, typeof(TextAsset)) as TextAsset;
		bool noDescr=(text==null);
		if (noDescr) {
			if (lang=="en")
				return "...";
			// create an english version
			string engVersion=GetDescription ("en");
			string endVers="If you would like to translate this game in your language, send us an e-mail at support@studio.example !";
			return engVersion+endVers;
		}
		
		return text.text;
	}
	
	/// <summary>
	/// Paragraph breaks (double CRLF) are swapped for a marker so that single CRLF breaks can
	/// become spaces, then restored as double newlines before wrapping at 40.
	/// </summary>
	private static string FormatDescription(string text) {
		string newParagr="¤¤¤";
		return WithParagraph(text
		                     .Replace ("\r\n\r\n", newParagr)
		                     .Replace ("\r\n", " ")
		                     .Replace (newParagr, "\n\n"),40);
	}
	
	///
	/// Formats text to paragraph
	/// 
	private static string WithParagraph(string text, int n) {
		//Cut by '\n' blocks
		string[] txts = text.Split('\n');
		var newTxt = string.Empty;
		foreach (var txt in txts)
			newTxt = newTxt + CutAt(txt, n);
		return newTxt.Substring(0, newTxt.Length - 2);
	}
	
	/// <summary>
	/// Greedy wrap: each word is added after a space, and a line is emitted as soon as it passes n,
	/// including the word that pushed it over. Lines can therefore exceed n and begin with a space;
	/// for example, n=5 with "aa bb cc" gives " aa bb\n cc\n".
	/// </summary>
	public static  string CutAt(string text, int n) {
		var newTxt = string.Empty;
		var sTxt = string.Empty;
		string[] splitTxt = text.Split(' ');
		for (int i = 0; i < splitTxt.Length; i++) {
			sTxt = sTxt + " " +  splitTxt[i];
			if (sTxt.Length > n) {
				newTxt = newTxt + sTxt + '\n';
				sTxt = string.Empty;
			}
		}
		newTxt = newTxt + sTxt + '\n';
		return newTxt;
	}

	/// <summary>
	/// Uses the table filled by LoadLanguage, and returns id unchanged before anything is loaded.
	/// </summary>
	public static string GetText(string id) {
		return GetText (textTable, id);
	}

	///
	/// translates given id to a string
	/// 
	public static string GetText(Hashtable textTable, string id) {
		string result = null;

		string word = id;
		if (word!=null) word=word.Replace ("\n", @"\n");
		if ( (word!=null) && (textTable!=null) ) {
			if (textTable.ContainsKey(word)) {
				result = (string)textTable[word];
				if (result.Length>0) {
					result = result.Replace (@"\n", "\n");
				} else result=null;
			} else {
				result=null;
			}
		} else {
			result=null;
		}
		if (result == null) 
			return id;
		return result;
	}

	/// <summary>
	/// Reverse lookup from displayed text to id. If no table is loaded yet, it first runs Awake on
	/// the scene instance, and text it does not know gives null.
	/// </summary>
	public static string FindId(string val) {
		if (val == null) return null;
		if (reftable == null) I.Awake();
		if (!reftable.ContainsKey(val)) return null;
		return (string)reftable[val];
	}
}
