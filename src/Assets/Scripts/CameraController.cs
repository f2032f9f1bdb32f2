/*
 * After each frame's movement, places the camera 3 units above the ball and 5 units behind it,
 * using the goal offsets.
 */
using UnityEngine;

// follows the ball
public class CameraController : MonoBehaviour {
	public static CameraController Instance;

	public float GoalOffsetY = 3f;
	public float GoalOffsetZ = 5f;

	void Awake() {
		Instance = this;
	}

	void LateUpdate() {
		Transform ball = GameManager.Instance.Player.transform;
		transform.position = ball.position + new Vector3( 0, GoalOffsetY, -GoalOffsetZ );
	}
}
