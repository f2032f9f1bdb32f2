/*
 * Modal message box that fades its panel in and scales its container open over 0.3 seconds, then
 * shows the button set chosen by its type. Activate stores the OK and cancel callbacks. OnOK and
 * OnNo start the closing animation, record the choice in Ret, then invoke the stored callback.
 * Update drives the fade steps with a time step that keeps running even when the time scale is
 * near zero.
 */
using UnityEngine;

public class NGDialogue : MonoBehaviour {
	public NGDialogue () {
	}

	#region internal stuffs
	public enum EReturn {
		None,
		No,
		Ok
	}
	
	public enum EStep {
		None,
		Activating,
		Deactivating
	}
	
	public enum EType {
		Normal,
		Info,
		Menu,
		Revival,
	}
	
	public delegate void DOK ();
	public delegate void DCancel ();
   	
	public UISprite 	DarkBkg;
	public GameObject	Container;
	public EReturn 		Ret;
	public UILabel		Label;
	public GameObject 	NormalBtn;
	public GameObject 	InfoBtn;
	public GameObject 	MenuBtn;
	public GameObject 	RevivalButton;
	public GameObject  	Gem;
	public UILabel		GemLabel;
	public GameObject	InfoPosGems;
	public GameObject	InfoPosNoGems;
	public GameObject   Cry;
	public NGGems 		MyGems;
	public NGTickRevival Tick;

	protected DOK 		mOKCb;
	protected DCancel 	mCancelCb;
	protected EType		mType;
	protected EStep 	mStep;
	protected UIPanel 	mPanel;
	protected float 	mElapsedTime;

	/// <summary>
	/// Real-time stamps for the previous and current frame. Update refreshes them at its start, and
	/// Activate resets them together.
	/// </summary>
	protected float prevRealTime = 0;
	protected float thisRealTime = 0;
	public float deltaTime {
		get {
			// Above a time scale of 0.1, the scaled delta is divided back into real seconds. At or
			// below it, the gap between the two real-time stamps is used instead, so fades still
			// progress while the game is paused.
			if(Time.timeScale > 0.1f){
				return Time.deltaTime / Time.timeScale;
			}else{
				return Time.realtimeSinceStartup - prevRealTime;
			}
		}
	}


	public UIPanel Panel {
		get {
			if (mPanel == null) {
				mPanel = GetComponent<UIPanel> ();
			}
			return mPanel;
		}
	}

	#endregion

	#region internal functions
	void UpdateActivating () {
		mElapsedTime += deltaTime;
		// Lerp clamps its input, so alpha stays at 1 once progress passes 1. The step ends on the
		// first frame after 0.3 seconds.
		float progress = mElapsedTime / 0.3f;

		Panel.alpha = Mathf.Lerp (0, 1, progress);

		if (progress > 1) {
			mStep = EStep.None;
			mElapsedTime = 0f;
		}

	}
	
	void UpdateDeactivating () {
		mElapsedTime += deltaTime;
		float progress = mElapsedTime / 0.3f;

		Panel.alpha = Mathf.Lerp (1, 0, progress);
		
		if (progress > 1) {
			mStep = EStep.None;
			// The object is switched off only after the fade-out finishes, which also stops Update
			// from running.
			gameObject.SetActive (false);
		}
		
	}

	public void Deactivate () {
		mStep = EStep.Deactivating;
		mElapsedTime = 0;
		Container.gameObject.transform.localScale = new Vector3 (1, 1, 1);
		iTween.ScaleTo (Container, iTween.Hash("scale", 
		                                       new Vector3 (1.0f , 0.0f, 1.0f), 
		                                       "time", 0.3f,
		                                       "ignoretimescale", true,
		                                       "easetype",iTween.EaseType.easeOutQuint));
	}
	
	public void Activate (string info, DOK cbok=null, DCancel cbcancel=null, EType type=EType.Normal,
	                      int gemsCount = -1, bool showCry = false, bool showMyGems = false, bool showTick = false) {
		// Both stamps start at the same value, so the first paused-frame delta does not include
		// time from before the dialogue opened.
		prevRealTime = thisRealTime = Time.realtimeSinceStartup;

		mType = type;

		gameObject.SetActive (true);

		if (showMyGems) {
			MyGems.Activate ();
		}
		else {
			MyGems.Deactivate ();
		}

		if (showCry) {
			Cry.SetActive (true);
		} else {
			Cry.SetActive(false);
		}

		if (showTick) {
			Tick.Activate ();
		}
		else {
			Tick.Deactivate ();
		}

		NormalBtn.SetActive (false);
		InfoBtn.SetActive (false);
		MenuBtn.SetActive (false);
		RevivalButton.SetActive (false);
		// Menu, and any other type not named here, shows the menu button.
		if (type == EType.Normal) {
			NormalBtn.SetActive(true);
		} else if (type == EType.Info) {
			InfoBtn.SetActive(true);
		} else if (type == EType.Revival) {
			RevivalButton.SetActive(true);
		}
		else {
			MenuBtn.SetActive(true);
		}

		// A positive gem count shows the gem icon and moves the text to the layout that leaves
		// room for it. A count of -1 or 0 hides the icon.
		if (gemsCount > 0) {
			Gem.SetActive(true);
			GemLabel.text = "x" + gemsCount.ToString();
			Label.transform.localPosition = InfoPosGems.transform.localPosition;
		}
		else {
			Gem.SetActive(false);
			Label.transform.localPosition = InfoPosNoGems.transform.localPosition;
		}
		Label.text = info;
		
		Ret = EReturn.None;
		
		mOKCb = cbok;
		mCancelCb = cbcancel;
		
		Panel.alpha = 0;
		mStep = EStep.Activating;
		mElapsedTime = 0;
		Container.gameObject.transform.localScale = new Vector3 (1, 0, 1);
		iTween.ScaleTo (Container, iTween.Hash("scale",
		                                       new Vector3 (1.0f, 1.0f, 1.0f),
		                                       "time", 0.3f,
		                                       "ignoretimescale", true,
		                                       "easetype",iTween.EaseType.easeInQuint));
	}
	
	void Update () {
		prevRealTime = thisRealTime;
		thisRealTime = Time.realtimeSinceStartup;

		switch (mStep) {
		case EStep.None:
			break;
			
		case EStep.Activating:
			UpdateActivating ();
			break;

		default:
			UpdateDeactivating();
			break;
		}
	}
	#endregion
	#region events
	public void OnOK () {
		// Deactivate runs before the callback, so a callback that opens another dialogue through
		// Activate overrides the closing step set here.
		Deactivate ();
		Ret = EReturn.Ok;
		if (mOKCb != null) {
			mOKCb ();
		}
		AudioController.Play("ui_tap");
	}

	public void OnNo () {
		Deactivate ();
		Ret = EReturn.No;
		if (mCancelCb != null) {
			mCancelCb ();
		}
		AudioController.Play ("ui_close");
	}

	#region revival
	public void OnWatchVideo () {
		// The revival steps run only from the rewarded-ad completion callback. They close the box,
		// resume the game, queue a revival event and refill health in both the profile and the
		// health display.
		GameTools.ShowRewardAds (() => {
			Deactivate ();
			GameManager.Instance.Resume ();
			RevivalEvent re = new RevivalEvent ();
			GameManager.EventMgr.AddEvent (re);
			GameManager.Instance.PData.RestoreHp();
			GameManager.GUIMgr.GUIHpMgr.RestoreHp();
			Ret = EReturn.Ok;
			AudioController.Play ("ui_tap");
		});
	}
	#endregion
	#endregion
}
