/*
 * Shows the record part of the scoreboard. For a new record it shows the new-record banner and
 * plays an effect that Update keeps on EffectPos while it plays. Otherwise it shows the
 * best-record banner and hides the effect. The label then shows the best replay's time formatted
 * by GameTools.TimeToString, followed by "s".
 */
using UnityEngine;

public class NGRecordComp : MonoBehaviour
{
	public UILabel RecordLabel;
	public GameObject BestRecord;
	public GameObject NewRecord;

	public Xft.XffectComponent Effect;
	public Transform EffectPos;

	public void Deactivate ()
	{
		Effect.DeActive ();
	}

	public void Activate (bool isNewRecord)
	{
		if (isNewRecord) {
			NewRecord.gameObject.SetActive (true);
			BestRecord.SetActive (false);
			Effect.transform.position = EffectPos.position;
			Effect.Active ();
		} else {
			NewRecord.gameObject.SetActive (false);
			BestRecord.SetActive (true);
		
			Effect.gameObject.SetActive (false);
			int levelIndex = GameManager.GUIMgr.MenuUI.GUISelectedLevel.CurSelectLevelIndex;
			float time = GameManager.ReplayMgr.BestReplay.UsedTime;

			Mathf.Clamp (time, 0, 9999);

			RecordLabel.text = GameTools.TimeToString(time) + "s";
		}
	}

	void Update ()
	{
		// The effect is moved back to EffectPos every frame while it plays, so it tracks that
		// anchor as it moves.
		if (Effect.IsPlaying) {
			Effect.transform.position = EffectPos.position;
		}
			
	}
}
