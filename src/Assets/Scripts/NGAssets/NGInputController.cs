/*
 * Builds a per-frame 2D movement input and turns it into camera-relative world vectors for
 * physics. Update clears the input every frame. In the editor it reads the keyboard axes;
 * elsewhere it raycasts each touch against layer-16 direction buttons. In both paths the values
 * are scaled by Config.GetMappedInput of how long input has been held. GetForceInput and
 * GetTorqueInput then map the input onto the ground plane relative to CameraController.
 */
using UnityEngine;

public class NGInputController : MonoBehaviour
{
	protected Vector2 mCurrentInput;

	public Vector2 CurrentInput {
		get {
			return mCurrentInput;
		}
	}

	protected Camera mUICamera;

	public Camera UICamera {
		get {
			if (mUICamera == null) {
				// The camera is found once, from the layer of this object, and then cached.
				mUICamera = NGUITools.FindCameraForLayer (gameObject.layer);
			}
			return mUICamera;
		}
	}

	//get for physics system
	public Vector3 GetTorqueInput ()
	{
		// Swaps the axes (x from y, z from minus x), so the result is perpendicular on the ground
		// plane to what GetForceInput gives for the same input. Input (0,1) becomes local (1,0,0)
		// before the camera rotation.
		var input = (Vector3)mCurrentInput;
		input.x = mCurrentInput.y;
		input.z = -mCurrentInput.x;
		input.y = 0;
		input = CameraController.Instance.transform.TransformDirection (input);
		// The y component is zeroed again after the camera transform so a tilted camera adds no
		// vertical part. Normalizing then keeps only the direction: the mapped magnitude is
		// dropped, and zero input stays zero.
		input.y = 0;
		input.Normalize ();

		return input;
	}

	public Vector3 GetForceInput ()
	{
		var input = (Vector3)mCurrentInput;
		input.x = mCurrentInput.x;
		input.z = mCurrentInput.y;
		input.y = 0;
		input = CameraController.Instance.transform.TransformDirection (input);
		input.y = 0;
		input.Normalize ();

		return input;
	}

	private void UpdateKeyboardInput ()
	{
		// mPressedTime counts seconds while any key is held and resets to 0 on release, so the
		// mapped multiplier can grow with hold time.
		if (Input.anyKey) {
			mPressedTime += Time.deltaTime;
		} else {
			mPressedTime = 0;
		}

		var val = GameManager.Instance.Config.GetMappedInput (mPressedTime);

		mCurrentInput.x = Input.GetAxis ("Horizontal") * val;
		mCurrentInput.y = Input.GetAxis ("Vertical") * val;
	}

	protected float mPressedTime;

	private void CheckInputHit (Vector3 screenPos)
	{
		var ray = UICamera.ScreenPointToRay (screenPos);
		RaycastHit hit;
		// Only colliders on layer 16 are hit.
		int mask = 1 << 16;
		if (Physics.Raycast (ray.origin, ray.direction, out hit, Mathf.Infinity, mask)) {
			var val = GameManager.Instance.Config.GetMappedInput (mPressedTime);
			// The direction comes from a substring of the collider name, tested in the order up,
			// down, left, right.
			if (hit.collider.name.Contains ("up")) {
				mCurrentInput.y += val;
			} else if (hit.collider.name.Contains ("down")) {
				mCurrentInput.y += -val;
			} else if (hit.collider.name.Contains ("left")) {
				mCurrentInput.x += -val;
			} else if (hit.collider.name.Contains ("right")) {
				mCurrentInput.x += val;
			} else {
				Debug.LogWarning ("unknow collider:" + hit.collider.name);
			}
		}
	}

	private void UpdateUIInput ()
	{
		// With no touches the hold time resets and the method returns early, so the input stays at
		// the zero that Update set.
		if (Input.touchCount > 0) {
			mPressedTime += Time.deltaTime;
		} else {
			mPressedTime = 0;
			return;
		}

		// Every touch adds its contribution, so two fingers on "up" give y = 2 × val.
		for (int i = 0; i < Input.touchCount; i ++) {
			Touch touch = Input.GetTouch (i);
			CheckInputHit (touch.position);
		}
	}

	private void Update ()
	{
		// The input is reset each frame, and the UI path adds to it.
		mCurrentInput = Vector3.zero;

		if (Application.isEditor) {
			UpdateKeyboardInput ();
			return;
		}

		UpdateUIInput ();
	}
}
