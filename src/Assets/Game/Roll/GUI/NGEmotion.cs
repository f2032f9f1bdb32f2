/*
 * Shows an animated emotion sprite above the player on the UI layer, based on the player's state
 * each frame. While the player is thrilling and on the ground, it plays a short thrill animation
 * at most every 0.6 seconds and pins it to the top of the player's screen position. Otherwise it
 * keeps moving an active sprite, lets a running thrill animation finish, and hides anything else.
 */
using UnityEngine;

public class NGEmotion : MonoBehaviour {

	public UISpriteAnimation EmotionGUI;

	protected UnityEngine.Camera mUICam;
	protected float mLastThrillTime;


	public UnityEngine.Camera UICam {
		get {
			if (mUICam == null) {
				// Resolved once, on first use, to the camera that renders this object's layer; it
				// converts screen positions to world positions below.
				mUICam = NGUITools.FindCameraForLayer (gameObject.layer);
			}
			return mUICam;
		}
	}

	#region interface functions
	public void Activate (PlayerEntity player, string emotion, bool isLoop) {
		// A visible thrill animation is never replaced by another emotion.
		if (gameObject.activeSelf && EmotionGUI.namePrefix == "thrill") {
			return;
		}

		gameObject.SetActive (true);
		EmotionGUI.namePrefix = emotion;
		EmotionGUI.loop = isLoop;
		EmotionGUI.ResetToBeginning ();

		var scale = transform.localScale;
		transform.localScale = scale;
	}

	public void DeActivate () {
		gameObject.SetActive (false);
	}
	#endregion

	#region internal functions
	void UpdateStun () {
		if (!EmotionGUI.gameObject.activeSelf || EmotionGUI.namePrefix == "thrill") {
			EmotionGUI.gameObject.SetActive (true);
			EmotionGUI.namePrefix = "star";
			EmotionGUI.loop = true;
			EmotionGUI.framesPerSecond = 14;
			EmotionGUI.ResetToBeginning ();
		}
	}

	void UpdateThrill (PlayerEntity player) {
		var gap = Time.time - mLastThrillTime;
		// The 0.6-second gap is measured from when the last thrill started, so a new thrill cannot
		// begin right after the previous one finishes.
		if (!EmotionGUI.gameObject.activeSelf && gap > 0.6f) {
			EmotionGUI.gameObject.SetActive (true);
			EmotionGUI.namePrefix = "thrill";
			EmotionGUI.loop = false;
			EmotionGUI.framesPerSecond = 14;
			EmotionGUI.ResetToBeginning ();
			mLastThrillTime = Time.time;
		}

		if (!EmotionGUI.isPlaying) {
			EmotionGUI.gameObject.SetActive (false);
		}
	}

	void LateUpdate () {
		PlayerEntity player = GameManager.Instance.Player;
        // While the player is stunned, the sprite is left exactly as it is, neither moved nor
        // hidden.
        if(player.State == EState.Stun)
        {
            return;
        }
		if (player.CheckHelperState(PlayerEntity.EHlperState.Thrilling) && player.CheckHelperState(PlayerEntity.EHlperState.IsOnGround)) {

            UpdateThrill(player);
            EmotionGUI.transform.position = UICam.ScreenToWorldPoint(player.GetScreenPosTop());
			return;
		}
		else {
			if (EmotionGUI.gameObject.activeSelf) {
				EmotionGUI.transform.position = UICam.ScreenToWorldPoint(player.GetScreenPosTop());
			}
			if (EmotionGUI.namePrefix == "thrill") {
				if(!EmotionGUI.isPlaying)
				{
					EmotionGUI.gameObject.SetActive (false);
				}
				return;
			}
			else {
				EmotionGUI.gameObject.SetActive(false);
			}
		}
	}
	#endregion
}
