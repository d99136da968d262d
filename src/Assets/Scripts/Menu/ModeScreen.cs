/*
 * Builds a difficulty-by-mode grid of saved unlock flags and keeps the mode menu in line with it.
 * Start finds the five mode buttons and gives each a locked-mode alert. It also ties each flag to
 * an achievement counter. Each frame, Update reads the two Choose widgets and sets the title from
 * the chosen mode. It then greys out locked buttons and moves the mode choice off any locked
 * entry.
 */
using UnityEngine;

public class ModeScreen : MonoBehaviour
{
	public Translate title;
	public Choose mode;
	public Choose diff ;

	public ButtonSprite mode_classic;
	public ButtonSprite mode_fast;
	public ButtonSprite mode_blind;
	public ButtonSprite mode_2p;
	public ButtonSprite mode_free;
	public ButtonSprite[] modes;

	public Persistant_bool[][] unlocked;

	void Start ()
	{
		// Each assignment stores the button in its named field and also puts it in the array, so
		// modes[k] and the fields refer to the same buttons.
		modes = new ButtonSprite[5] {
                 mode_classic = SuckLess.Find<ButtonSprite>(this, "BTN Mode Classic"),
                 mode_fast = SuckLess.Find<ButtonSprite>(this, "BTN Mode HardSpot"),
                 mode_blind = SuckLess.Find<ButtonSprite>(this, "BTN Mode Blind"),
                 mode_2p = SuckLess.Find<ButtonSprite>(this, "BTN TwoPlayers"),
                 mode_free = SuckLess.Find<ButtonSprite>(this, "BTN Mode Free"),
		};

		string locked_mode = TextManager.translate ["mode_locked"];
		foreach (var m in modes) {
			// Every button gets the same fallback, which shows the translated locked-mode text
			// looked up once above.
			m.fallback = () => Automata.I.Alert (locked_mode);
		}

		string[] diff_name = new string[] { "easy", "medium", "hard" };
		string[] mode_name = new string[] { "Time Attack", "Fast", "Blind", "Two Players", "Illimited Time" };

		string unlock_msg    = TextManager.translate ["unlock_mode"];
		
		unlocked = new Persistant_bool[3][];

		for (int i = 0; i < unlocked.Length; i++)
		{
			unlocked[i] = new Persistant_bool[modes.Length];
			
			string diff = TextManager.translate[diff_name[i]];

			for (int j=0; j<unlocked[i].Length; j++)
			{
				// Flags are saved under keys built from the two indices: difficulty 1 and mode 2
				// gives "unlocked_1_2", with false passed as the default.
				var pb = Memory.Get("unlocked_"+i+"_"+j, false);
				string mode = TextManager.translate[mode_name[j]];
				if (j == 0)
				{
					// The first mode is unlocked at every difficulty, which also gives the loop at
					// the end of Update a place to stop.
					pb.Value = true;
				} else
				{
					// Mode j watches counter j-1 of the same difficulty, so the counter table has
					// one column fewer than modes.
					var nb = Achievements.I.nb_modes_diff[i][j-1];

					string unlock_text = unlock_msg.Replace("%1", mode).Replace("%2", diff);
					// Once the flag is true the callback returns at once, so the unlock message
					// appears only the first time the counter reaches 1. A true already saved
					// skips the message.
					nb.Do ((int x) => {
						if (pb.Value)
							return;
						pb.Value = (x >= 1);
						if (pb.Value)
						{
							ShowAchievements.I.Show(unlock_text);
						}
					});
				}

				unlocked[i][j] = pb;
			}
		}
	}

	void Update ()
	{
		title = SuckLess.Find<Translate> (this, "lbl_title");

		diff = SuckLess.Find<Choose> (this, "Choose Difficulty");
		mode = SuckLess.Find<Choose> (this, "Choose Mode");
		
		int m = mode.selection;
		
		string title_id = "Choose Mode";
		switch (m)
		{
		case MagmaMenu.MODE_CLASSIC: title_id = "Time Attack"; break;
		case MagmaMenu.MODE_BLIND: title_id = "Blind"; break;
		case MagmaMenu.MODE_FREE: title_id = "Illimited Time"; break;
		case MagmaMenu.MODE_TWO_PLAYERS: title_id = "Two Players"; break;
		case MagmaMenu.MODE_FAST: title_id = "Fast"; break;
		default: title_id = "???"; break;
		}
		
		title.id = title_id;
		
		for (int k = 0; k < modes.Length; k++)
		{
			// Locked modes are forced to state 2. Unlocked ones are reset to 0 only if they were
			// in state 2, so other states are left alone.
			if (unlocked[diff.selection][k].Value)
			{
				if (modes[k].state == 2)
				modes[k].state = 0;
			}
			else
			{
				if (modes[k].state != 2)
				modes[k].state = 2;
			}
		}

		// Steps the mode choice down until it lands on a mode unlocked for the chosen difficulty.
		// Mode 0 is always unlocked, so from a non-negative selection the loop ends there at the
		// latest.
		while (!unlocked[diff.selection][mode.selection].Value)
		{
			mode.selection--;
		}
	}
}
