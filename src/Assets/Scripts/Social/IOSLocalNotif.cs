/*
 * Keeps one persistent instance and destroys later duplicates together with their GameObject. It
 * calls createNotifs on Awake and whenever the app resumes, and createNotifs returns early while
 * PluginScript.Instance is null.
 */
using UnityEngine;

public class IOSLocalNotif : MonoBehaviour
{
	private static IOSLocalNotif instance = null;

	public static IOSLocalNotif Instance
	{
		get
		{
			return instance;
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(!pauseStatus) {
			createNotifs();
		}
	}

	// Place the game object singleton-persistent
	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(this);
			Destroy(this.gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(this);
		createNotifs();
	}

	public void createNotifs()
	{
		if(PluginScript.Instance == null) {
			return;
		}
	}
}
