/*
 * Respawns the player at the last checkpoint behind a screen transition. OnEnter starts the
 * transition and flags the player as in revival. Once o reaches the transition's shut time, step
 * one moves the player back, stops its rigidbody, starts a revival effect and clears the flag.
 * Steps two and three keep the effect on the player, fade it over 0.5 seconds and end the event
 * 1.2 seconds later. The InRevival helper state keeps two revivals from running at once.
 */
using UnityEngine;

public class RevivalEvent : BBaseEvent 
{
    public enum EStep
    {
        Step1,
        Step2,
        Step3
    }

    protected EStep mStep;
    protected Xft.XffectComponent mEffect;

    /// <summary>
    /// Set as soon as the player is back at the checkpoint, which is before the effect has faded.
    /// </summary>
    public bool IsFinished;

    #region implement datas
	public RevivalEvent() : 
		base(EType.Revival, 0, -1)
	{
	}

	public override void OnEnter()
	{
		// wait for transition pausing until shutting done, then run revival function
        GameManager.GUIMgr.GUITransition.Activate();
        // A second revival started while one is in progress ends at once without touching the
        // player.
        if (GameManager.Instance.Player.CheckHelperState(PlayerEntity.EHlperState.InRevival))
        {
            Debug.LogError("revival event should not be callled duplicated, please frozen the player while in InRevival process!");
            mIsDone = true;
            return;
        }

        GameManager.Instance.Player.SetHelperState(PlayerEntity.EHlperState.InRevival, true);

        IsFinished = false;
	}

    public override void OnExit()
    {
        base.OnExit();
    }


    private void UpdateStep1()
    {
        if (o >= NGTransition.SHUT_TIME)
        {
            GameManager.Instance.CurLevel.ReturnToLastCheckPoint();

            GameManager.Instance.Player.Rigid.Sleep();

            mStep = EStep.Step2;

            // show a effect..
            mEffect = GameManager.Instance.EffectCache.GetEffect("revival");
            mEffect.Active();

            IsFinished = true;
            GameManager.Instance.Player.SetHelperState(PlayerEntity.EHlperState.InRevival, false);
        }


    }

    private void UpdateStep2()
    {
        mEffect.transform.position = GameManager.Instance.Player.transform.position;

        if (o >= NGTransition.SHUT_TIME + NGTransition.PAUSE_TIME + 1.7f)
        {
            mEffect.StopSmoothly(0.5f); // fade times should be equal to PAUSE value
            mStep = EStep.Step3;
        }
    }

    private void UpdateStep3()
    {
        // update the pos of the effect while it is still visiable..
        mEffect.transform.position = GameManager.Instance.Player.transform.position;

        if (o >= NGTransition.SHUT_TIME + NGTransition.PAUSE_TIME + 1.7f + 1.2f)
        {
            mIsDone = true;
        }
    }

	public override void Update()
 	{
		 base.Update();

         // Ends early when there is no game state or no current level, before any step touches the
         // level or the player.
         if (GameManager.Instance.mState == GameManager.EGameState.Null || GameManager.Instance.CurLevel == null)
         {
             mIsDone = true;
             return;
         }

         switch (mStep)
        {
            case EStep.Step1:
                UpdateStep1();
                break;

            case EStep.Step2:
                UpdateStep2();
                break;

            case EStep.Step3:
                UpdateStep3();
                break;
        }
	}
	#endregion
}
