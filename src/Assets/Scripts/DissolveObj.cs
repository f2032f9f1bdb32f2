/*
 * Runs the object through a repeating cycle: it stays solid, flashes its alpha, dissolves by
 * raising the shader's _Threshold, and turns its colliders into triggers while gone. It then
 * waits, reappears and becomes solid again. Update dispatches on mState, and each state handler
 * resets the shared mElapsedTime to zero when it moves on.
 */
using UnityEngine;

//消失/出现的物体
public class DissolveObj : MonoBehaviour {
	public float NormalTime = 1f;
	public float FlashTime = 1f;
	public int FlashCount = 5;
	public float SleepTime = 1f;
	public float DissolveTime = 0.4f;
	public Color StartColor = Color.white;
	public enum EState
	{
		Normal,
		Flash,
		Dissolve,
		Sleep,
		Appear,
	}
	protected EState mState;
	protected Material mMat;

	public Collider[] OtherColliders;

	protected Collider mCollide;
	public Collider Collide
	{
		get {
			if(mCollide == null)
			{
				mCollide = GetComponent<Collider>();
			}

			return mCollide;
		}
	}

	public Material Mat
	{
		get {
			if(mMat == null)
			{
				// The shared material is edited in place, so color and threshold changes show on
				// every renderer using it.
				mMat = this.GetComponent<MeshRenderer>().sharedMaterial;
			}
			return mMat;
		}
	}
	void SetCollider(bool flag)
	{
		// flag false makes every collider a trigger so things pass through while dissolved; each
		// OtherColliders entry is switched the same way.
		Collide.isTrigger = !flag;

		for(int i = 0; i < OtherColliders.Length; ++i)
		{
			OtherColliders[i].isTrigger = !flag;
		}
	}
	void Start () {
		mState = EState.Normal;
		Mat.SetColor("_Color", StartColor);
		Mat.SetFloat("_Threshold", 0);
	}

	float mElapsedTime = 0;
	// Update is called once per frame
	void Update () {
		switch(mState)
		{
		case EState.Normal:
			UpdateNormal();
			break;
		case EState.Flash:
			UpdateFlash();
			break;
		case EState.Dissolve:
			UpdateDissolve();
			break;
		case EState.Sleep:
			UpdateSleep();
			break;
		case EState.Appear:
			UpdateAppear();
			break;
		}
	}


	void UpdateNormal()
	{
		mElapsedTime += Time.deltaTime;

		if(mElapsedTime >= NormalTime)
		{
			mElapsedTime = 0f;
			mState = EState.Flash;
		}
	}
	void UpdateFlash()
	{
		mElapsedTime += Time.deltaTime;

		// Triangle wave: percent rises 0 to 1 over one interval, then reverses each interval. With
		// FlashTime 1 and FlashCount 5 the interval is 0.2; at 0.3s percent 1.5 has even ceil 2
		// and becomes 0.5 going down, at 0.5s percent 2.5 has odd ceil 3 and becomes 0.5 going up.
		float intervalTime = FlashTime / FlashCount;
		float percent = mElapsedTime / intervalTime;
		if(percent > 1f)
		{
			int ceil = Mathf.CeilToInt(percent);
			int floor = Mathf.FloorToInt(percent);

			if(ceil % 2 == 0)
			{
				percent = ceil - percent;
			}
			else
			{
				percent = percent - floor;
			}
		}
		StartColor.a = Mathf.Lerp(1f, 0.6f, percent);

		Mat.SetColor("_Color", StartColor);
		
		if (mElapsedTime >= FlashTime)
		{
			mState = EState.Dissolve;
			mElapsedTime = 0;
		}
	}
	void UpdateDissolve()
	{
		mElapsedTime += Time.deltaTime;

		float progress = mElapsedTime / DissolveTime;

		Mat.SetFloat ("_Threshold", progress);

		if (progress >= 1)
		{
			mElapsedTime = 0;
			mState = EState.Sleep;

			SetCollider(false);
		}
	}
	void UpdateSleep()
	{
		mElapsedTime += Time.deltaTime;

		if (mElapsedTime >= SleepTime)
		{
			mElapsedTime = 0;
			mState = EState.Appear;

			SetCollider(true);
		}
	}
	void UpdateAppear()
	{
		mElapsedTime += Time.deltaTime;
		float progress = mElapsedTime / DissolveTime;

		// Plays the dissolve backwards, with threshold going 1 to 0 while alpha climbs from the
		// 0.6 flash floor to 1.
		Mat.SetFloat ("_Threshold", 1 - progress);
		StartColor.a = Mathf.Lerp(0.6f, 1f, progress);
		Mat.SetColor("_Color", StartColor);

		if (progress >= 1)
		{
			mElapsedTime = 0;
			mState = EState.Normal;
		}
	}
}
