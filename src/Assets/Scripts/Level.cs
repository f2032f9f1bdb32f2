using System.Reflection;
using UnityEngine;

public class Level : MonoBehaviour {
	// > 0 on the training levels
	public float TimeLimit = -1f;
	public Xft.XffectComponent SkyEffect;
	public Transform[] CheckPoints;

	protected int mCurCheckPoint;

	public void ReachCheckPoint( Transform checkPoint ) {
		int index = System.Array.IndexOf( CheckPoints, checkPoint );
		if( index >= 0 ) {
			mCurCheckPoint = index;
		}
	}

	public void ReturnToLastCheckPoint() {
		// every object of the level goes back, the hidden ones too
		Revert( transform );

		PlayerEntity player = GameManager.Instance.Player;
		player.transform.position = CheckPoints[mCurCheckPoint].position + Vector3.up * 0.5f;
		player.Rigid.velocity = Vector3.zero;
		player.State = EState.Normal;
	}

	public void ReturnToNextCheckPoint() {
		mCurCheckPoint = Mathf.Min( mCurCheckPoint + 1, CheckPoints.Length - 1 );
		ReturnToLastCheckPoint();
	}

	// SendMessage skips inactive objects, so each handler is called itself
	void Revert( Transform t ) {
		foreach( MonoBehaviour b in t.GetComponents< MonoBehaviour >() ) {
			MethodInfo revert = b.GetType().GetMethod( "OnRevert", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			if( revert != null ) {
				revert.Invoke( b, null );
			}
		}
		foreach( Transform c in t ) {
			Revert( c );
		}
	}
}
