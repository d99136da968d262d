using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ScratchTP
{
	ITestOutputHelper o;
	public ScratchTP(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Retry()
	{
		Game.Start();
		MagmaMenu.I.first_game.Value = false;
		Game.Press("c");
		Game.Press("g", 2);
		while (InGame.I.found_targets.Count < InGame.I.nb) { var r = UICamera.ListDrawn().First(d => d.widget == InGame.I.toFind.First(g => !InGame.I.found_targets.Contains(g)).GetComponent<UIWidget>()).rect; Engine.Touch(r.x + r.width / 2, r.y + r.height / 2); Game.Wait(0.5f); }
		Game.Wait(1.5f);
		Game.Click("unityads_btn_no_off", 3);
		o.WriteLine(HUD.I.nb_targets + " " + HUD.I.nb_found + " " + HUD.I.nb_cheated);
		Game.Press("c", 2);
		o.WriteLine(Game.Screen());
		o.WriteLine(HUD.I.nb_targets + " " + HUD.I.nb_found + " " + HUD.I.nb_cheated);
		Game.Press("h");
		o.WriteLine(HUD.I.nb_targets + " " + HUD.I.nb_found + " " + HUD.I.nb_cheated);
		while (InGame.I.found_targets.Count < InGame.I.nb) { var r = UICamera.ListDrawn().First(d => d.widget == InGame.I.toFind.First(g => !InGame.I.found_targets.Contains(g)).GetComponent<UIWidget>()).rect; Engine.Touch(r.x + r.width / 2, r.y + r.height / 2); Game.Wait(0.5f); }
		o.WriteLine(HUD.I.nb_targets + " " + HUD.I.nb_found + " " + HUD.I.nb_cheated);
		Game.Wait(1.5f);
		o.WriteLine(Game.Screen());
		Game.Click("unityads_btn_no_off", 3);
		o.WriteLine(HUD.I.nb_targets + " " + HUD.I.nb_found + " " + HUD.I.nb_cheated);
		o.WriteLine(Game.Screen());
	}
}
