/*
 * Static helpers: a rewarded video that calls back only when watched to the end, a one-decimal
 * time formatter and a player-collision test.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public static class GameTools {
	public static void ShowRewardAds( System.Action callback ) {
		ShowOptions options = new ShowOptions();
		options.resultCallback = result => {
			if( result == ShowResult.Finished ) {
				callback();
			}
		};
		Advertisement.Show( "rewardedVideo", options );
	}

	public static string TimeToString( float t ) {
		int whole = Mathf.FloorToInt( t );
		// Truncates rather than rounds, so 12.97 gives "12.9".
		int dec = Mathf.FloorToInt( ( t - whole ) * 10f );
		return whole + "." + dec;
	}

	public static bool CheckPlayerCollision( Collision collision ) {
		return collision.collider.GetComponent< PlayerEntity >() != null;
	}
}
