/*
 * Handles running out of time: it pauses the game and asks the player to return to the menu or
 * retry the current level.
 */
using UnityEngine;

public class TimeLimitFailEvent : BBaseEvent 
{

    #region implementations
	public TimeLimitFailEvent() : 
		base(EType.TimeFail, 0, -1)
	{
	}

	public override void OnEnter()
    {
        AudioController.Play("ui_lose");
		// pause first
        GameManager.Instance.Pause();

		// pop a panel to ask what to do..
        GameManager.GUIMgr.GUIDlg.Activate(StringTable.GetString("info_timeup"), OnOK, OnRetry, NGDialogue.EType.Menu, -1, true, false, false);
	}

    public void OnRetry()
    {
        mIsDone = true;
        GameManager.Instance.Resume();

       // read to start the level again
        int levelId = GameManager.GUIMgr.MenuUI.GUISelectedLevel.CurSelectLevelIndex + 1 - 12;
        levelId = Mathf.Clamp(levelId, 1, 16);
        
        string sceneName = "Levelt" + levelId;
        LoadLevelEvent loadLevelEvent = new LoadLevelEvent(sceneName);
        GameManager.EventMgr.AddEvent(loadLevelEvent);

        GameManager.Instance.GameTime = 0; // reset the timer
    }

    public void OnOK()
    {
        mIsDone = true;
        GameManager.Instance.Resume();

        LoadLevelEvent loadLevelEvent = new LoadLevelEvent("Menu");
        GameManager.EventMgr.AddEvent(loadLevelEvent);
    }
	#endregion
}
