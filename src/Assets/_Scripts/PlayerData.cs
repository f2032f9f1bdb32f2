/*
 * Holds the player's progress and settings and stores each field under its own PlayerPrefs key,
 * with booleans kept as 1 or 0. Load treats a missing "Fcode" key as a first run: it marks every
 * level record -1, stores the friend code and saves at once. Otherwise Load reads every key back.
 * Hp stays between 0 and MaxHp, which IsHpFull raises from 3 to 5.
 */
using UnityEngine;

public class PlayerData {
	public const int LEVEL_COUNT = 16;

	public int GemsCount;
	/// <summary>
	/// These defaults, like SoundOn and LevelHp, only hold on a first run; Load on an existing save
	/// overwrites them with stored values.
	/// </summary>
	public int LevelCatId = 2;
	public bool Cat1Available;
	public bool Cat3Available;
	public bool IsHpFull;
	public bool IslevelUnlocked;
	public bool IsADRemoved;
	public float[] LevelRecords = new float[LEVEL_COUNT];
	public int ControllerType;
	public int ControllerSize;
	public bool SoundOn = true;
	public string Fcode = string.Empty;
	public bool UseFriendCode;
	public bool UseFreeFB;
	public bool UseFreeYoutube;
	public bool Reviewed;
	public bool ShowedRating;
	public bool ShowedRating2;
	public int PlayedCount;
	public int LevelHp = 3;

	#region hp
	public int MaxHp {
		get { return IsHpFull ? 5 : 3; }
	}

	public void RestoreHp() {
		LevelHp = MaxHp;
	}

	public void ReduceHp() {
		LevelHp = Mathf.Max( LevelHp - 1, 0 );
	}

	public void AddHp() {
		// Capped at MaxHp: with IsHpFull off, AddHp at 3 leaves 3.
		LevelHp = Mathf.Min( LevelHp + 1, MaxHp );
	}
	#endregion

	#region records
	// the index of the last of levels 0-11 that has a record, -1 if none
	public int FindCurLevelProgress() {
		int progress = -1;
		// Gaps do not stop the scan: records -1, 4.2, -1, 9.0 followed by -1 give 3, and a time of
		// 0 counts as a record.
		for( int i = 0; i < 12; ++i ) {
			if( LevelRecords[i] >= 0f ) {
				progress = i;
			}
		}
		return progress;
	}

	public void RefreshCurRecord( float t ) {
		// The slot comes from the level currently selected in the menu GUI.
		LevelRecords[GameManager.GUIMgr.MenuUI.GUISelectedLevel.CurSelectLevelIndex] = t;
	}
	#endregion

	#region save and load
	public static PlayerData Load( FriendCode fcode ) {
		PlayerData data = new PlayerData();
		if( !PlayerPrefs.HasKey( "Fcode" ) ) {
			for( int i = 0; i < LEVEL_COUNT; ++i ) {
				// -1 means no record, since FindCurLevelProgress counts only values of 0 or more.
				data.LevelRecords[i] = -1f;
			}
			data.Fcode = fcode.GetOriginalCode();
			// Saving writes the Fcode key, so the next Load takes the stored-data path.
			data.Save();
			return data;
		}

		data.GemsCount = PlayerPrefs.GetInt( "GemsCount" );
		data.LevelCatId = PlayerPrefs.GetInt( "LevelCatId" );
		data.Cat1Available = GetBool( "Cat1Available" );
		data.Cat3Available = GetBool( "Cat3Available" );
		data.IsHpFull = GetBool( "IsHpFull" );
		data.IslevelUnlocked = GetBool( "IslevelUnlocked" );
		data.IsADRemoved = GetBool( "IsADRemoved" );
		for( int i = 0; i < LEVEL_COUNT; ++i ) {
			data.LevelRecords[i] = PlayerPrefs.GetFloat( "LevelRecord" + i );
		}
		data.ControllerType = PlayerPrefs.GetInt( "ControllerType" );
		data.ControllerSize = PlayerPrefs.GetInt( "ControllerSize" );
		data.SoundOn = GetBool( "SoundOn" );
		data.Fcode = PlayerPrefs.GetString( "Fcode" );
		data.UseFriendCode = GetBool( "UseFriendCode" );
		data.UseFreeFB = GetBool( "UseFreeFB" );
		data.UseFreeYoutube = GetBool( "UseFreeYoutube" );
		data.Reviewed = GetBool( "Reviewed" );
		data.ShowedRating = GetBool( "ShowedRating" );
		data.ShowedRating2 = GetBool( "ShowedRating2" );
		data.PlayedCount = PlayerPrefs.GetInt( "PlayedCount" );
		// Hp comes back as saved; GameManager's scene load calls RestoreHp to refill it.
		data.LevelHp = PlayerPrefs.GetInt( "LevelHp" );
		return data;
	}

	public void Save() {
		PlayerPrefs.SetInt( "GemsCount", GemsCount );
		PlayerPrefs.SetInt( "LevelCatId", LevelCatId );
		SetBool( "Cat1Available", Cat1Available );
		SetBool( "Cat3Available", Cat3Available );
		SetBool( "IsHpFull", IsHpFull );
		SetBool( "IslevelUnlocked", IslevelUnlocked );
		SetBool( "IsADRemoved", IsADRemoved );
		for( int i = 0; i < LEVEL_COUNT; ++i ) {
			PlayerPrefs.SetFloat( "LevelRecord" + i, LevelRecords[i] );
		}
		PlayerPrefs.SetInt( "ControllerType", ControllerType );
		PlayerPrefs.SetInt( "ControllerSize", ControllerSize );
		SetBool( "SoundOn", SoundOn );
		PlayerPrefs.SetString( "Fcode", Fcode );
		SetBool( "UseFriendCode", UseFriendCode );
		SetBool( "UseFreeFB", UseFreeFB );
		SetBool( "UseFreeYoutube", UseFreeYoutube );
		SetBool( "Reviewed", Reviewed );
		SetBool( "ShowedRating", ShowedRating );
		SetBool( "ShowedRating2", ShowedRating2 );
		PlayerPrefs.SetInt( "PlayedCount", PlayedCount );
		PlayerPrefs.SetInt( "LevelHp", LevelHp );
		PlayerPrefs.Save();
	}

	static bool GetBool( string key ) {
		// Any value but 1, including a missing key that reads as 0, gives false.
		return PlayerPrefs.GetInt( key ) == 1;
	}

	static void SetBool( string key, bool value ) {
		PlayerPrefs.SetInt( key, value ? 1 : 0 );
	}
	#endregion
}
