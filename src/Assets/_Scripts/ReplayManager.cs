/*
 * Keeps one record per level in PlayerPrefs under keys built from "Replay_" and the level name.
 * Load picks the level and reads its record, and SaveCurRecords overwrites that record with the
 * current GameTime whether or not it is better.
 */
using UnityEngine;

public class Replay {
	public float UsedTime;
	public bool Finished;
}

public class ReplayManager {
	public Replay BestReplay = new Replay();

	protected string mKey = string.Empty;

	public void Load( string levelName ) {
		mKey = "Replay_" + levelName;
		BestReplay = new Replay();
		BestReplay.UsedTime = PlayerPrefs.GetFloat( mKey + "_Time", 0f );
		BestReplay.Finished = PlayerPrefs.GetInt( mKey + "_Finished", 0 ) == 1;
	}

	public void SaveCurRecords( bool finished ) {
		BestReplay = new Replay();
		BestReplay.UsedTime = GameManager.Instance.GameTime;
		BestReplay.Finished = finished;

		PlayerPrefs.SetFloat( mKey + "_Time", BestReplay.UsedTime );
		PlayerPrefs.SetInt( mKey + "_Finished", finished ? 1 : 0 );
		PlayerPrefs.Save();
	}
}
