using UnityEngine;

public class AskingEvent : BBaseEvent 
{

	protected float myElapsedTime;

	#region implementations

	public AskingEvent() : 
		base(EType.Asking, 0, -1)
	{

	}

	public override void OnEnter()
	{
		// play nofity and pop a dialog.. to ask the player want to continue or not..
		

		AudioController.Play("ui_notify");
		GameManager.GUIMgr.GUIDlg.Activate(StringTable.GetString("info_revial"), OnOK, OnCancel, NGDialogue.EType.Revival, -1, true, true, false);
		GameManager.Instance.Pause();
		myElapsedTime = 0;
	}

	public override void Update()
 	{
		 base.Update();
	}

	#endregion

	#region EventCallbacks

	public void OnOK()
	{
		int gemCount = GameManager.Instance.PData.GemsCount;
		if (gemCount < 1)
		{
			AudioController.Play("ui_notify");
			GameManager.GUIMgr.GUIDlg.Activate(StringTable.GetString("info_not_enough_gems"), OnCancel, OnCancel, NGDialogue.EType.Info, 1, false, false, false);
			return;
		}

		// sub gem
		GameManager.Instance.PData.GemsCount--;
		GameManager.Instance.PData.Save();
		GameManager.Instance.Resume();


		// revival, add one first
		RevivalEvent re = new RevivalEvent();
		GameManager.EventMgr.AddEvent(re);

		// restore hp, and ui
		GameManager.Instance.PData.RestoreHp();
		GameManager.GUIMgr.GUIHpMgr.RestoreHp();

		// finish
		mIsDone = true;
	}

	public void OnCancel()
	{
        if (!GameManager.ReplayMgr.BestReplay.Finished)
        {
            GameManager.ReplayMgr.SaveCurRecords(false);
        }

		GameManager.Instance.Resume();

		// load back to menu
		LoadLevelEvent e = new LoadLevelEvent("Menu");
		GameManager.EventMgr.AddEvent(e);

		// finish
		mIsDone = true;
	}

    public void OnCancel2()
    {
        GameManager.Instance.Resume();

        // load back to menu
        LoadLevelEvent e = new LoadLevelEvent("Menu");
        GameManager.EventMgr.AddEvent(e);

        // finish
        mIsDone = true;
    }
	#endregion EventCallbacks
}
