/*
 * Full-screen fade panel. FadeIn raises the panel alpha from 0 to 1 over the given time and, once
 * halfway, starts the "cat_run" effect at the bottom-right anchor. FadeOut lowers the alpha again
 * over the same duration, stops the effect and disables the object when done. Progress is public
 * so other code can read how far the current fade has gone.
 */
using UnityEngine;

public class NGFadePanel : MonoBehaviour {
	public enum EStep {
		FadeIn,
		FadeOut,
	}
	public NGFadePanel () {
	}

	protected EStep mStep;
	protected UIPanel mPanel;
	protected float mFadeTime = 0.5f;
	protected float mElapsedTime;
	protected Xft.XffectComponent mCatEffect;

	[HideInInspector]
	public float Progress;

	#region properties
	public UIPanel Panel {
		get {
			if (mPanel == null) {
				mPanel = GetComponent<UIPanel> ();
			}
			return mPanel;
		}
	}
	#endregion

	#region interface functions
	public void FadeIn (float time) {
		mFadeTime = time;
		gameObject.SetActive (true);
		mStep = EStep.FadeIn;
		mElapsedTime = 0;
		Panel.alpha = 0;
		mCatEffect = null;
	}
	
	public void FadeOut () {
		// Reuses the duration from the last FadeIn, or 0.5 seconds if FadeIn has not been called.
		mStep = EStep.FadeOut;
		mElapsedTime = 0;
		Panel.alpha = 1;
		if (mCatEffect != null) {
			mCatEffect.StopSmoothly (0.3f);
		}
	}
	#endregion
	#region internal functions
	void UpdateFadeIn () {
		mElapsedTime += Time.deltaTime;
		Progress = mElapsedTime / mFadeTime;
		// With a 0.5-second fade, the effect appears after 0.25 seconds. The null check makes it
		// start only once per FadeIn.
		if (Progress > 0.5f && mCatEffect == null) {
			mCatEffect = GameManager.Instance.EffectCache.GetEffect ("cat_run");
			mCatEffect.transform.position = GameManager.GUIMgr.AnchorRightBottom.position;
			mCatEffect.Active ();
		}
		Panel.alpha = Mathf.Lerp (0, 1, Progress);
	}

	void UpdateFadeOut () {
		mElapsedTime += Time.deltaTime;
		Progress = mElapsedTime / mFadeTime;
		Panel.alpha = Mathf.Lerp (1, 0, Progress);
		if (Progress > 1f) {
			gameObject.SetActive(false);
		}
	}

	void Update () {
		if (mStep == EStep.FadeIn) {
			UpdateFadeIn();
		}
		else {
			UpdateFadeOut();
		}
	}
	#endregion
}
