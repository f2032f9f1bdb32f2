/*
 * Drains a slider from 1 to 0 over the current level's time limit. Once the game time reaches the
 * limit, it raises a TimeLimitFailEvent and hides itself. Activate hides the object for levels
 * whose limit is not positive.
 */
using UnityEngine;

public class NGTimeLimit : MonoBehaviour {
	protected UISlider mSlider;

	protected float mLimitTime = -1f;

	void Start() {
		mSlider = GetComponent< UISlider >();
	}

	public void Activate() {
		mLimitTime = GameManager.Instance.CurLevel.TimeLimit;

		if( mLimitTime <= 0f ) {
			gameObject.SetActive( false );
		} else {
			gameObject.SetActive( true );
		}
	}

	public void Deactivate() {
		gameObject.SetActive( false );
	}

	void Update() {
		float t = GameManager.Instance.GameTime;
		float remainTime = mLimitTime - t;
		float p = remainTime / mLimitTime;

		if( p <= 0f ) {
			TimeLimitFailEvent evt = new TimeLimitFailEvent();
			GameManager.EventMgr.AddEvent( evt );

			Deactivate();
		} else {
			mSlider.value = p;
		}
	}
}
