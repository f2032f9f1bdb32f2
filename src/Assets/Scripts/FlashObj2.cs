/*
 * A platform that cycles without end once the player touches it. Flash1 blinks alpha from 1 toward
 * 0 and hides the renderer, and Sleep waits SleepTime. Flash2 then shows it and blinks alpha back
 * up to 1, and Normal holds for NormalTime before Flash1 comes round again. VisualObj shows only
 * while idle after OnRevert, and every state timer shares mElapsedTime, reset on each transition.
 */
using UnityEngine;

public class FlashObj2 : MonoBehaviour {
	public float NormalTime = 1f;
	public float FlashTime = 0.5f;
	public int FlashCount = 6;
	public float SleepTime = 1f;
	public Color StartColor = Color.white;
	public enum EState
	{
		Normal,
		Flash1,
		Flash2,
		Sleep,
	}

	public GameObject VisualObj;
	protected EState mState;
	protected Material mMat;
	protected Collider mCollide;
	protected float mElapsedTime;

	protected MeshRenderer mMeshRenderer;
	public MeshRenderer MR
	{
		get{
			if(mMeshRenderer == null)
			{
				mMeshRenderer = GetComponent<MeshRenderer>();
			}
			return mMeshRenderer;
		}
	}
	void SetColor(Color c)
	{
		// Every material on the renderer gets the same _Color, so multi-material meshes blink
		// together.
		for(int i =0; i < MR.materials.Length; ++i)
		{
			MR.materials[i].SetColor("_Color", c);	
		}
	}

	protected bool mIsActivated;
	void Start () 
	{
		mState = EState.Normal;
		SetColor(StartColor);
		OnRevert();
	}
	
	// Update is called once per frame
	void Update () {
		if(!mIsActivated)
			return;

		switch(mState)
		{
		case EState.Normal:
			UpdateNormal();
			break;
		case EState.Flash1:
			UpdateFlash1();
			break;
		case EState.Flash2:
			UpdateFlash2();
			break;
		case EState.Sleep:
			UpdateSleep();
			break;
		}
	}

	void UpdateNormal()
	{
		mElapsedTime += Time.deltaTime;
		
		if(mElapsedTime >= NormalTime)
		{
			mElapsedTime = 0f;
			mState = EState.Flash1;
		}
	}
	void UpdateFlash1()
	{
		mElapsedTime += Time.deltaTime;
		
		// Same reversing triangle wave as the dissolve flash: with FlashTime 0.5 and FlashCount 6
		// each interval is about 0.083s.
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
		StartColor.a = Mathf.Lerp(1f, 0f, percent);
		
		SetColor(StartColor);
		
		if (mElapsedTime >= FlashTime)
		{
			// Forces alpha 0 whatever point the wave reached, so Flash2 later fades up from fully
			// transparent.
			StartColor.a = 0;
			SetColor(StartColor);
			Show(false);
			mState = EState.Sleep;
			mElapsedTime = 0;
		}
	}

	void UpdateFlash2()
	{
		mElapsedTime += Time.deltaTime;
		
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
		StartColor.a = Mathf.Lerp(0f, 1f, percent);
		
		SetColor(StartColor);
		
		if (mElapsedTime >= FlashTime)
		{
			StartColor.a = 1;
			SetColor(StartColor);
			
			mState = EState.Normal;
			mElapsedTime = 0;
		}
	}
	void UpdateSleep()
	{
		mElapsedTime += Time.deltaTime;
		
		if (mElapsedTime >= SleepTime)
		{
			mElapsedTime = 0;
			mState = EState.Flash2;
			
			Show(true);
			
			AudioController.Play("s_flash");
		}
	}

	void Show(bool flag)
	{
		MR.enabled = flag;
	}
	
	public void OnRevert()
	{
		Show(false);
		
		VisualObj.SetActive(true);

		mIsActivated = false;
		mElapsedTime = 0;
		mState = EState.Normal;
	}
	
	public void OnActivate()
	{
		Show(true);
		
		VisualObj.SetActive(false);

		mIsActivated = true;
		// Entering Flash1 directly skips the Normal wait on first touch; each new player collision
		// restarts Flash1 from zero.
		mState = EState.Flash1;
		mElapsedTime = 0;

		AudioController.Play("s_flash");
	}

	void OnCollisionEnter(Collision collision) 
	{
		GameObject obj = collision.collider.gameObject;
		
		if (obj.tag != "Player")
		{
			return;
		}
		
		OnActivate();
	}
}
