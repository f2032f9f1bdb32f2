/*
 * Animates a menu cat chosen from three animators. ChangeCat shows one cat, stops the others'
 * tweens, runs it from BeginPos to EndPos with A_run, and then switches to the idle state. While
 * idle, the cat cycles random idle animations every 10–20 seconds. A horizontal mouse drag that
 * does not start on the layer-16 UI turns the cat about y. If the cat is left more than a degree
 * off its rest angle for TIME_A seconds, it turns back. Activate must run before ChangeCat,
 * because it records the rest angle.
 */
using UnityEngine;

public class NGMenuCat : MonoBehaviour
{
	public enum EStep
	{
		None,
		Running,
		Idle,
	}

	protected float mElapsedTime;
	protected float mRotCheckTime;

	protected EStep mCurStep;
	protected string mCurAnim;
	protected float mCurAnimTime;

	protected Animator mCurCat;
	public Animator Cat1;
	public Animator Cat2;
	public Animator Cat3;

	public Transform BeginPos;
	public Transform EndPos;

	public string[] IdleAnims;

	public void Deactivate ()
	{
		gameObject.SetActive (false);
		mCurStep = EStep.None;
	}


	/// <summary>
	/// TIME_A and TIME_B bound the random idle-animation length. TIME_A is also the delay before a
	/// turned cat returns to rest.
	/// </summary>
	public const float TIME_A = 10f;
	public const float TIME_B = 20f;
	/// <summary>
	/// Degrees of target rotation per pixel of drag per second of frame time.
	/// </summary>
	public const float ROT_VEL = 140f;

	public void ChangeCat (int n)
	{
		if (n == 1) {
			mCurCat = Cat1;
			Cat1.gameObject.SetActive (true);
			Cat2.gameObject.SetActive (false);
			Cat3.gameObject.SetActive (false);

			iTween.Stop (Cat2.gameObject);
			iTween.Stop (Cat3.gameObject);
		} else if (n == 2) {
			mCurCat = Cat2;
			Cat1.gameObject.SetActive (false);
			Cat2.gameObject.SetActive (true);
			Cat3.gameObject.SetActive (false);

			iTween.Stop (Cat1.gameObject);
			iTween.Stop (Cat3.gameObject);
		} else {
			mCurCat = Cat3;
			Cat1.gameObject.SetActive (false);
			Cat2.gameObject.SetActive (false);
			Cat3.gameObject.SetActive (true);

			iTween.Stop (Cat1.gameObject);
			iTween.Stop (Cat2.gameObject);
		}

		mCurCat.transform.rotation = Quaternion.Euler (0, mOriRot, 0);
		mCurCat.transform.position = BeginPos.position;
		// The run takes 1 second. UpdateRunning switches to idle at 0.9 s, so the crossfade begins
		// just before the cat arrives.
		iTween.MoveTo (mCurCat.gameObject, iTween.Hash ("position", EndPos.position, "time", 1f, "easetype", iTween.EaseType.linear));

		mCurCat.Play ("A_run");
		mElapsedTime = 0;
		mCurStep = EStep.Running;


		// The rotation state is reset so a drag made on a previous cat does not carry over.
		mCurRot = mTarRot = mOriRot;
		mRotCheckTime = 0;
		mCurCat.transform.rotation = Quaternion.Euler (0, mCurRot, 0);
	}

	public void Activate (int n)
	{
		// Cat2's local y angle is taken as the shared rest rotation for all three cats.
		mOriRot = mTarRot = mCurRot = Cat2.transform.localEulerAngles.y;
		ChangeCat (n);
	}

	private void UpdateRunning ()
	{
		mElapsedTime += Time.deltaTime;

		if (mElapsedTime >= 0.9f) {
			mCurCat.CrossFade ("A_idle", 0.5f, 0);
			mElapsedTime = 0;
			mCurStep = EStep.Idle;

			mCurAnim = "A_idle";

			mCurAnimTime = Random.Range (TIME_A, TIME_B);
		}
	}

	private void ChangeAnimation ()
	{
		// A random idle animation is drawn again until it differs from the current one.
		var name = IdleAnims [Random.Range (0, IdleAnims.Length)];

		while(true)
		{
			if(name == mCurAnim)
			{
				name = IdleAnims [Random.Range (0, IdleAnims.Length)];
			}
			else
				break;
		}

		mCurAnim = name;

		mCurCat.CrossFade (mCurAnim, 0.3f, 0);

		// B_wash plays for a fixed 3.2 seconds; other idle animations last a random 10–20 seconds.
		if (mCurAnim == "B_wash")
			mCurAnimTime = 3.2f;
		else
			mCurAnimTime = Random.Range (TIME_A, TIME_B);
	}

	protected bool mIsDragging;
	protected Vector3 mDragBeginPos;
	protected float mCurRot;
	protected float mTarRot;
	protected float mOriRot;

	private bool CheckUIHit (Vector3 pos)
	{
		var cam = GameManager.GUIMgr.UICam;

		var ray = cam.ScreenPointToRay (pos);
		RaycastHit hit;
		int mask = 1 << 16;
		// Returns true when the pointer is over anything on layer 16, so drags that begin on UI do
		// not turn the cat.
		if (Physics.Raycast (ray.origin, ray.direction, out hit, Mathf.Infinity, mask))
			return true;

		return false;
	}

	private void UpdateIdle ()
	{
		mElapsedTime += Time.deltaTime;

		if (mElapsedTime > mCurAnimTime) {
			ChangeAnimation ();
			mElapsedTime = 0;
		}
			

		if (Input.GetMouseButtonDown (0)) {
			if (!CheckUIHit (Input.mousePosition)) {
				mIsDragging = true;
				mDragBeginPos = Input.mousePosition;
			}
		}

		if (Input.GetMouseButton (0)) {
			if (mIsDragging) {
				var inputDelta = Input.mousePosition - mDragBeginPos;
				mDragBeginPos = Input.mousePosition;

				float offsetX = inputDelta.x;

				// The target comes from the current angle, not the previous target. A 10-pixel
				// move in a 1/60-second frame sets it about 23.3° below mCurRot.
				mTarRot = mCurRot - offsetX * ROT_VEL * Time.deltaTime;
			}
		}

		if (Input.GetMouseButtonUp (0)) {
			mIsDragging = false;
		}

		// The cat eases toward the target until it is within 0.1°.
		if (Mathf.Abs (mCurRot - mTarRot) > 0.1f) {
			float vel = 0;
			mCurRot = Mathf.SmoothDampAngle (mCurRot, mTarRot, ref vel, 0.05f);
			mCurCat.transform.rotation = Quaternion.Euler (0, mCurRot, 0);
		} else {
			// The return timer only runs while the cat sits more than 1° off its rest angle. After
			// TIME_A seconds the target is set back to rest.
			if (Mathf.Abs (mCurRot - mOriRot) > 1) {
				mRotCheckTime += Time.deltaTime;

				if (mRotCheckTime > TIME_A) {
					mTarRot = mOriRot;

					mRotCheckTime = 0;
				}
			}
		}
	}

	private void Update ()
	{
		switch (mCurStep) {
		case EStep.None:
			break;
		case EStep.Running:
			UpdateRunning ();
			break;
		case EStep.Idle:
			UpdateIdle ();
			break;
		}
	}
}
