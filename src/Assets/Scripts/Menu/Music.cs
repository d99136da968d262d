using UnityEngine;
using System;
using System.Collections;

public class Music : MonoBehaviour
{
	public const float fade_time = .3f;

	public bool configureMusics = false;

	public static Music I;
	public int index = -1;
	public Media.Music[] musics;
	private Media.Music music_menu;
	private Media.Music latest_music;

	public Music() { I = this; }

	public void Awake()
	{
		Media.AudioPlayerEx.MusicEnabled = true;
		Media.AudioPlayerEx.Initialize(gameObject);

		if(Automata.I.is_BrazilMode) {
			music_menu = Media.Musics.music_menu_brazil;
		} else {
			music_menu = Media.Musics.music_menu;
		}

		musics = new Media.Music [] {
			music_menu,
			Media.Musics.music_vip,
			Media.Musics.music_shop,
			Media.Musics.music_goodjob,
			Media.Musics.music_goodjob,
			Media.Musics.music_theme_christmas,
			Media.Musics.music_theme_circus2,
			Media.Musics.music_theme_home,
			Media.Musics.music_theme_museum,
			Media.Musics.music_theme_park
		};
	}
	public void Start()
	{
		Pref.I.Music.Do(
			delegate(bool b) {
				if (!b) Stop();
				else ResumeMusic();
			}
		);
	}
	public void Stop(Media.Music but = null)
	{
		foreach (var m in musics) {
			if (m == but)continue;
			if (m == null)continue;
			if (m.isPlaying) m.StopMusic();
		}
	}
	/// <summary>
	/// A track not in the list falls back to index 0, the menu theme.
	/// </summary>
	public void Play(Media.Music m)
	{
		int index = 0;
		for (int i = 0; i < musics.Length; ++i)
			if (musics[i] == m) {
				index = i;
				break;
			}
		Play(index);
	}
	public void Play(int i)
	{
		if (!Pref.I.Music.Value) return;
		if (!musics.Contains(i)) return;
		var m = musics[i];
		if (m == null) return;
		// Returning early keeps a looping track from being faded out and in again when the same
		// index is requested.
		if (index == i && m.isPlaying) // il passe en boucle, il ne faut pas renouveler le swhoing tac tac
			return;
		index = i;
		Stop(m);
		m.PlayMusic();
		latest_music = m;
	}
	public void ResumeMusic()
	{
		Play(latest_music);
	}
	public void FadeIn(Media.Music m)
	{
		if (m == null) return;
		if (m.isPlaying) return;
		StartCoroutine (DoFade(m, true, (float t) => t));
	}
	public void FadeOut(Media.Music m)
	{
		if (!m.isPlaying) return;
		StartCoroutine (DoFade(m, false, (float t) => 1F - t));
	}
	IEnumerator DoFade(Media.Music m, bool state, Func<float,float> map)
	{
		// For a fade-in the clock starts after the fade_time wait. Example: fade_time 0.3, 0.15 s
		// later t = 0.5, so the volume is 0.5 rising or 0.5 falling.
		float start = Time.time + (state ? fade_time : 0F);
		if (state) yield return new WaitForSeconds (fade_time);
		if (state) {
			m.Play();
		}
		while (true) {
			float t = Time.time - start;
			t /= fade_time;
			bool done = t > 1F;
			if (t < 0F) t = 0F;
			if (done) t = 1F;
			m.source.volume = map(t);
			if (done) break;
			yield return null;
		}
		if (!state) {
			m.Stop();
		}
	}
}
public static class Extend_Music
{
	public static void PlayMusic(this Media.Music m)
	{
		Music.I.FadeIn(m);
	}
	public static void StopMusic(this Media.Music m)
	{
		Music.I.FadeOut(m);
	}
}
