using UnityEngine;

/// <summary>
/// A sound script that name his game object to his internal AudioSource name
/// </summary>
public class SoundAutoName : MonoBehaviour {

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		// Needs an AudioSource with a clip on this object.
		AudioSource s = SuckLess.Get<AudioSource>(gameObject);
		gameObject.name = s.clip.name;
	}
}
