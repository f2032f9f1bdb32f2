/*
 * Plays a one-off water splash at the player and a ripple effect that follows 0.3 units above the
 * player until the event is marked done.
 */
using UnityEngine;

public class RippleEvent : BBaseEvent 
{
    protected Xft.XffectComponent mXffect;
    protected PlayerEntity mPlayer;
    protected bool mIsFading;

    public RippleEvent(PlayerEntity player) :
        base(EType.Xffect, 0, -1)
    {
        mPlayer = player;
        mIsFading = false;
    }

	public override void Update()
    {
        base.Update();

        // mIsDone is not set in this class; once it is set, emission stops in the same update
        // after which the manager removes the event.
        if (mIsDone)
        {
            mXffect.StopEmit();
            return;
        }

        mXffect.transform.position = mPlayer.transform.position + Vector3.up * .3f; // offset
    }

    public override void OnEnter()
    {
        // play before
        Xft.XffectComponent xffect = GameManager.EffectMgr.GetEffect("water_splash");
        xffect.transform.position = mPlayer.transform.position;
        xffect.Active();

        mXffect = GameManager.EffectMgr.GetEffect("ripple");
        mXffect.transform.position = mPlayer.transform.position;
        mXffect.Active();
    }
}
