/*
 * A reusable falling projectile: Activate places and shows it, and FixedUpdate moves it down with
 * speed growing by Acc per second. It deactivates after two seconds, or on touching a collider
 * tagged Breakable, whose Breakable component is told first.
 */
using UnityEngine;

public class FireBall : MonoBehaviour {
	protected Rigidbody mRigid;
	public Rigidbody Rigid
	{
		get
		{
			if(mRigid == null)
			{
				mRigid = GetComponent<Rigidbody>();
			}
			return mRigid;
		}
	}

	public float Speed = 14;
	public float Acc = 14;
	protected float mCurSpeed;
	public Xft.XffectComponent Effect;

	public void Activate(Vector3 pos)
	{
		gameObject.SetActive(true);
		Effect.Active();
		transform.position = pos;
		mElapsedTime = 0;
		mCurSpeed = Speed;
	}

	public void Deactivate()
	{
		gameObject.SetActive(false);
		Effect.DeActive();
		mElapsedTime = 0;
		mCurSpeed = Speed;
	}


	public void Init()
	{
		Effect.Initialize();
	}

	protected float mElapsedTime;
	void FixedUpdate () {
		Vector3 pos = transform.position;
		pos.y -= mCurSpeed * Time.deltaTime;
		mCurSpeed += Time.deltaTime * Acc;

		transform.position = pos;

		mElapsedTime += Time.deltaTime;

		// With the default Speed and Acc of 14 it covers about 14*2 + 0.5*14*4 = 56 units before
		// timing out.
		if(mElapsedTime > 2)
		{
			Deactivate();
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag != "Breakable")
		{
			return;	
		}

		Breakable breakable = other.GetComponent<Breakable>();
		if(breakable != null)
		{
			breakable.OnActivate();
		}

		Deactivate();
	}
}
