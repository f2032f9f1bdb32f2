using UnityEngine;

public class BBaseBuff {
	public float Factor;

	protected PlayerEntity mPlayer;
	protected float mLastTime;
	protected float mElapsedTime;

	// the player's speed times factor for lastTime seconds, the effect following the ball
	public BBaseBuff( PlayerEntity player, float lastTime, float factor, string effect ) {
		mPlayer = player;
		mLastTime = lastTime;
		Factor = factor;

		GameManager.EventMgr.AddEvent( new XffectEvent( effect, player.transform, 0, lastTime ) );
	}

	public bool IsDone {
		get { return mElapsedTime >= mLastTime; }
	}

	public void Update() {
		mElapsedTime += Time.deltaTime;
	}
}
