/*
 * Plays Run as a Tween over Length seconds: forward from 0 to 1 on enter or popup show, reversed
 * from 1 to 0 on leave or popup close.
 */
using System;
using UnityEngine;

public class Anim : MonoBehaviour
{
	public float Length = 1;
	public Action<float> Run = (float dt) => {};
	public bool enter = true;
	public bool leave = true;

	public void Start ()
	{
	}

	public void OnEnter ()
	{
		if (! enter)
			return;
		Tween t = SuckLess.Add<Tween>(gameObject);
		t.Length = Length;
		t.Run += Run;
		t.Init();
	}

	public void OnLeave ()
	{
		if (! leave)
			return;
		Tween t = SuckLess.Add<Tween>(gameObject);
		t.Length = Length;
		// Mirrors progress so Run sees values from 1 down to 0.
		t.Run += (float dt) => Run(1 - dt);
		t.Init();
	}

	public void OnShowPopup ()
	{
		OnEnter();
	}

	public void OnClosePopup ()
	{
		OnLeave();
	}

}
