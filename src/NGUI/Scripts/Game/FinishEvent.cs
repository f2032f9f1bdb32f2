/*
 * Plays the level-finish sequence. It locks player control and pauses the game state. Step one
 * waits 0.3 seconds, then hands over to the cat's finish animation with fireworks, sound and a
 * camera change. Step two waits 1.5 more seconds before showing the score board and finishing.
 * Both steps share mElapsedTime, which is reset when step one ends.
 */
using UnityEngine;

public class FinishEvent : BBaseEvent 
{
    public enum EStep
    {
        Step1,
        Step2
    }

    /// <summary>
    /// Starts at Step1, the enum's default value, because neither the constructor nor OnEnter sets
    /// it.
    /// </summary>
    protected EStep mStep;
    protected FinishPoint mTarget;

    protected float mElapsedTime;

    #region implementations
	public FinishEvent(FinishPoint target) : 
		base(EType.Revival, 0, -1)
	{
        mTarget = target;
	}

	public override void OnEnter()
	{
        // froze the player, so can not be modify by user control..
        PlayerEntity player = GameManager.Instance.Player;
        player.State = EState.NoControl;

        GameManager.Instance.mState = GameManager.EGameState.Pause;

        mElapsedTime = 0;
	}

	public override void Update()
 	{
		 base.Update();

        switch (mStep)
        {
            case EStep.Step1:
                UpdateStep1();
                break;

            case EStep.Step2:
                UpdateStep2();
                break;

            default:
                break;
        }
	}
	#endregion

    #region private functions
    private void UpdateStep1()
    {
        PlayerEntity player = GameManager.Instance.Player;

        Vector3 goalCenter = mTarget.transform.position + Vector3.up * 0.5f;
        Vector3 dir = goalCenter - player.transform.position;

        // delay .2sec to disable goal collider
        mElapsedTime += Time.deltaTime;
        // From 0.2 seconds on, the goal collider is made solid instead of a trigger for the rest
        // of the sequence.
        if (mElapsedTime > 0.2f)
        {
            mTarget.Collider.isTrigger = false;
        }

        if (mElapsedTime > 0.3f)
        {
            CameraController.Instance.GoalOffsetZ = 1.4f;
            CameraController.Instance.GoalOffsetY = 0.2f;

            // notify the cat to play the finish animation
            GameManager.Instance.Cat.DoFinish();
            // Step one is left right after this block, so it runs once; the timer reset below
            // makes step two count its 1.5 seconds from this moment.
            GameManager.Instance.Player.Deactivate();

            mStep = EStep.Step2;


            // play fireworks effect
            Xft.XffectComponent xffect = GameManager.Instance.EffectCache.GetEffect("finish_fireworks");
            xffect.transform.position = player.transform.position;
            xffect.Active();

            // play star effect
            AudioController.Play("s_star");

            // stop the sky
            if (GameManager.Instance.CurLevel.SkyEffect != null)
            {
                GameManager.Instance.CurLevel.SkyEffect.StopSmoothly(1);
            }

            // wait 1.5 seconds to active the score board
            mElapsedTime = 0;
        }
        
    }

    private void UpdateStep2()
    {
        mElapsedTime += Time.deltaTime;
        if (mElapsedTime > 1.5f)
        {
            mElapsedTime = 0;
            GameManager.GUIMgr.GUIScoreBoard.Activate();
            mIsDone = true;
        }


    }
	#endregion
}
