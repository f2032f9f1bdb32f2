/*
 * Shows the store's item list and lets the player spend gems on unlocks. Activate sets every entry
 * to its bought look, then shows the buy button again only for entries the saved PlayerData still
 * lacks. Each buy method checks the gem balance against a fixed price: 12 for each cat and the
 * stage unlock, 6 for full HP and ad removal. On a shortfall it plays a notice sound and opens an
 * info dialog. Otherwise it deducts the gems, sets the flag, saves, refreshes the gem display and
 * switches the entry to bought.
 */
using UnityEngine;

public class NGStoreItemContainer : MonoBehaviour {

	public NGStoreItemUnit Cat1;


	public NGStoreItemUnit Cat3;

	public NGStoreItemUnit FullHp;

	public NGStoreItemUnit UnlockAllStages;

	public NGStoreItemUnit RemoveAds;

	public void Deactivate() {
		gameObject.SetActive( false );
	}

	public void Activate() {
		gameObject.SetActive( true );

		// Disabling all five entries first means an entry shows its buy button only when a check
		// below enables it again, so no state carries over from an earlier opening.
		Cat1.Disable();
		Cat3.Disable();
		FullHp.Disable();
		UnlockAllStages.Disable();
		RemoveAds.Disable();

		PlayerData pData = GameManager.Instance.PData;
		if( !pData.Cat1Available ) {
			Cat1.Enable();
		}

		if( !pData.Cat3Available ) {
			Cat3.Enable();
		}

		if( !pData.IsHpFull ) {
			FullHp.Enable();
		}

		if( !pData.IslevelUnlocked ) {
			UnlockAllStages.Enable();
		}

		if( !pData.IsADRemoved ) {
			RemoveAds.Enable();
		}

	}

	public void BuyCat1() {
		int nGem = GameManager.Instance.PData.GemsCount;
		// A balance exactly equal to the price passes: with 12 gems the purchase goes through and
		// leaves 0.
		if( nGem < 12 ) {
			AudioController.Play( "ui_notify" );

			GameManager.GUIMgr.GUIDlg.Activate(
				StringTable.GetString( "info_not_enough_gems" ),
				null, null, NGDialogue.EType.Info, 12, false, true, false );

			return;
		}

		AudioController.Play( "ui_buy" );

		// The gems are deducted and the flag is set before Save, so both changes are written
		// together. The gem display refresh after Save reads the new count.
		GameManager.Instance.PData.GemsCount -= 12;
		GameManager.Instance.PData.Cat1Available = true;
		GameManager.Instance.PData.Save();

		GameManager.GUIMgr.RefreshGemCount();
		// Only the two cat purchases call the cat selector's Activate; the HP, stage and ad
		// purchases skip this step.
		GameManager.GUIMgr.MenuUI.GUICatSelector.Activate();

		Cat1.Disable();
	}

	public void BuyCat3() {
		int nGem = GameManager.Instance.PData.GemsCount;
		if( nGem < 12 ) {
			AudioController.Play( "ui_notify" );

			GameManager.GUIMgr.GUIDlg.Activate(
				StringTable.GetString( "info_not_enough_gems" ),
				null, null, NGDialogue.EType.Info, 12, false, true, false );

			return;
		}

		AudioController.Play( "ui_buy" );

		GameManager.Instance.PData.GemsCount -= 12;
		GameManager.Instance.PData.Cat3Available = true;
		GameManager.Instance.PData.Save();

		GameManager.GUIMgr.RefreshGemCount();
		GameManager.GUIMgr.MenuUI.GUICatSelector.Activate();

		Cat3.Disable();
	}

	public void BuyFullHp() {
		int nGem = GameManager.Instance.PData.GemsCount;
		if( nGem < 6 ) {
			AudioController.Play( "ui_notify" );

			GameManager.GUIMgr.GUIDlg.Activate(
				StringTable.GetString( "info_not_enough_gems" ),
				null, null, NGDialogue.EType.Info, 6, false, true, false );

			return;
		}

		AudioController.Play( "ui_buy" );

		GameManager.Instance.PData.GemsCount -= 6;
		GameManager.Instance.PData.IsHpFull = true;
		GameManager.Instance.PData.Save();

		GameManager.GUIMgr.RefreshGemCount();

		FullHp.Disable();
	}

	public void BuyFullStage() {
		int nGem = GameManager.Instance.PData.GemsCount;
		if( nGem < 12 ) {
			AudioController.Play( "ui_notify" );

			GameManager.GUIMgr.GUIDlg.Activate(
				StringTable.GetString( "info_not_enough_gems" ),
				null, null, NGDialogue.EType.Info, 12, false, true, false );

			return;
		}

		AudioController.Play( "ui_buy" );

		GameManager.Instance.PData.GemsCount -= 12;
		GameManager.Instance.PData.IslevelUnlocked = true;
		GameManager.Instance.PData.Save();

		GameManager.GUIMgr.RefreshGemCount();

		UnlockAllStages.Disable();
	}

	public void RemoveADs() {
		int nGem = GameManager.Instance.PData.GemsCount;
		if( nGem < 6 ) {
			AudioController.Play( "ui_notify" );

			GameManager.GUIMgr.GUIDlg.Activate(
				StringTable.GetString( "info_not_enough_gems" ),
				null, null, NGDialogue.EType.Info, 6, false, true, false );

			return;
		}

		AudioController.Play( "ui_buy" );

		GameManager.Instance.PData.GemsCount -= 6;
		GameManager.Instance.PData.IsADRemoved = true;
		GameManager.Instance.PData.Save();

		GameManager.GUIMgr.RefreshGemCount();

		RemoveAds.Disable();
	}

}
