/*
 * Each frame, passes normalized progress elapsed/Length to Run. Once progress passes 1, it calls
 * Run(1) and OnFinish, then removes itself. Init restarts the clock and emits 0 at once.
 */
using UnityEngine;
using System;

public class Tween : MonoBehaviour
{
	public bool debug = false;
	public float Length = 0.8f;
	bool started = false;

	public float start;
	public Timer timer;
	public event Action<float> Run = (float dt) => {};
	public event Action OnFinish = () => {};

	public Tween ()
	{
		timer = new Timer();
	}

	void Update ()
	{
		// Restarts timing on the first Update, so time that passed before then is ignored.
		if (! started)
		{
			Start();
			started = true;
		}
		if (! gameObject)
			return;
		float elap = timer.Elapsed();
		float r = elap/Length;
		if (r < 0)
			return;
		if (r > 1)
		{
			Run (1);
			OnFinish();
			Destroy(this);
		}
		else
			Run (r);
	}

	public void Start ()
	{
		start = Time.time;
		timer.Restart();
	}

	public void Init ()
	{
		Start();
		Run(0);
	}
}
