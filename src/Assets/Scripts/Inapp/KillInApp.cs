/*
 * Removes itself in Start. DoKill runs only while the "has_killed_inapp" preference is 0: it makes
 * every level after the first two unavailable, stores the flag, then calls D.RestorePurchases.
 * RestoreInApp runs DoKill after three seconds and then removes the component.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class KillInApp : MonoBehaviour
{
	void Start()
	{
		Destroy (this);
	}
	IEnumerator DoFakeInApp()
	{
		yield return new WaitForSeconds(1F);
		InAppManager.Instance.OnInApp(true, PluginProps.InAppType.InAppBuyed, "com.renrivan.game.std.image001");
	}
	void DoKill()
	{
		int version = 0;
		version = PlayerPrefs.GetInt("has_killed_inapp", 0);
		if(version != 0) return;

		int i = 0;
		foreach(var level in Loader.I.levels) {

			if(i == 0 || i == 1) {
				i += 1;;
				continue;
			}

			level.available.Value = false;
			i += 1;
		}

		PlayerPrefs.SetInt("has_killed_inapp", version + 1);

		D.RestorePurchases();
	}
	IEnumerator RestoreInApp()
	{
		yield return new WaitForSeconds(3F);
		DoKill();
		Destroy(this);
	}
}
