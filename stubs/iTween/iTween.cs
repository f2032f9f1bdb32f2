// Stand-in for the iTween plug-in: ScaleTo/MoveTo reach the target over "time" (linear), shakes leave the value as it was.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutBack, easeInQuint, easeOutQuint, easeOutBounce }

	protected bool mScale, mUnscaled;
	protected Vector3 mFrom, mTo;
	protected float mTime, mElapsed;

	public static Hashtable Hash(params object[] args) {
		var h = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static void Begin(GameObject go, Hashtable h, bool scale, string key) {
		Stop(go);
		var t = go.AddComponent<iTween>();
		t.mScale = scale;
		t.mFrom = scale ? go.transform.localScale : go.transform.position;
		// Only a Vector3 target is read; iTween also accepts a Transform here, which this cast
		// rejects.
		t.mTo = (Vector3)h[key];
		t.mTime = h["time"] is float f ? f : 1;
		t.mUnscaled = h["ignoretimescale"] is true;
	}
	public static void ScaleTo(GameObject go, Hashtable h) => Begin(go, h, true, "scale");
	public static void MoveTo(GameObject go, Hashtable h) => Begin(go, h, false, "position");
	public static void ShakeScale(GameObject go, Hashtable h) { }
	public static void ShakePosition(GameObject go, Hashtable h) { }
	public static void Stop(GameObject go) {
		foreach (var t in go.mComponents.OfType<iTween>().ToList()) Destroy(t);
	}

	void Update() {
		mElapsed += mUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		var v = mFrom + (mTo - mFrom) * Mathf.Clamp01(mTime > 0 ? mElapsed / mTime : 1);
		if (mScale) transform.localScale = v;
		else transform.position = v;
		if (mElapsed >= mTime) Destroy(this);
	}
}
