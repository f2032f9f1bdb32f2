/*
 * Drops one fireball from Height above this object after the player touches it and Delay has
 * passed; mReleased holds it to one ball until OnRevert or OnActivate clears it.
 */
using UnityEngine;

public class FireBallTrigger : MonoBehaviour {
	protected bool IsActivated;
	public float Delay = -1;
	public float Height = 14;
	protected float mElapsedTime;
	protected bool mReleased;

	public string FireBall = "fireball";

	public void OnActivate()
	{
		IsActivated = false;
		mElapsedTime = 0;
		mReleased = false;
	}

	public void OnRevert()
	{
		IsActivated = false;
		mElapsedTime = 0;
		mReleased = false;
	}

	void ReleaseFireBall()
	{
		if(mReleased)
			return;
		FireBall ball = GameManager.Instance.InstantiateFireBall(FireBall, transform.position + Vector3.up * Height);
		mReleased = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!IsActivated)
			return;
		
		mElapsedTime += Time.deltaTime;
		
		// With the default Delay of -1 this holds on the first frame after activation, so the ball
		// drops at once.
		if(mElapsedTime > Delay)
		{
			ReleaseFireBall();
			IsActivated = false;
		}		
	}

	void OnCollisionEnter (Collision collision)
	{
		if (!GameTools.CheckPlayerCollision(collision))
		{
			return;
		}
		
		IsActivated = true;
	}

}
