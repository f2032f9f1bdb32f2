using UnityEngine;
using Xft;

public class NGEffectCache : MonoBehaviour {

	// Use this for initialization
	void Start () {
		foreach (Transform c in transform) {
			XffectComponent xffect = c.GetComponent<XffectComponent>();
			if (xffect != null) {
				xffect.Initialize();
			}
		}
	}
}
