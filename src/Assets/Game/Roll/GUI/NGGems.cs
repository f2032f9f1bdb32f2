/*
 * Gem counter widget that shows the profile's gem count on Activate or Refresh and opens the store
 * when its buy button is pressed.
 */
using UnityEngine;

public class NGGems : MonoBehaviour {
	public UILabel Count;
	public void Activate () {
		gameObject.SetActive (true);
		Refresh ();
	}
	public void Deactivate () {
		gameObject.SetActive (false);
	}

	public void Refresh () {
		var gem = GameManager.Instance.PData.GemsCount;
		Count.text = gem.ToString ();
	}

	#region events
	public void OnBuyGems () {
		AudioController.Play("ui_tap2");
		GameManager.GUIMgr.MenuUI.GUIStore.Activate ();
	}
	#endregion
}
