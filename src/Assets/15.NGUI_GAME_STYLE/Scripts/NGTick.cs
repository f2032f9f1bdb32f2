/*
 * Shows the game clock as whole seconds plus one tenths digit; for example, 12.37 becomes "12."
 * and "3".
 */
using UnityEngine;

public class NGTick : MonoBehaviour {

	public UILabel T1;

	public UILabel T2;

	void Update() {
		float t = GameManager.Instance.GameTime;

		int iPart1 = Mathf.FloorToInt( t );
		int iPart2 = Mathf.FloorToInt( (t - iPart1) * 10f );

		T1.text = string.Empty + iPart1 + ".";
		T2.text = string.Empty + iPart2;
	}
}
