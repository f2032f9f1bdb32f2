/*
 * Drives one level slot in a chapter's grid. It works out the slot's global level number from the
 * selected chapter and its own object name, then reads the saved best time for that level and
 * shows one view: locked, no record, or record. Select and UnSelect only toggle the tick and fade
 * the frame, so Activate must run first to reset them and set MyType.
 */
using UnityEngine;

public class NGChapterLevel : MonoBehaviour {
	public enum EType {
		NoRecord,
		Record,
		Locked,
	}
	[HideInInspector]
	public EType MyType;
	public NGChapter Owner;
	public GameObject Locked;
	public GameObject NoRecords;
	public GameObject Record;
	public GameObject Tick;
	public UISprite  Frame;
	public UISprite  Bkg;
	public UILabel   RecordText;
	public UILabel   Level;

	// Get level index
	public int GetMyLevelID () {
		int chID = Owner.Owner.LastSelection.MyId;
		int lvID = 0;

		if (gameObject.name == "0") {
			lvID = 0;
		}
		else if (gameObject.name == "1") {
			lvID = 1;
		}
		else if (gameObject.name == "2") {
			lvID = 2;
		}
		else {
			lvID = 3;
		}

		// Each chapter has four slots, and the object name picks the slot; any name other than
		// "0", "1" or "2" counts as the last one. For chapter 2 and object "1" the result is 2 * 4
		// + 1 = 9.
		int LevelID = chID * 4 + lvID;

		return LevelID;
	}

	public void Activate () {
		Tick.SetActive (false);
		Locked.SetActive (false);
		NoRecords.SetActive (false);
		Record.SetActive (false);
		Frame.alpha = 0;

		int ID = GetMyLevelID ();

		// IDs 0 to 11 are labelled Level 1 to 12 and IDs 12 to 15 are labelled Training 1 to 4, so
		// ID 12 gives Training 1.
		if (ID < 12) {
			Level.text = StringTable.GetString ("ui_level") + " " + (ID + 1).ToString();
		}
		else {
			Level.text = StringTable.GetString ("ui_training") + " " + (ID - 12 + 1).ToString();
		}

		if (ID < 0 || ID > 15) {
			Debug.LogError ("something wrong with level index count!!, please check it!!");
		}

		// Get info from profile
		var levelRecord     = GameManager.Instance.PData.LevelRecords[ID];
		// A negative record means the level has never been finished. ID 0 has no level before it,
		// so it is treated as if that level had a record of 1.
		var preLevelRecord  = ID == 0 ? 1f : GameManager.Instance.PData.LevelRecords[ID-1];
		
				// Without the unlock flag, IDs 8 to 11 are locked whatever their records are.
				if (!GameManager.Instance.PData.IslevelUnlocked 
						&& ID >= 8 
						&& ID <= 11) {
					Locked.SetActive (true);
			MyType = EType.Locked;
			return;
		}

		if (GameManager.Instance.PData.IslevelUnlocked) {
			if (levelRecord < 0f) {
				NoRecords.SetActive(true);
				MyType = EType.NoRecord;
			}

			else if (levelRecord >= 0f) {
				Record.SetActive(true);
				MyType = EType.Record;
				RecordText.text = GameTools.TimeToString(levelRecord);
			}
		}

		else {
			// Without the unlock flag, the first training slot is always open, and every other
			// slot opens once the level before it has a record.
			if (ID == 12) {
				if (levelRecord < 0f) {
					NoRecords.SetActive(true);
					MyType = EType.NoRecord;
				}
				else {
					Record.SetActive(true);
					MyType = EType.Record;
					RecordText.text = GameTools.TimeToString(levelRecord);
				}
			}
			
			else { 
				if (levelRecord < 0f && preLevelRecord >= 0f) {
					NoRecords.SetActive(true);
					MyType = EType.NoRecord;
				}

				else if (levelRecord >= 0f) {
					Record.SetActive(true);
					MyType = EType.Record;
					RecordText.text = GameTools.TimeToString(levelRecord);
				}

				else {
					Locked.SetActive(true);
					MyType = EType.Locked;
				}
			}
		}
	}

	public void Select () {
		Tick.SetActive (true);
		TweenAlpha.Begin(Frame.gameObject, 0.1f, 1f);
	}
	
	public void UnSelect () {
		Tick.SetActive (false);
		TweenAlpha.Begin(Frame.gameObject, 0.1f, 0f);
	}
}
