// Stand-in for NGUI (Tasharen): UITweener and TweenAlpha, TweenColor, TweenPosition, TweenScale (unscaled time).
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

	public Method method;
	public float duration = 1;
	protected float mFactor;

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new() {
		var t = go.GetComponent<T>() ?? go.AddComponent<T>();
		t.duration = duration;
		t.mFactor = 0;
		t.enabled = true;
		t.SetStartToCurrentValue();
		return t;
	}

	public abstract void SetStartToCurrentValue();
	protected abstract void OnUpdate(float f);

	public void ResetToBeginning() {
		mFactor = 0;
		OnUpdate(0);
	}
	public void PlayForward() => enabled = true;

	void Update() {
		// This stub always uses unscaled time and plays once; NGUI's UITweener picks scaled or
		// unscaled time by ignoreTimeScale and can delay, loop or ping-pong.
		mFactor = duration > 0 ? Mathf.Clamp01(mFactor + RealTime.deltaTime / duration) : 1;
		OnUpdate(Ease(mFactor));
		if (mFactor >= 1) enabled = false;
	}

	float Ease(float v) {
		const float pi = System.MathF.PI;
		switch (method) {
			case Method.EaseIn: return 1 - System.MathF.Sin(pi / 2 * (1 - v));
			case Method.EaseOut: return System.MathF.Sin(pi / 2 * v);
			case Method.EaseInOut: return v - System.MathF.Sin(v * 2 * pi) / (2 * pi);
			case Method.BounceIn: return Bounce(v);
			case Method.BounceOut: return 1 - Bounce(1 - v);
		}
		return v;
	}

	static float Bounce(float v) {
		if (v < 0.363636f) return 7.5685f * v * v;
		if (v < 0.727272f) return 7.5625f * (v -= 0.545454f) * v + 0.75f;
		if (v < 0.909090f) return 7.5625f * (v -= 0.818181f) * v + 0.9375f;
		return 7.5625f * (v -= 0.9545454f) * v + 0.984375f;
	}
}

public class TweenAlpha : UITweener {
	public float from = 1, to = 1;
	public float value { get => GetComponent<UIRect>().alpha; set => GetComponent<UIRect>().alpha = value; }
	public override void SetStartToCurrentValue() => from = value;
	protected override void OnUpdate(float f) => value = from + (to - from) * f;
	/// <summary>
	/// For a duration of 0 or less, NGUI's Begin sets the end value at once and disables the tween;
	/// this stub waits for the next Update.
	/// </summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		var t = Begin<TweenAlpha>(go, duration);
		t.to = alpha;
		return t;
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white, to = Color.white;
	public override void SetStartToCurrentValue() => from = GetComponent<UIWidget>().color;
	protected override void OnUpdate(float f) => GetComponent<UIWidget>().color = from + (to - from) * f;
	public static TweenColor Begin(GameObject go, float duration, Color color) {
		var t = Begin<TweenColor>(go, duration);
		t.to = color;
		return t;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	public override void SetStartToCurrentValue() => from = transform.localPosition;
	protected override void OnUpdate(float f) => transform.localPosition = from + (to - from) * f;
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		var t = Begin<TweenPosition>(go, duration);
		t.to = pos;
		return t;
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	public override void SetStartToCurrentValue() => from = transform.localScale;
	protected override void OnUpdate(float f) => transform.localScale = from + (to - from) * f;
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		var t = Begin<TweenScale>(go, duration);
		t.to = scale;
		return t;
	}
}
