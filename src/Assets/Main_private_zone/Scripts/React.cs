/*
 * Eases integer values toward new targets over two seconds of game time. Each Reactive_int gives
 * Persistant_int a callback that stores each new target with its arrival time, then registers with
 * React.I, whose per-frame Update steps every value and raises OnChange when the integer result
 * changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class React : MonoBehaviour {
	public static React I;

	public List<Reactive_int> lst=new List<Reactive_int>();

	public React() {
		I=this;
	}

	public void Add(Reactive_int r) {
		lst.Add(r);
	}

	public void Update() {
		foreach(var r in lst) {
			r.Step();
		}
	}
}

public class Reactive_int {
	public event System.Action<float> OnChange;
	public int prev;
	public int current;
	public int next;
	public int prev_current;
	public float time;
	public Persistant_int p;

	public Reactive_int(Persistant_int pi) {
		this.p=pi;
		var me=this;
		p.Do(delegate(int x) {
			me.NextValue(x);
		});
		React.I.Add(this);
	}

	public void NextValue(int x) {
		this.prev=this.current;
		this.time=Time.time;
		this.next=x;
	}

	public void Do(System.Action<float> dostuff) {
		this.OnChange+=dostuff;
	}

	public void Step() {
		// Ratio goes from 0 to 1 over two seconds; e.g. prev 0, next 10, one second later gives
		// current 5.
		float ratio = (Time.time-time)/2f;
		if(ratio<0f) { ratio=0; }
		if(ratio>1f) { ratio=1; }
		this.current=(int)(prev*(1f-ratio)+ratio*next);
		if(this.current==this.prev_current) {
			return;
		}
		prev_current=this.current;
		if(this.OnChange!=null) {
			this.OnChange(current);
		}
	}
}
