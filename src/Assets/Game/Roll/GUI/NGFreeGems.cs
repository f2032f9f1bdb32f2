/*
 * Free-gems popup. Activate hides the social buttons whose one-time reward was already claimed,
 * scales the window up from 40%, and has Update fade the dark backdrop to 0.8 over 0.3 seconds.
 * The reward handlers add gems to profile data, save it and refresh the shown counts. The
 * friend-code button swaps the main container for the friend-code view and back.
 */
using UnityEngine;

public class NGFreeGems : MonoBehaviour {
	public enum EStep {
		None,
		Activating,
	}

	public GameObject Container;
	public NGFriendCode FriendCode;
	public UISprite Dark;
	public NGGems	Gems;
	public UILabel	Title;
	public GameObject FreeFB;
	public GameObject FreeYoutube;

	protected EStep mStep;
	protected UIPanel mPanel;
	protected float mElapsedTime;
	
	public UIPanel Panel {
		get {
			if (mPanel == null) {
				mPanel = GetComponent<UIPanel> ();
			}
			return mPanel;
		}
	}

	void UpdateActivating () {
		mElapsedTime += Time.deltaTime;
		float progress = mElapsedTime / 0.3f;
		
		// Alpha stops at 0.8 rather than fully opaque, and Lerp holds it there once progress
		// passes 1.
		Dark.alpha = Mathf.Lerp (0, 0.8f, progress);

		if (progress > 1) {
			mStep = EStep.None;
			mElapsedTime = 0;
		}
		
	}
	
	public void Deactivate () {
		gameObject.SetActive (false);
	}

	public void Activate () {
		if (GameManager.Instance.PData.UseFreeFB) {
			FreeFB.SetActive(false);
		}
		else {
			FreeFB.SetActive(true);
		}

		if (GameManager.Instance.PData.UseFreeYoutube) {
			FreeYoutube.SetActive(false);
		}
		else {
			FreeYoutube.SetActive(true);
		}

		gameObject.SetActive (true);

		// The panel itself stays fully visible; only the backdrop fades in.
		Panel.alpha = 1;
		Dark.alpha = 0;
		
		mStep = EStep.Activating;
		mElapsedTime = 0;

		Container.SetActive (true);
		FriendCode.Deactivate ();

		Gems.Activate ();

		gameObject.transform.localScale = new Vector3 (0.4f, 0.4f, 0.4f); 
		iTween.ScaleTo (gameObject, iTween.Hash("scale",
		                                       new Vector3 (1.0f, 1.0f, 1.0f),
		                                       "time", 0.2f,
		                                       "easetype",iTween.EaseType.easeOutBack));
	}

	void Update () {
		switch (mStep) {
		case EStep.None:
			break;
			
		case EStep.Activating:
			UpdateActivating ();
			break;
		}
	}
	#region events

	public void OnGoToFB () {
		Application.OpenURL ("https://www.facebook.com/game-page-example");

		// The page opens every time, but the gem is granted only on the first visit, which is
		// tracked by UseFreeFB.
		if (GameManager.Instance.PData.UseFreeFB) {
			return;
		}
		
		GameManager.Instance.PData.UseFreeFB = true;
		GameManager.Instance.PData.GemsCount ++;
		GameManager.Instance.PData.Save ();
		FreeFB.gameObject.SetActive (false);
		GameManager.GUIMgr.RefreshGemCount ();
	}

	void OnReward () {
		// Called when a rewarded ad completes; each completed ad adds one gem and saves.
		GameManager.Instance.PData.GemsCount ++;
		GameManager.Instance.PData.Save ();
		AudioController.Play ("ui_notify");
		GameManager.GUIMgr.RefreshGemCount ();
	}
	
	public void OnGoToYoutube () {
		GameTools.ShowRewardAds (OnReward);
	}

	public void OnClose () {
		Deactivate ();
		AudioController.Play ("ui_close");
	}

	public void OnFriendCode () {
		Container.SetActive (false);
		FriendCode.Activate ();
		AudioController.Play ("ui_tap2");
	}

	public void OnBackFriendCode () {
		Container.SetActive (true);
		FriendCode.Deactivate ();
		AudioController.Play ("ui_close");
	}
	#endregion
}
