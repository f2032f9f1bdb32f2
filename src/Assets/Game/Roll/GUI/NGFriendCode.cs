/*
 * Friend-code view that shows the player's own code and checks a typed code on submit. A valid
 * code grants ten gems, saves the redeemed flag and hides the submit button. An invalid code opens
 * an info dialogue with the crying face.
 */
using UnityEngine;

public class NGFriendCode : MonoBehaviour {
	public UILabel 			MyCode;
	public UIInput 			InputedCode;
	public GameObject 		SubmitBtn;

	public void Activate () {
		gameObject.SetActive (true);
		
		MyCode.text 		= GameManager.Instance.PData.Fcode;
		// The submit button is hidden when the profile shows that a friend code was already
		// redeemed.
		if (GameManager.Instance.PData.UseFriendCode) {
			SubmitBtn.gameObject.SetActive (false);
		}
	}
	
	public void Deactivate () {
		gameObject.SetActive (false);
	}

	#region events
	public void OnSubmit () {
		string str = InputedCode.value;
		if (GameManager.Instance.FCode.IsValidCode (str)) {
			AudioController.Play ("ui_buy");
			GameManager.Instance.PData.GemsCount += 10;
			GameManager.Instance.PData.UseFriendCode = true;
			GameManager.Instance.PData.Save ();
			GameManager.GUIMgr.RefreshGemCount ();
			SubmitBtn.SetActive (false);
			GameManager.GUIMgr.GUIDlg.Activate (StringTable.GetString ("info_valid_gems"), null, null, NGDialogue.EType.Info, 10);
		}
		else {
			AudioController.Play ("ui_close");
			GameManager.GUIMgr.GUIDlg.Activate (StringTable.GetString ("info_invalid_code"), null, null, NGDialogue.EType.Info, -1, true);
		}
	}

	public void OnShareFB () {

	}

	public void OnShareTwitter () {

	}
	#endregion

}
