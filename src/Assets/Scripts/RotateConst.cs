/*
 * Restores the starting rotation after each frame's updates.
 */
using UnityEngine;

public class RotateConst : MonoBehaviour {
	protected Quaternion mOriRot;
	// Use this for initialization
	void Start () {
		mOriRot = transform.rotation;
	}
	void LateUpdate()
	{
		transform.rotation = mOriRot;
	}
}
