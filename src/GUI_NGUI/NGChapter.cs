/*
 * Manages the four level slots of one chapter in the level picker. Activate highlights the slot
 * for a given index. A tap on a locked slot offers to unlock levels for 12 gems. A tap on any
 * other slot stores a global level index on the owner's selected-level panel, moves the highlight
 * and closes the owner picker. The unlock path spends the gems, saves, refreshes the gem counters
 * and reopens the level selector so the slots redraw.
 */
using UnityEngine;

public class NGChapter : MonoBehaviour 
{
	public NGLevels Owner;
	
	public NGChapterLevel ID0;
	public NGChapterLevel ID1;
	public NGChapterLevel ID2;
	public NGChapterLevel ID3;

	protected NGChapterLevel mLastSelection;
	
    public NGChapterLevel LasetSelection
    {
        get
        {
            return mLastSelection;
        }
    }

	// hide
	public void Deactivate()
	{
		gameObject.SetActive(false);
	}
	
	// show
	public void Activate(int id)
	{
		gameObject.SetActive(true);
		
		ID0.Activate();
        ID1.Activate();
        ID2.Activate();
        ID3.Activate();

        // SELECT DEFAULT, SHOW SELECTED LEVEL AS ARROW
		if (id == 0)
		{
			mLastSelection = ID0;
		}
		else
			if (id == 1)
		{
			mLastSelection = ID1;
		}
		else
			if (id == 2)
		{
			mLastSelection = ID2;
            }
        else
            if (id == 3)
            {
                mLastSelection = ID3;
            }
			else
			{ // DEFAULT
				// An index outside 0..3 records ID0 but returns before Select, so no slot is
				// highlighted.
				mLastSelection = ID0;
				return;
			}

		// SELECT
		mLastSelection.Select();
	}

	public void OnClickLevel()
	{
		AudioController.Play("ui_tap2");

        GameObject widget = UICamera.currentTouch.current;

		
		// Slots are identified by their parent object's name; anything other than 0, 1 or 2 counts
		// as the fourth slot.
		string widgetName = widget.transform.parent.name;
		NGChapterLevel currentUnit = null;
		int levelId = 0;
		
		if (widgetName == "0")
		{
			currentUnit = ID0;
			levelId = 0;
		}
		else
			if (widgetName == "1")
		{
			currentUnit = ID1;
			levelId = 1;
		}
		else
			if (widgetName == "2")
		{
			currentUnit = ID2;
			levelId = 2;
		}
		else
		{
			currentUnit = ID3;
			levelId = 3;
		}

        if (currentUnit.MyType == NGChapterLevel.EType.Locked)
        {
            int gemCount = GameManager.Instance.PData.GemsCount;
            // This check only picks which dialog to show; the gems are actually deducted in
            // OnUnlockStages after confirmation.
            if (gemCount < 12)
            {
                GameManager.GUIMgr.GUIDlg.Activate(StringTable.GetString("info_not_enoughgems_gostore"), OnGoToStore, null, NGDialogue.EType.Normal, 12, false, false, false);
            }
            else
            {
                GameManager.GUIMgr.GUIDlg.Activate(StringTable.GetString("info_unlock_level"), OnUnlockStages, null, NGDialogue.EType.Normal, 12, false, false, false);
            }
            return;
        }

        int chptId = Owner.LastSelection.MyId;
        // Four levels per chapter: chapter 2, slot 3 gives 2*4+3 = 11.
        int gid =chptId*4+levelId;
		Owner.SelectedLevel.CurSelectLevelIndex = gid;
        Owner.SelectedLevel.Refresh();


		
		// if select the same, disapear ...
		if (currentUnit == mLastSelection)
		{	
			Owner.Deactivate();
			return;
		}

		// if select another
		mLastSelection.UnSelect();
		currentUnit.Select();
		mLastSelection = currentUnit;


		Owner.Deactivate();
	}

    public void OnUnlockStages()
    {
        int gemCount = GameManager.Instance.PData.GemsCount;
        // Checked again so a confirm never drives GemsCount below zero; e.g. with 11 gems the
        // store prompt is shown instead.
        if (gemCount < 12)
        {
            GameManager.GUIMgr.GUIDlg.Activate(StringTable.GetString("info_not_enoughgems_gostore"), OnGoToStore, null, NGDialogue.EType.Normal, -1, false, false, false);
            return;
        }

        GameManager.Instance.PData.GemsCount -= 12;
        GameManager.Instance.PData.IslevelUnlocked = true;
        GameManager.Instance.PData.Save();

        GameManager.GUIMgr.RefreshGemCount();
        GameManager.GUIMgr.MenuUI.GUILevelSelector.Activate();
        AudioController.Play("ui_buy");
    }

    public void OnGoToStore()
    {
        GameManager.GUIMgr.MenuUI.GUILevelSelector.Deactivate();
        GameManager.GUIMgr.MenuUI.GUIStore.Activate();
    }
}
