/*
 * Plays or stops the confetti systems depending on the in-game camera and game state, and hides
 * itself outside Brazil mode. Keys 1 and 2 toggle the render mode and the play flag.
 */
using UnityEngine;

public class Confetti : MonoBehaviour
{
	public ParticleSystem[] confetti;
	bool b_isMesh;
	bool b_playParticles = true;

	void Start()
	{
		if(!Automata.I.is_BrazilMode)
			gameObject.SetActive(false);
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Alpha1))
		{
			b_isMesh = !b_isMesh;
			for(int i = 0; i < confetti.Length; i++)
			{
				ParticleSystemRenderer pSystem = (ParticleSystemRenderer)confetti[i].GetComponent<Renderer>();
	
				if(b_isMesh)
				{
					pSystem.renderMode = ParticleSystemRenderMode.Mesh;
				}
				else
				{
					pSystem.renderMode = ParticleSystemRenderMode.Billboard;
				}
			}
		}
		if(Input.GetKeyDown(KeyCode.Alpha2))
		{
			b_playParticles = !b_playParticles;
			if(b_playParticles)
				PlayParticles();
			else
				StopParticles();
		}

		// Looked up every frame. While the game is live (camera active, receiving events, not won,
		// not timed out), a false flag stops the particles; otherwise a true flag plays them.
		ingame_camera = SuckLess.Get<UICamera>(InGame.I.gameObject, "Camera");
		if(ingame_camera != null && ingame_camera.gameObject.activeInHierarchy
			&& ingame_camera.eventReceiverMask != 0 && !InGame.I.won && !InGame.I.timeover)
		{
			if(!b_playParticles)
				StopParticles();
		}
		if(ingame_camera == null || !ingame_camera.gameObject.activeInHierarchy
			|| ingame_camera.eventReceiverMask == 0 || InGame.I.won || InGame.I.timeover)
		{
			if(b_playParticles)
				PlayParticles();
		}
	}

	/// <summary>
	/// Stops and clears each system, then inverts b_playParticles, as PlayParticles also does.
	/// </summary>
	public void StopParticles()
	{
		for(int i = 0; i < confetti.Length; i++)
		{
			confetti[i].Stop();
			confetti[i].Clear();
		}
		b_playParticles = !b_playParticles;
	}

	public void PlayParticles()
	{
		for(int i = 0; i < confetti.Length; i++)
		{
			confetti[i].Play();
			// Lifetime is set to 3.24 seconds each time the system is started.
			confetti[i].startLifetime = 3.24f;
			confetti[i].GetComponent<Renderer>().enabled = true;
		}
		b_playParticles = !b_playParticles;
	}

	UICamera ingame_camera;
}
