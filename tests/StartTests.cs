// The game's start, played through the host's scene.
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsHomeWithMusicAndCoins()
	{
		Game.Start();
		// Right after start, the home screen must be the current one, before any label or music is
		// checked.
		Assert.Equal(Main.home, Game.Current);
		Assert.Equal("10", Game.Label("lbl_credit"));
		Assert.Equal("home_title", Game.Label("home_title"));
		// The check passes if any entry named music_menu is playing, even when other tracks play
		// too.
		Assert.Contains(Music.I.musics, m => m.isPlaying && m.name == "music_menu");
		Game.NoError();
	}
}
