/*
 * Builds the level list once in Awake and serves it through the static I, which the constructor
 * sets. Every line of the index text with exactly three fields goes to MakeLevel. MakeLevel reads
 * the layout, loads the background, gives a child UIAtlas one sprite per spot and binds progress
 * to Memory keys. RandomLevel, FindLevel and DoCloud then read that array.
 */
using UnityEngine;
using System.Collections.Generic;

// The game's images: Resources/Levels/levels.txt lists them ("layout,music,special spot" a line),
// each layout is the PSD_Import data of its image.
public class Loader : MonoBehaviour
{
	public static Loader I;

	public Loader()
	{
		I = this;
	}

	public class Level
	{
		public int index;
		public UIAtlas atlas;
		public string texture;
		public TextAsset data;
		public Texture background;
		public Media.Music music;
		public string[] spots_name;
		public string special_spot_name;
		public Persistant_bool available;
		public Persistant_int best_stars;
		public Persistant_int nb_played;
		public Persistant_int special_spot;
		public Persistant_bool[] found_spots;
		public string inappID;
		public string price = string.Empty;
		public int cost = 100;

		public void Found(string spriteName)
		{
			// IndexOf gives -1 for a name that is no spot, which changes nothing; a repeated name
			// marks only its first slot.
			int i = System.Array.IndexOf(spots_name, spriteName);
			if (i >= 0)
				found_spots[i].Value = true;
		}
	}

	public const string folder = "Levels";
	public Level[] levels;
	public int hack_force_level = -1;
	public bool is_replay;
	public int previous_index = -1;

	void Awake()
	{
		TextAsset index = (TextAsset)Resources.Load(folder + "/levels", typeof(TextAsset));
		List<Level> all = new List<Level>();
		foreach (string line in index.text.Split('\n'))
		{
			// Trim drops a trailing '\r'. Lines without exactly three fields, like the empty one
			// after a final newline, are skipped, so each level's index stays equal to its
			// position in levels.
			string[] toks = line.Trim().Split(',');
			if (toks.Length == 3)
				all.Add(MakeLevel(all.Count, toks[0], toks[1], toks[2]));
		}
		levels = all.ToArray();
	}

	Level MakeLevel(int i, string file, string music, string special)
	{
		Level l = new Level();
		l.index = i;
		l.texture = folder;
		l.data = (TextAsset)Resources.Load(folder + "/" + file, typeof(TextAsset));
		l.music = (Media.Music)typeof(Media.Musics).GetField(music).GetValue(null);
		l.special_spot_name = special;
		// Counts from 1 in three digits: index 0 gives image001, index 11 gives image012.
		l.inappID = "com.renrivan.game.std.image" + (i + 1).ToString("000");

		// Layer 0 is the background, the others are the differences (named like their images).
		string[] lines = l.data.text.Split('\n');
		// The second line holds the layer count. Less the background, a count of 6 gives 5 spots,
		// named in lines[5] to lines[9], while lines[4] ends with the background file.
		int n = PSD_Import.Parse(lines[1]) - 1;
		string[] bg = lines[4].Trim().Split(',');
		l.background = (Texture)Resources.Load(folder + "/" + bg[bg.Length - 1], typeof(Texture));
		l.spots_name = new string[n];
		for (int k = 0; k < n; k++)
			l.spots_name[k] = lines[5 + k].Split(',')[0].Trim();

		GameObject go = new GameObject("Atlas " + file);
		go.transform.parent = transform;
		l.atlas = go.AddComponent<UIAtlas>();
		foreach (string s in l.spots_name)
			l.atlas.AddSprite(s);

		string key = "level" + i + "_";
		// Keys carry the level index, as in level3_found_2; only levels 0 and 1 start out
		// available.
		l.available = Memory.Get(key + "available", i < 2);
		l.best_stars = Memory.Get(key + "best_stars", 0);
		l.nb_played = Memory.Get(key + "nb_played", 0);
		l.special_spot = Memory.Get(key + "special_spot", 0);
		l.found_spots = new Persistant_bool[n];
		for (int k = 0; k < n; k++)
			l.found_spots[k] = Memory.Get(key + "found_" + k, false);
		return l;
	}

	// The forced level if any (once), else an available one, another than the previous where there is another.
	public Level RandomLevel()
	{
		// Both flags are read and cleared up front, so each applies to one call only.
		int i = hack_force_level;
		bool replay = is_replay;
		hack_force_level = -1;
		is_replay = false;
		if (i < 0)
		{
			List<int> choice = new List<int>();
			foreach (Level l in levels)
				if (l.available.Value && l.index != previous_index)
					choice.Add(l.index);
			// With no other available level it falls back to the previous one, or to 0 before any
			// pick.
			i = choice.Count > 0 ? choice[Random.Range(0, choice.Count)] : (previous_index < 0 ? 0 : previous_index);
		}
		previous_index = i;
		Level level = levels[i];
		if (!replay)
		{
			level.nb_played.Value++;
			Achievements.I.nb_images_played.Value++;
		}
		return level;
	}

	public Level FindLevel(string inappID)
	{
		foreach (Level l in levels)
			if (l.inappID == inappID)
				return l;
		return null;
	}

	// One byte a level: 1 when owned.
	public static void DoCloud()
	{
		byte[] data = new byte[I.levels.Length];
		for (int i = 0; i < data.Length; i++)
			data[i] = (byte)(I.levels[i].available.Value ? 1 : 0);
		D.SendCloud(data);
	}
}
