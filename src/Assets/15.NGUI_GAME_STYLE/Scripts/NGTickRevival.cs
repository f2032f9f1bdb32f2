/*
 * Counts a label down from 4 to 0 using NGUI's RealTime delta and hides the object at zero.
 * Activate restarts the count.
 */
using UnityEngine;

public class NGTickRevival : MonoBehaviour {
	protected UILabel Tm;

	protected float mElapsedTime = 0f;

	void Awake() {
		Tm = GetComponent< UILabel >();
	}

	public void Activate() {
		gameObject.SetActive( true );

		mElapsedTime = 0f;
	}

	public void Deactivate() {
		gameObject.SetActive( false );
	}

	void Update() {
		mElapsedTime += RealTime.deltaTime;

		float t = 4f - mElapsedTime;
		t = Mathf.Clamp( t, 0, 4f );
		// Rounding up shows 4 for the first second: at 0.5 seconds elapsed, t is 3.5 and the label
		// reads 4.
		int m = Mathf.CeilToInt( t );

		Tm.text = m.ToString();
		if( m == 0 ) {
			Deactivate();
		}
	}
}
