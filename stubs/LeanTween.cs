// Stand-in for LeanTween (tweening library): each tween is an LTDescr component on its object, advanced frame by frame.
using System;
using UnityEngine;

public enum LeanTweenType { linear, easeInBack, easeSpring, easeInOutExpo }

public static class LeanTween {
	public static LTDescr scale (GameObject go, Vector3 to, float time) { return add(go, 0, 7, to, time); }
	public static LTDescr move (GameObject go, Vector3 to, float time) { return add(go, 1, 7, to, time); }
	public static LTDescr moveY (GameObject go, float to, float time) { return add(go, 1, 2, new Vector3(0, to, 0), time); }
	public static LTDescr moveLocal (GameObject go, Vector3 to, float time) { return add(go, 2, 7, to, time); }
	public static LTDescr moveLocalX (GameObject go, float to, float time) { return add(go, 2, 1, new Vector3(to, 0, 0), time); }
	public static LTDescr moveLocalY (GameObject go, float to, float time) { return add(go, 2, 2, new Vector3(0, to, 0), time); }

	static LTDescr add (GameObject go, int kind, int axes, Vector3 to, float time) {
		LTDescr tween = go.AddComponent<LTDescr>();
		tween.kind = kind;
		tween.axes = axes;
		tween.to = to;
		tween.time = time;
		return tween;
	}
}

// kind: 0 localScale, 1 position, 2 localPosition; axes: bits x=1, y=2, z=4. loop: 0 once, 1 clamp, 2 ping-pong.
public class LTDescr : MonoBehaviour {
	internal int kind, axes, loop;
	internal Vector3 from, to;
	internal float time, passed;
	bool started;
	LeanTweenType ease;
	Action onComplete;
	Action<object> onCompleteObject;

	public LTDescr setEase (LeanTweenType type) { ease = type; return this; }
	public LTDescr setDelay (float delay) { passed = -delay; return this; }
	public LTDescr setLoopClamp () { loop = 1; return this; }
	public LTDescr setLoopPingPong () { loop = 2; return this; }
	public LTDescr setOnComplete (Action action) { onComplete = action; return this; }
	public LTDescr setOnComplete (Action<object> action) { onCompleteObject = action; return this; }

	void Update () {
		passed += Time.deltaTime;
		if (passed < 0) return;
		if (!started) {
			started = true;
			from = current;
		}
		float t = passed / time;
		if (loop == 0 && t >= 1) {
			apply(to);
			if (onComplete != null) onComplete();
			if (onCompleteObject != null) onCompleteObject(null);
			Destroy(this);
			return;
		}
		if (loop == 1) t = t % 1;
		if (loop == 2) t = 1 - Math.Abs(t % 2 - 1);
		apply(from + (to - from) * eased(t));
	}

	float eased (float t) {
		switch (ease) {
		case LeanTweenType.easeInBack: return t * t * (2.7f * t - 1.7f);
		// This spring is the stub's own damped cosine, not LeanTween's sine-based spring curve, so
		// eased positions differ from the library's.
		case LeanTweenType.easeSpring: return 1 - MathF.Cos(t * MathF.PI * 3) * (1 - t) * (1 - t);
		case LeanTweenType.easeInOutExpo:
			if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
			return t < 0.5f ? MathF.Pow(2, 20 * t - 10) / 2 : 1 - MathF.Pow(2, 10 - 20 * t) / 2;
		}
		return t;
	}

	void apply (Vector3 v) {
		Vector3 c = current;
		current = new Vector3((axes & 1) != 0 ? v.x : c.x, (axes & 2) != 0 ? v.y : c.y, (axes & 4) != 0 ? v.z : c.z);
	}

	Vector3 current {
		get { return kind == 0 ? transform.localScale : kind == 1 ? transform.position : transform.localPosition; }
		set {
			if (kind == 0) transform.localScale = value;
			else if (kind == 1) transform.position = value;
			else transform.localPosition = value;
		}
	}
}
