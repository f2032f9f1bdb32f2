/*
 * Shakes a platform and then drops it after the player touches it. Once triggered, Update rocks
 * its rotation for mShakeTime, then free-falls it from its start position and deactivates it two
 * seconds later. OnRevert puts it back.
 */
using UnityEngine;

public class FallingGround : MonoBehaviour {
	protected bool mIsTriggered;
	protected float mElapsedTime;

	public AnimationCurve ShakeCurve = new AnimationCurve(
		new Keyframe(0, 0.5f),
		new Keyframe(0.33f, 1),
		new Keyframe(0.66f, 0),
		new Keyframe(1, 0.5f));

	protected Vector3 mOriRotation;
	protected Vector3 mOriPosition;
	public float mShakeTime = 0.8f;
	public Vector3 mShakeAmount = new Vector3(20, 0, 0);
	void Start () {
		mIsTriggered = false;
		mElapsedTime = 0;
		mOriRotation = transform.rotation.eulerAngles;
		mOriPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(!mIsTriggered)
		{
			return;	
		}

		mElapsedTime += Time.deltaTime;
		if(mElapsedTime < mShakeTime)
		{
			float percent = mElapsedTime / mShakeTime;
			// Subtracting 0.5 centres the curve, so the default keys give offsets 0, +0.5, -0.5, 0
			// times mShakeAmount, which is ±10 degrees about X with the default (20,0,0).
			float value = ShakeCurve.Evaluate(percent) - 0.5f;
			Vector3 tmpVec = mOriRotation + mShakeAmount * value;
			transform.rotation = Quaternion.Euler(tmpVec);
		}
		else
		{
			float time = mElapsedTime - mShakeTime;
			if(time >= 2.0f)
			{
				gameObject.SetActive(false);
			}
			else
			{
				float dis = Physics.gravity.y * time * time * 0.5f;
				transform.position = mOriPosition + Vector3.up * dis;
			}
		}
	}


	void OnCollisionEnter(Collision collision) {
		if (!GameTools.CheckPlayerCollision(collision))
		{
			return;
		}

		mIsTriggered = true;
	}

	void OnRevert()
	{
		gameObject.SetActive(true);
		mIsTriggered = false;
		mElapsedTime = 0;
		transform.position = mOriPosition;
		transform.rotation = Quaternion.Euler(mOriRotation);
	}
}
