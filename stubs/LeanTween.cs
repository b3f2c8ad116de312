// A small working replacement for LeanTween: scale, alpha and local Y tweens that a hidden
// object's Update advances each frame, with delay, ease, pause, resume and cancel. With no
// renderer, alpha tweens the plain alpha value kept on the RectTransform.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInOutSine, easeInOutCubic }

public class LTDescr {
	internal GameObject go;
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Vector3 from, to;
	internal float time, delay, passed;
	internal bool paused, begun;
	LeanTweenType ease;

	public LTDescr setDelay (float delay) { this.delay = delay; return this; }

	public LTDescr setEase (LeanTweenType ease) { this.ease = ease; return this; }

	// True once the tween has reached its end.
	internal bool Advance (float dt) {
		if (paused || (delay -= dt) > 0) return false;
		if (!begun) {
			from = get ();
			begun = true;
		}
		float t = Math.Min (1, (passed += dt) / time);
		float e = ease == LeanTweenType.easeInOutSine ? (1 - (float) Math.Cos (Math.PI * t)) / 2
			: ease == LeanTweenType.easeInOutCubic ? (t < 0.5f ? 4 * t * t * t : 1 - (float) Math.Pow (2 - 2 * t, 3) / 2)
			: t;
		set (from + (to - from) * e);
		return t >= 1;
	}
}

public class LeanTween : MonoBehaviour {

	static LeanTween runner;
	List<LTDescr> tweens = new List<LTDescr> ();

	void Update () {
		tweens.RemoveAll (d => d.Advance (Time.deltaTime));
	}

	// The hidden runner is made again once a new scene has left the old one behind.
	static List<LTDescr> Tweens () {
		if (runner == null || GameObject.Find ("~LeanTween") != runner.gameObject) {
			runner = new GameObject ("~LeanTween").AddComponent<LeanTween> ();
		}
		return runner.tweens;
	}

	static LTDescr Add (GameObject go, Func<Vector3> get, Action<Vector3> set, Vector3 to, float time) {
		var d = new LTDescr { go = go, get = get, set = set, to = to, time = time };
		Tweens ().Add (d);
		return d;
	}

	public static LTDescr scale (GameObject go, Vector3 to, float time) {
		Transform t = go.transform;
		return Add (go, () => t.localScale, v => t.localScale = v, to, time);
	}

	public static LTDescr alpha (RectTransform rt, float to, float time) {
		return Add (rt.gameObject, () => new Vector3 (rt.alpha, 0, 0), v => rt.alpha = v.x, new Vector3 (to, 0, 0), time);
	}

	public static LTDescr moveLocalY (GameObject go, float to, float time) {
		Transform t = go.transform;
		return Add (go, () => t.localPosition, v => t.localPosition.y = v.y, new Vector3 (0, to, 0), time);
	}

	public static void pause (GameObject go) { Tweens ().ForEach (d => d.paused |= d.go == go); }

	public static void resume (GameObject go) { Tweens ().ForEach (d => d.paused &= d.go != go); }

	public static void cancel (GameObject go) { Tweens ().RemoveAll (d => d.go == go); }
}
