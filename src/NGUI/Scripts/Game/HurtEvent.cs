using UnityEngine;

public class HurtEvent : BBaseEvent 
{
    private RevivalEvent mRevivalEvent;
    private AskingEvent mAskingEvent;

    #region implementations
	public HurtEvent() : 
		base(EType.Hurt, 0, -1)
	{
	}

	public override void OnEnter()
	{
		// check if has enough hp to abuse..

        if (GameManager.Instance.PData.LevelHp == 0)
        {
            mIsDone = true;
            return;
        }

		// abuse hp
        GameManager.Instance.PData.ReduceHp();
        GameManager.GUIMgr.GUIHpMgr.ReduceHp();

        // check if has hp left
        if (GameManager.Instance.PData.LevelHp == 0)
        {
            mAskingEvent = new AskingEvent();
            GameManager.EventMgr.AddEvent(mAskingEvent);
        }
        else
        {
            // hurt event, first plus a revival event, to replace the player's corp by a clean body
            mRevivalEvent = new RevivalEvent();
            GameManager.EventMgr.AddEvent(mRevivalEvent);
        }

		mIsDone = true;
	}

	#endregion
}
