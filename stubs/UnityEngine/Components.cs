// Stand-in for Unity's engine: Camera (orthographic screen/world mapping), colliders, AudioSource (silent, timed by Time), and plain renderer/particle types that draw nothing here; GL; UnityEngine.Advertisements.ShowResult.
namespace UnityEngine
{
	// world = position + (screen - screen size / 2) * (2 * orthographicSize / Screen.height); z = position.z + screen z
	public class Camera : Behaviour
	{
		float aspectSet;
		public int cullingMask = -1;
		/// <summary>
		/// These fields start as orthographic with size 1 here, while a new Unity camera starts in
		/// perspective with size 5.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 1;
		public float aspect
		{
			get { return aspectSet > 0 ? aspectSet : (float)Screen.width / Screen.height; }
			set { aspectSet = value; }
		}

		/// <summary>
		/// Always maps orthographically and ignores the orthographic flag and the camera's
		/// rotation, whereas Unity projects through the perspective frustum when orthographic is
		/// false.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float k = 2 * orthographicSize / Screen.height;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y + (p.y - Screen.height / 2f) * k, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float k = Screen.height / (2 * orthographicSize);
			return new Vector3((p.x - c.x) * k + Screen.width / 2f, (p.y - c.y) * k + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	// a clip plays for its length (0 for the placeholders: it ends at once unless looped)
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake = true, bypassEffects, bypassListenerEffects, bypassReverbZones;
		public int priority = 128;
		bool playing, paused;
		double start;
		float at;

		public float time
		{
			get { return playing && !paused ? (float)(Time.t - start) : at; }
			set { at = value; start = Time.t - value; }
		}
		public bool isPlaying { get { return playing && !paused && (object)clip != null && (loop || time < clip.length); } }

		public void Play()
		{
			if (!paused || !playing) at = 0;
			start = Time.t - at;
			playing = true;
			paused = false;
		}
		public void Pause()
		{
			if (!playing || paused) return;
			at = time;
			paused = true;
		}
		public void Stop()
		{
			playing = paused = false;
			at = 0;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component { }

	public enum ParticleSystemRenderMode { Billboard, Stretch, HorizontalBillboard, VerticalBillboard, Mesh }

	public class ParticleSystemRenderer : Renderer
	{
		public ParticleSystemRenderMode renderMode;
	}

	public class ParticleSystem : Component
	{
		public float startLifetime = 5;
		public void Play() { }
		public void Stop() { }
		public void Clear() { }
	}

	public static class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth = 1) { }
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
}
