/*
 * Looks up pooled particle effects by child name. Start initialises every child that has an
 * XffectComponent, and GetEffect returns the component on the first child whose name matches, or
 * null when no child matches. Reset turns off the effect on every child.
 */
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

	public XffectComponent GetEffect (string name) {
		foreach (Transform c in transform) {
			if (c.name == name) {
				return c.GetComponent<XffectComponent>();
			}
		}
		return null;
	}

	public void Reset () {
		foreach (Transform c in transform) {
			c.GetComponent<XffectComponent>().DeActive();
		}
	}
}
