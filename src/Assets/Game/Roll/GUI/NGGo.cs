/*
 * Start countdown. After a one-second wait it shows 3, 2 and 1 for one second each, playing a
 * count sound once per number. It then shows "Go" with a scale-up and fade over 0.5 seconds and
 * deactivates itself. Update dispatches on mStep, and mElapsedTime is reset at each step change.
 */
using UnityEngine;

public class NGGo : MonoBehaviour {
	public enum EStep {
		Wait,
		Tick,
		Go,
	}
	public UISprite Go;
	public UISprite GoScale;
	public UILabel Number;
	protected EStep mStep;
	protected float mElapsedTime;

	/// <summary>
	/// One flag per number, so each count sound plays only on the first frame that number is shown.
	/// Activate clears the flags.
	/// </summary>
	protected bool flag1 = false;
	protected bool flag2 = false;
	protected bool flag3 = false;

	public void Activate () {
		gameObject.SetActive (true);
		Go.gameObject.SetActive (false);
		GoScale.gameObject.SetActive (false);
		Number.gameObject.SetActive (false);
		
		mStep = EStep.Wait;
		flag1 = flag2 = flag3 = false;
	}

	public void Deactivate () {
		gameObject.SetActive (false);
		Go.gameObject.SetActive (false);
		GoScale.gameObject.SetActive (false);
		Number.gameObject.SetActive (false);
		mStep = EStep.Wait;
	}

	#region update
	void Update () {
		switch (mStep) {
		case EStep.Wait:
			UpdateWait();
			break;
			
		case EStep.Tick:
			UpdateTick();
			break;
			
		case EStep.Go:
			UpdateGo();
			break;
			
		default:
			break;
		}
	}

	void UpdateWait () {
		mElapsedTime += Time.deltaTime;
		if (mElapsedTime >= 1.0f) {
			Number.gameObject.SetActive(true);
			mStep = EStep.Tick;
			mElapsedTime = 0;
		}
	}

	void UpdateTick () {
		mElapsedTime += Time.deltaTime;
		// Elapsed time in the tick step picks the number. Under 1 second shows 3, 1 to 2 seconds
		// shows 2, 2 to 3 seconds shows 1, and 3 or more switches to Go.
		if (mElapsedTime < 1.0f) {
			Number.text = "3";
			if(!flag1)
			{
				AudioController.Play ("s_count");
				flag1 = true;	
			}
		} else if (mElapsedTime >= 1.0f && mElapsedTime < 2.0f) {
			Number.text = "2";
			if(!flag2)
			{
				AudioController.Play ("s_count");
				flag2 = true;	
			}
			
		} else if (mElapsedTime >= 2.0f && mElapsedTime < 3.0f) {
			if(!flag3)
			{
				AudioController.Play ("s_count");
				flag3 = true;
			}
			Number.text = "1";
		}
		else {
			mStep = EStep.Go;
			mElapsedTime = 0;
			Go.gameObject.SetActive (true);
			GoScale.gameObject.SetActive (true);
			Number.gameObject.SetActive (false);
			GoScale.alpha = 1;
			GoScale.gameObject.transform.localScale = new Vector3 (1, 1, 1);
			// The tween already on the Go sprite is rewound and replayed, while the larger copy
			// grows to four times its size and fades out over 0.5 seconds.
			TweenAlpha ta = Go.gameObject.GetComponent<TweenAlpha> ();
			ta.ResetToBeginning ();
			ta.PlayForward ();
			TweenScale.Begin (GoScale.gameObject, 0.5f, new Vector3 (4, 4, 4));
			TweenAlpha.Begin (GoScale.gameObject, 0.5f, 0);

			AudioController.Play ("s_go");
		}
	}
	
	void UpdateGo () {
		mElapsedTime += Time.deltaTime;
		if (mElapsedTime >= 0.5f) {
			mElapsedTime = 0;
			Deactivate();
			return;
		}
	}

	#endregion
}
