/*
 * Keeps a row of five health icons in step with the player data's LevelHp and IsHpFull. Activate
 * and RestoreHp light the first three icons, and the last two only when IsHpFull is set. AddHp and
 * ReduceHp each change a single icon chosen from LevelHp and play a sound. DoBuyHp trades 30 gems
 * for full health and resumes the game through GameManager.
 */
using UnityEngine;

public class NGHpMgr : MonoBehaviour
{
	public NGHp Hp1;
	public NGHp Hp2;
	public NGHp Hp3;
	public NGHp Hp4;
	public NGHp Hp5;

	protected GameManager.EGameState mlastState;

	public void Activate ()
	{
		gameObject.SetActive (true);

		Hp1.Activate ();
		Hp2.Activate ();
		Hp3.Activate ();

		// Icons 4 and 5 stay as empty frames unless the extra health slots have been bought.
		if (GameManager.Instance.PData.IsHpFull) {
			Hp4.Activate ();
			Hp5.Activate ();
		} else {
			Hp4.Disable ();
			Hp5.Disable ();
		}
	}

	public void Deactivate ()
	{
		gameObject.SetActive (false);
	}

	public void AddHp ()
	{
		AudioController.Play ("s_heal");

		NGHp hp = null;
		// LevelHp is read as the count after the gain: level n lights icon n, so level 2 lights
		// Hp2, and any level of 5 or more falls through to Hp5.
		var level = GameManager.Instance.PData.LevelHp;
		if (level == 1)
			hp = Hp1;
		else if (level == 2)
			hp = Hp2;
		else if (level == 3)
			hp = Hp3;
		else if (level == 4)
			hp = Hp4;
		else {
			if (!GameManager.Instance.PData.IsHpFull)
				Debug.LogError ("something wrong with add hp!");
			
			hp = Hp5;
		}


		hp.Activate ();
	}

	public void RestoreHp ()
	{
		AudioController.Play ("s_heal");

		Hp1.Activate ();
		Hp2.Activate ();
		Hp3.Activate ();

		if (GameManager.Instance.PData.IsHpFull) {
			Hp4.Activate ();
			Hp5.Activate ();
		} else {
			Hp4.Disable ();
			Hp5.Disable ();
		}
	}

	public void ReduceHp ()
	{
		AudioController.Play ("s_hurt");

		// LevelHp is read as the count left after the hit, so case n clears icon n+1: a drop to 4
		// clears Hp5, and a drop to 0 clears Hp1.
		switch (GameManager.Instance.PData.LevelHp) {
		case 4:
			Hp5.Deactivate ();
			if (!GameManager.Instance.PData.IsHpFull)
				Debug.LogError ("something wrong with add hp!");
			break;
		case 3:
			Hp4.Deactivate ();
			if (!GameManager.Instance.PData.IsHpFull)
				Debug.LogError ("something wrong with add hp!");
			break;
		case 2:
			Hp3.Deactivate ();
			break;
		case 1:
			Hp2.Deactivate ();
			break;
		case 0:
			Hp1.Deactivate ();
			break;
		default:
			Debug.LogError ("error to reduce hp! please check it!");
			break;
		}
	}

	public void OnBuyFullHp ()
	{
	}

	public void DoBuyHp ()
	{
		var curGems = GameManager.Instance.PData.GemsCount;
		// The purchase needs at least 30 gems. The stored data is saved before the health is
		// restored and the icons are refreshed, and only then does the game resume.
		if (curGems >= 30) {
			GameManager.Instance.PData.GemsCount -= 30;
			GameManager.Instance.PData.IsHpFull = true;
			GameManager.Instance.PData.Save ();

			GameManager.Instance.PData.RestoreHp ();

			RestoreHp ();

			GameManager.Instance.Resume ();

			AudioController.Play ("ui_buy");
		} else {
			// DoCancel is passed for both dialog buttons, so the game resumes whichever button is
			// pressed.
			GameManager.GUIMgr.GUIDlg.Activate (StringTable.GetString ("info_not_enough_gems"), new NGDialogue.DOK (DoCancel), new NGDialogue.DCancel (DoCancel), NGDialogue.EType.Info, 30, false, false, false);
		}
	}

	public void DoCancel ()
	{
		GameManager.Instance.Resume ();
	}
}
