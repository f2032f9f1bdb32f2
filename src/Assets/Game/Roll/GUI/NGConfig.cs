/*
 * Pause-time settings panel. Activate shows it and copies the saved controller type and sound flag
 * into the toggles, and the change handlers write the player's choices back into profile data.
 * Deactivate hides the panel and saves that data. The menu and retry buttons open a confirmation
 * dialogue, and its OK callback resumes the game and queues a load-level event.
 */
using UnityEngine;

public class NGConfig : MonoBehaviour {
	public UIToggle SoundToggle;
	public UIToggle TT;
	public UIToggle TS;
	protected bool CanToggle = false;

	void Update () {
		// This runs every frame, so the "Roll" audio category stays at zero volume while the panel
		// is active. Any key press arms CanToggle.
		AudioController.SetCategoryVolume("Roll",0);
		if (Input.anyKeyDown) {
			CanToggle = true;
		}
 	}

	public void Activate () {
		// Cleared here so that the controller-type handler ignores toggle changes until the player
		// next presses a key.
		CanToggle = false;

		gameObject.SetActive (true);
		int type = GameManager.Instance.PData.ControllerType;
		if (type == 0) {
			TT.value = true;
		}
		else {
			TS.value = true;
		}
		SoundToggle.value = GameManager.Instance.PData.SoundOn;
	}

	public void Deactivate () {
		gameObject.SetActive (false);
		GameManager.Instance.PData.Save ();
	}

	public void OnControllerTypeChanged () {
		if (!CanToggle) {
			return;
		}

		string name = UIToggle.current.name;
		// The toggle named "TT" maps to type 0 and any other toggle maps to type 1. The stored
		// size is passed along unchanged.
		if (name == "TT") {
			GameManager.Instance.PData.ControllerType = 0;
		}
		else {
			GameManager.Instance.PData.ControllerType = 1;
		}

		GameManager.GUIMgr.UseInputController ((GUIManager.EInputType)GameManager.Instance.PData.ControllerType,
		                                       (GUIManager.EInputSize)GameManager.Instance.PData.ControllerSize);
	}

	public void OnControllerSizeChanged () {
		if (!CanToggle) {
			return;
		}
	}
	
	public void OnSoundToggle () {
		GameManager.Instance.PData.SoundOn = UIToggle.current.value;

		if (!GameManager.Instance.PData.SoundOn) {
			AudioController.SetGlobalVolume(0);
		} else {
			AudioController.SetGlobalVolume(1);
		}

	}

	#region events
	public void OnClose () {
		GameManager.Instance.Resume ();
		Deactivate ();
		AudioController.Play ("ui_close");
	}

	public void OnMenu () {
		GameManager.GUIMgr.GUIDlg.Activate (StringTable.GetString("info_backtomenu"), DoMenu, null,
		                                    NGDialogue.EType.Normal, -1, false, false, false);
		AudioController.Play ("ui_tap2");
	}

	public void OnRetry () {
		GameManager.GUIMgr.GUIDlg.Activate (StringTable.GetString("info_retry"), DoRetry, null,
		                                    NGDialogue.EType.Normal, -1, false, false, false);
		AudioController.Play ("ui_tap2");
	}

	public void DoMenu () {
		GameManager.Instance.Resume ();
		LoadLevelEvent le = new LoadLevelEvent("Menu");
		GameManager.EventMgr.AddEvent (le);
		Deactivate ();
	}

	public void DoRetry () {
		GameManager.Instance.Resume ();
		// The selected index is zero-based. After adding one and clamping to 1..16, ids up to 12
		// load "Level<n>" and the rest load "Levelt<n-12>", so index 13 loads "Levelt2".
		int id = GameManager.GUIMgr.MenuUI.GUISelectedLevel.CurSelectLevelIndex + 1;
		id = Mathf.Clamp(id, 1, 16);
		string level = string.Empty;
		if (id <= 12) {
			level = "Level" + id;
		} else {
			level = "Levelt" + (id - 12).ToString();
		}
		LoadLevelEvent le = new LoadLevelEvent(level);
		GameManager.EventMgr.AddEvent (le);
		Deactivate ();
	}
	#endregion
}
