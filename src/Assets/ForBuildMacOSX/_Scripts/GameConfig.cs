/*
 * Scales an input value by TimeScale and maps the result through InputMapCurve. With the default
 * linear curve and a TimeScale of 1, an input of 0.5 returns 0.5.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour {
	public float TimeScale = 1f;
	public AnimationCurve InputMapCurve = new AnimationCurve( new Keyframe( 0f, 0f ), new Keyframe( 1f, 1f ) );
	

	public float GetMappedInput( float t ) {
		float rt = InputMapCurve.Evaluate( t * TimeScale );
		return rt;
	}

}
