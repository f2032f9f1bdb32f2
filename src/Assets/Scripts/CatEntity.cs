/*
 * Shows only the animator matching the saved cat id and plays its run animation. It keeps the cat
 * half a unit above the ball, and DoFinish blends to the finish animation.
 */
using UnityEngine;

// the chosen cat on the ball
public class CatEntity : MonoBehaviour {
	public Animator Cat1;
	public Animator Cat2;
	public Animator Cat3;

	protected Animator mCat;

	void Start() {
		int id = GameManager.Instance.PData.LevelCatId;
		Cat1.gameObject.SetActive( id == 1 );
		Cat2.gameObject.SetActive( id == 2 );
		Cat3.gameObject.SetActive( id == 3 );

		mCat = id == 1 ? Cat1 : ( id == 2 ? Cat2 : Cat3 );
		mCat.Play( "A_run" );
	}

	void LateUpdate() {
		transform.position = GameManager.Instance.Player.transform.position + Vector3.up * 0.5f;
	}

	public void DoFinish() {
		mCat.CrossFade( "A_finish", 0.2f, 0 );
	}
}
