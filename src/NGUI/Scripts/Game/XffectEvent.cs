/*
 * Plays a named effect that follows a transform. It fades the effect out after a duration or on
 * Stop, and finishes when the effect stops playing.
 */
using UnityEngine;

public class XffectEvent : BBaseEvent 
{
    protected Xft.XffectComponent mXffect;
    protected Transform mClient;

    protected float myElapsedTime;
    protected float mDuration;
    protected bool mIsStop;

    public float FadeTime = 1;

	public XffectEvent(string name, Transform client, float startTime, float duration) : 
		base(EType.Xffect, startTime, -1)
	{
        mXffect = GameManager.EffectMgr.GetEffect(name);
        mClient = client;
        mDuration = duration;

        myElapsedTime = 0;
        mIsStop = false;
	}

    public void Stop()
    {
        mIsStop = true;
    }

	public override void Update()
 	{
		 base.Update();

         // The timer counts from the first update, which the manager only runs after the start
         // time.
         myElapsedTime +=Time.deltaTime;
         // A duration of 0 or less means no time limit. After stopping, the flag is cleared and
         // the duration set to -1, so StopSmoothly is issued only once.
         if (mIsStop || (mDuration > 0 && myElapsedTime > mDuration))
         {
             mXffect.StopSmoothly(FadeTime);
             mIsStop = false;
             mDuration = -1;
         }

         if (!mXffect.IsPlaying)
         {
             mIsDone = true;
         }

         mXffect.transform.position = mClient.transform.position;
	}

    public override void OnEnter()
    {
        mXffect.transform.position = mClient.transform.position;
        mXffect.Active();
    }

    public override void OnExit()
    {

    }
}
