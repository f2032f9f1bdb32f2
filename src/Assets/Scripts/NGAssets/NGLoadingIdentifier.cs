/*
 * Spins a loading icon in steps: each time Interval seconds pass, AngleSpeed degrees are taken off
 * its z angle. With the defaults of 0.1 s and 30°, one full turn takes 1.2 seconds.
 */
using UnityEngine;

public class NGLoadingIdentifier : MonoBehaviour 
{
	protected float mElapsedTime;

	public float Interval = 0.1f;

	public void Activate ()
	{
		gameObject.SetActive (true);
		mElapsedTime = 0;

		transform.rotation = Quaternion.identity;
	}

	public void Deactivate ()
	{
		gameObject.SetActive (false);
	}

	public float AngleSpeed = 30;

	private void Update ()
	{
		var angle = transform.rotation.eulerAngles.z;

		mElapsedTime += Time.deltaTime;
		if (mElapsedTime > Interval) {
			angle -= AngleSpeed;
			// Subtracting Interval keeps leftover time, but at most one step is taken per frame.
			mElapsedTime -= Interval;
		}

		transform.rotation = Quaternion.Euler (0, 0, angle);
	}
}
