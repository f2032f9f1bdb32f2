/*
 * Reveals a bridge on OnActivate: Obj and Shell appear, and Obj's tint alpha fades in at 4 per
 * second. Shell's texture offset sweeps upward until it passes 2, and Shell is then hidden.
 * OnRevert hides both and resets the fade and sweep.
 */
using UnityEngine;

public class FlashBridge : MonoBehaviour {
	public GameObject Obj;
	public GameObject Shell;

	protected Material mObjMat;
	public Material ObjMat
	{
		get{
			if(mObjMat == null)
			{
				// Renderer.material gives this renderer its own material copy, so tint and offset
				// changes stay on this bridge.
				mObjMat = Obj.GetComponent<MeshRenderer>().material;	
			}
			return mObjMat;
		}
	}

	protected Material mShellMat;
	public Material ShellMat
	{
		get{
			if(mShellMat == null)
			{
				mShellMat = Shell.GetComponent<MeshRenderer>().material;	
			}
			return mShellMat;
		}
	}

	protected bool mIsActivated;
	protected float mCurAlpha;
	protected Vector2 mCurOffset = Vector2.zero;
	// Use this for initialization
	void Start () {
		OnRevert();

		mObjMat = Obj.GetComponent<MeshRenderer>().material;

		mShellMat = Shell.GetComponent<MeshRenderer>().material;
	}

	public void OnRevert()
	{
		mIsActivated = false;
		mCurOffset = Vector2.zero;
		mCurOffset.y = -1;
		mCurAlpha = 0;
		Obj.SetActive(false);
		Shell.SetActive(false);
	}

	public void OnActivate()
	{
		mIsActivated = true;
		Obj.SetActive(true);
		Shell.SetActive(true);

		AudioController.Play("s_flashbridge");
	}

	// Update is called once per frame
	void Update () {
		if(!mIsActivated)
			return;

		mCurAlpha += Time.deltaTime * 4;

		Color tintColor = Color.white;
		tintColor.a = mCurAlpha;
		if(mCurAlpha <= 1)
		{
			ObjMat.SetColor("_TintColor", tintColor);
		}

		if(mCurOffset.y > 2)
		{
			Shell.SetActive(false);
		}
		else
		{
			ShellMat.SetTextureOffset("_MainTex", mCurOffset);
			// Starting at -1 and moving 10 per second, the offset passes 2 after about 0.3
			// seconds.
			mCurOffset.y += 10 * Time.deltaTime;
		}
	}
}
