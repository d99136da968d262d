/*
 * Animates a PSD_Layer with a sine-based squash, stretch and drift around its start position, with
 * an optional pop-in. Instances with copyOf set reuse the source's values, and inverseCopy mirrors
 * the horizontal drift.
 */
using UnityEngine;
using System;

public class AnimLive : MonoBehaviour
{
	public bool inverseCopy;
	public AnimLive copyOf;

	PSD_Layer me;
	float x, y;

	public float speed = 1f;
	public float amplitude = 10f;
	float start;
	public float bump;
	public Vector2 offset = Vector2.zero;
	public float startingAppear = -1;
	public float appear = 1f;

	public float elapsed;
	public float factor;
	public float bump_factor;
	public float f;
	public float g;

	void Start()
	{
		// A random phase of up to pi means instances started together wobble out of step.
		start = Time.time - Mathf.PI * UnityEngine.Random.value;
		me = gameObject.GetComponent<PSD_Layer>();
		if(me == null)
			return;
		x = me.x;
		y = me.y;
	}

	public void Appear(float delay = 0)
	{
		startingAppear = Time.time + delay;
	}

	void Update()
	{
		if(!me)
		{
			return;
		}
		if(copyOf == null)
		{
			elapsed = Time.time - start;
			elapsed *= speed;
			factor = amplitude/100f * Mathf.Sin(elapsed);
			bump_factor = 0.5f + 0.5f * Mathf.Sin(0.3f*elapsed) * Mathf.Sin(elapsed);
			bump_factor *= bump;
			f = 1*amplitude/100f*Mathf.Sin(elapsed) + (1)*amplitude/150f*Mathf.Sin(1.618f*elapsed);
			g = 1*amplitude/100f*Mathf.Sin(0.618f*elapsed) + (1)*amplitude/150f*Mathf.Sin(elapsed);
			if(startingAppear > 0)
			{
				float alpha = Time.time - startingAppear;
				alpha = Mathf.Max(alpha, 0);
				alpha = Mathf.Min(alpha, 1);
				float alpha2 = alpha*alpha;
				// Over one second, appear rises from 0 to 1 with overshoot: it is 0.97 at alpha
				// 0.5, peaks near 1.10 at alpha 0.77, and ends at 2.875 - 1.875 = 1.
				appear = 2.875f * alpha - 1.875f*alpha2;
			}
			else
			{
				appear = 1f;
			}
		}
		else
		{
			elapsed = copyOf.elapsed;
			factor = copyOf.factor;
			bump_factor = copyOf.bump_factor;
			f = copyOf.f;
			g = copyOf.g;
			if(inverseCopy)
			{
				f = -f;
			}
			offset = copyOf.offset;
			appear = copyOf.appear;
		}
		// The x and y scales move in opposite directions by factor, so the layer squashes and
		// stretches.
		me.transform.localScale = appear * new Vector3(bump_factor+1+factor, bump_factor+1-factor, 1);
		if(appear != 1)
		{
			UISprite sprite = gameObject.GetComponent<UISprite>();
			if(sprite)
			{
				sprite.alpha = appear;
			}
		}
		me.x = x + f * offset.x;
		me.y = y + g * offset.y;
	}
}
