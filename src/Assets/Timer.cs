using UnityEngine;

/// <summary>
/// Timer class. Utilized to compute elapsed time.
/// <b>_PUBLIC</b> but for internal use only.
/// </summary>
public class Timer {

	/// <summary>
	/// <b>internal</b>Pointer to global timer.
	/// </summary>
	private Timer t;

	/// <summary>
	/// Constructor.
	/// </summary>
	public Timer() :this(I) { }
	
	/// <summary>
	/// <b>internal</b>Global instance of the class to avoid plateform dependancy.
	/// </summary> 
	public static Timer I = new Timer(null);
	
	/// <summary>
	/// Now.
	/// </summary>
	/// <returns>Returns now.</returns>
	public float Now() {
		if (t==null) return Time.time;
		return t.Now();
	}
	
	public bool paused = true;
	private bool init = false;
	private float accum = 0;
	private float start =0;

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name='t'>Global instance of the class to avoid plateform dependancy.</param>
	public Timer(Timer t) { // pointer to global timer to avoid plateform dependancy.
		this.t=t;
	}
	
	/// <summary>
	/// <b>internal</b>Initiliaze class.
	/// </summary>
	public void Check() {
		if(init) return;
		init = true;
		Restart();
	}
	
	/// <summary>
	/// Restart this instance.
	/// </summary>
	public void Restart() {
		paused = false;
		accum = 0;
		start = Now();
	}

	/// <summary>
	/// Elapsed this time since instantiation.
	/// </summary>
	/// <returns>elapsed time.</returns>
	public float Elapsed() {
		Check();
		if(paused) return accum;
		return accum + Now() - start;
	}

	/// <summary>
	/// Continue this instance.
	/// </summary>
	public void Continue() {
		start = Now ();
		paused = false;
	}

	/// <summary>
	/// Pause this instance.
	/// </summary>
	public void Pause() {
		accum = Elapsed();
		start = 0;
		paused = true;
	}
}
