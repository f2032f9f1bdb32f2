/*
 * Base for timed events: the first Update call runs OnEnter, and IsDone turns true once Time.time
 * reaches StartTime plus mLastTime, never if mLastTime is negative.
 */
using UnityEngine;

public class BBaseEvent {
	public enum EType { LoadLevel, Revival, Hurt, Heal, Asking, TimeFail, Xffect }

	public float StartTime;

	protected float mLastTime;
	protected bool mIsDone;
	protected bool mIsEntered;

	public BBaseEvent( EType type, float delay, float lastTime ) {
		StartTime = Time.time + delay;
		mLastTime = lastTime;
	}

	public bool IsDone {
		get { return mIsDone; }
	}

	// seconds since the event began
	protected float o {
		get { return Time.time - StartTime; }
	}

	public virtual void OnEnter() {
	}

	public virtual void Update() {
		if( !mIsEntered ) {
			mIsEntered = true;
			OnEnter();
		}

		// Created at time 10 with delay 1 and lastTime 2, the event is done from 13 on.
		if( mLastTime >= 0f && o >= mLastTime ) {
			mIsDone = true;
		}
	}

	public virtual void OnExit() {
	}
}
