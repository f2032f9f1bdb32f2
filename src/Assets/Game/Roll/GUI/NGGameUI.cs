/*
 * In-game HUD holder. Show and Hide switch the input controller, health, tick, timer and config
 * button on or off together. Activate and Deactivate also start or stop the health and time-limit
 * widgets. The config button pauses the game and opens the settings panel, whose close handler
 * resumes it.
 */
using UnityEngine;

public class NGGameUI : MonoBehaviour {
	public NGHpMgr 		HpMgr;
	public NGTimeLimit 	TimeLimit;
	public NGTick 		Tick;
	public NGConfig 	ConfigPanel;
	public UISprite 	ConfigBtn;

	#region interface functions
	public void HideGameUI () {
		GameManager.GUIMgr.GUIInputController.gameObject.SetActive (false);
		HpMgr.gameObject.SetActive (false);
		Tick.gameObject.SetActive (false);
		TimeLimit.gameObject.SetActive (false);
		ConfigBtn.gameObject.SetActive (false);
	}

	public void ShowGameUI () {
		GameManager.GUIMgr.GUIInputController.gameObject.SetActive (true);
		HpMgr.gameObject.SetActive (true);
		Tick.gameObject.SetActive (true);
		TimeLimit.gameObject.SetActive (true);
		ConfigBtn.gameObject.SetActive (true);
	}

	public void Activate () {
		ShowGameUI ();
		gameObject.SetActive (true);
		HpMgr.Activate ();
		TimeLimit.Activate ();
	}

	public void Deactivate () {
		gameObject.SetActive (false);
		HpMgr.Deactivate ();
		TimeLimit.Deactivate ();
	}
	#endregion

	#region events
	public void OnConfig () {
		// Only allowed while the game state is Game, so a press in any other state is ignored with
		// a warning.
		if (GameManager.Instance.mState != GameManager.EGameState.Game) {
			Debug.LogWarning("wrong time to pause!");
			return;
		}
		AudioController.Play ("ui_tap2");
		ConfigPanel.Activate ();
		GameManager.Instance.Pause ();
	}

	public void OnNextCheckPoint () {
		GameManager.Instance.CurLevel.ReturnToNextCheckPoint();
	}
	#endregion
}
