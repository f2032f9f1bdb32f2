/*
 * Runs the end-of-level scoreboard. Activate stops the music, hides the game UI, fills the stage
 * label and avatar, and bounces the board in. It shows the run time, compares it with the best
 * replay and saves a new record when it wins. One second after Activate, Update may show a rating
 * prompt once. The retry, next and menu buttons queue a LoadLevelEvent and hide the board.
 */
using UnityEngine;
using System.Text;

public class NGScoreBoard : MonoBehaviour
{
	public NGRecordComp RecordComp;
	public UILabel Time;
	public UISprite Avatar;

	public UILabel StageLabel;

	protected float mElapsedTime;
	protected bool mIsExtraInfoShowed;

	public void OnRateMe ()
	{
		// Both platform branches open the same page. The reviewed flag is then saved, and it
		// suppresses both rating prompts from then on.
		if (CONST.Platform == CONST.EPlatform.AppStore) {
			Application.OpenURL ("https://www.taptap.com/app/63199");
		} else {
			Application.OpenURL ("https://www.taptap.com/app/63199");
		}

		GameManager.Instance.PData.Reviewed = true;
		GameManager.Instance.PData.Save ();
	}

	void Update ()
	{
		// mIsExtraInfoShowed is set in every branch, so this check runs once per Activate.
		if (mIsExtraInfoShowed)
			return;

		mElapsedTime += UnityEngine.Time.deltaTime;

		if (mElapsedTime > 1) {

			var levelIndex = GameManager.GUIMgr.MenuUI.GUISelectedLevel.CurSelectLevelIndex + 1;
			var PlayedCount = GameManager.Instance.PData.PlayedCount;

			// The first prompt needs 3 plays and the second needs 10, each shown only once.
			// Because the first branch is tested first, a player at 10 plays who never saw the
			// first prompt gets that one.
			if (!GameManager.Instance.PData.Reviewed
				&& PlayedCount >= 3
				&& !GameManager.Instance.PData.ShowedRating) {
				AudioController.Play ("ui_notify");

				GameManager.GUIMgr.GUIDlg.Activate (StringTable.GetString ("info_rateme"), new NGDialogue.DOK (OnRateMe), null, NGDialogue.EType.Normal, -1, true, false, false);

				mIsExtraInfoShowed = true;

				GameManager.Instance.PData.ShowedRating = true;
				GameManager.Instance.PData.Save ();
			} else if (!GameManager.Instance.PData.Reviewed
				&& PlayedCount >= 10
				&& !GameManager.Instance.PData.ShowedRating2) {
				AudioController.Play ("ui_notify");

				GameManager.GUIMgr.GUIDlg.Activate (StringTable.GetString ("info_rateme"), new NGDialogue.DOK (OnRateMe), null, NGDialogue.EType.Normal, -1, true, false, false);

				mIsExtraInfoShowed = true;

				GameManager.Instance.PData.ShowedRating2 = true;
				GameManager.Instance.PData.Save ();
			} else {
				mIsExtraInfoShowed = true;
			}
		}
	}

	public void Activate ()
	{
		mIsExtraInfoShowed = false;
		mElapsedTime = 0;

		AudioController.StopMusic (0.5f);

		GameManager.GUIMgr.GameUI.HideGameUI ();

		int levelIndex = GameManager.GUIMgr.MenuUI.GUISelectedLevel.CurSelectLevelIndex + 1;
		// Levels 1–12 show "Stage n" and higher ones show "Training n-12".
		if (levelIndex <= 12) {
			StageLabel.text = "Stage\n" + levelIndex;
		} else {
			StageLabel.text = "Training\n" + (levelIndex - 12);
		}

		Avatar.spriteName = "avatar" + (GameManager.Instance.PData.LevelCatId);

		gameObject.SetActive (true);
		transform.localScale = new Vector3 (0, 0, 0);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", 0.7f, "easetype", iTween.EaseType.easeOutBounce));
		var realtime = GameManager.Instance.GameTime;

		int wholeTime = Mathf.FloorToInt (realtime);
		// The time is truncated, not rounded, to one decimal: 12.37 shows as "12.3".
		int decimalTime = Mathf.FloorToInt ((realtime - wholeTime) * 10);
		Time.text = string.Empty + wholeTime + "." + decimalTime;

		var realGameTime = GameManager.Instance.GameTime;
		var recordTime = GameManager.ReplayMgr.BestReplay.UsedTime;

		// The run counts as a record when the stored best replay is not finished or this time is
		// lower. The current replay is then saved and the player data record is refreshed.
		if (
			!GameManager.ReplayMgr.BestReplay.Finished
			|| realGameTime < recordTime
		) {
			GameManager.ReplayMgr.SaveCurRecords (true);
			AudioController.Play ("s_win2");

			GameManager.Instance.PData.RefreshCurRecord (realGameTime);

			RecordComp.Activate (true);
		} else {
			AudioController.Play ("s_win");
			RecordComp.Activate (false);
		}

		// The player data is saved once after either branch.
		GameManager.Instance.PData.Save ();
	}

	public void Deactivate ()
	{
		gameObject.SetActive (false);
		RecordComp.Deactivate ();
	}

	public void OnRetry ()
	{
		int levelIndex = GameManager.GUIMgr.MenuUI.GUISelectedLevel.CurSelectLevelIndex + 1;
		// Clamped to 1–16, with 13–16 mapping to "Levelt1" to "Levelt4".
		levelIndex = Mathf.Clamp (levelIndex, 1, 16);
		string levelName = "Level" + levelIndex;
		if (levelIndex > 12)
			levelName = "Levelt" + (levelIndex - 12);
		LoadLevelEvent levelEvent = new LoadLevelEvent (levelName);
		GameManager.EventMgr.AddEvent (levelEvent);
		Deactivate ();
	}

	public void OnNext ()
	{
		// The current index plus 2 gives the next level in 1-based numbering. CurSelectLevelIndex
		// is incremented too, so the next scoreboard and retry read the new level.
		var levelIndex = GameManager.GUIMgr.MenuUI.GUISelectedLevel.CurSelectLevelIndex + 1 + 1;
		levelIndex = Mathf.Clamp (levelIndex, 1, 16);

		GameManager.GUIMgr.MenuUI.GUISelectedLevel.CurSelectLevelIndex++;

		string levelName = string.Empty;

		if (levelIndex <= 12) {
			levelName = "Level" + levelIndex;
		}
		else { 
			levelName = "Levelt" + (levelIndex - 12);
		}

		LoadLevelEvent levelEvent = new LoadLevelEvent (levelName);
		GameManager.EventMgr.AddEvent (levelEvent);
		Deactivate ();
	}

	public void OnMenu ()
	{
		LoadLevelEvent menuEvent = new LoadLevelEvent ("Menu");
		// Returns to the menu scene with ShowAds turned off for this load.
		menuEvent.ShowAds = false;
		GameManager.EventMgr.AddEvent (menuEvent);
		Deactivate ();
	}

	public void OnShareFB ()
	{
	}

	public void OnShareTwitter ()
	{
	}
}
