/*
 * Moves the object to a position, turns off all three ghost effects, then plays one of them. An id
 * of 1 or 2 picks the first or second effect, and any other id picks the third.
 */
using UnityEngine;
using Xft;

/// <summary>
/// 跑灰色幽灵猫动画，并播放一个庆祝灰色的猫的特效
/// </summary>
public class GhostPlayer : MonoBehaviour {
	public XffectComponent Ghost1;
	public XffectComponent Ghost2;
	public XffectComponent Ghost3;

	public void Activate( int id, Vector3 pos ) {
		gameObject.SetActive( true );

		Ghost1.DeActive();
		Ghost2.DeActive();
		Ghost3.DeActive();

		if( id == 1 ) {
			Ghost1.Active();
		} else if( id == 2 ) {
			Ghost2.Active();
		} else {
			Ghost3.Active();
		}

		transform.position = pos;
	}

	public void Deactivate() {
		gameObject.SetActive( false );
	}
	
}
