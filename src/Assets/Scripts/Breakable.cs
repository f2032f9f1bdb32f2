/*
 * Hides its object on activation and shows it again on revert.
 */
using UnityEngine;

public class Breakable : MonoBehaviour {
	public void OnActivate() {
		gameObject.SetActive( false );
	}

	void OnRevert() {
		gameObject.SetActive( true );
	}
}
