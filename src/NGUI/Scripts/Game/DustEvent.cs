/*
 * Plays a dust effect that trails the player for four seconds. It sits half a unit below the
 * player and half a unit ahead along the velocity, turned to face the direction of travel.
 */
using UnityEngine;

public class DustEvent : BBaseEvent 
{
    protected Xft.XffectComponent mXffect;
    protected PlayerEntity mPlayer;
    protected float mElapsedTime;

    #region implementations
    public DustEvent(PlayerEntity player) :
        base(EType.Xffect, 0, -1)
    {
        mPlayer = player;

        mElapsedTime = 0;
    }


	public override void Update()
 	{
		 base.Update();

         mElapsedTime += Time.deltaTime;
         // After 4 seconds of updates the effect stops emitting and the event marks itself done.
         if (mElapsedTime > 4f)
         {
             mIsDone = true;
             mXffect.StopEmit();

             return;
         }

         mXffect.transform.position = mPlayer.transform.position - Vector3.up * 0.5f + (mPlayer.Rigid.velocity.normalized * 0.5f);
         mXffect.transform.rotation = Quaternion.LookRotation(mPlayer.Rigid.velocity);
	}

    public override void OnEnter()
    {
        mXffect = GameManager.EffectMgr.GetEffect("dust");
        mXffect.transform.position = mPlayer.transform.position -Vector3.up * 0.5f + (mPlayer.Rigid.velocity.normalized *0.5f);
        mXffect.Active();
    }
	#endregion
}
