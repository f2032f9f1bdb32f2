/*
 * Plays a screen transition with two blocks that close and then open. The blocks slide in from y
 * 360 and -360 toward the center over SHUT_TIME, hold for PAUSE_TIME, then slide back out over
 * SHUT_TIME, after which the object deactivates itself. Activate starts the closing tweens and a
 * cat_run effect from the effect cache at the lower-right anchor. Update moves through the Shut,
 * Pause and Open states by elapsed time and stops the effect when the opening starts.
 */
using UnityEngine;
using Xft;

/// <summary>
/// 简单的上下闭合转场
/// </summary>
public class NGTransition : MonoBehaviour {
	/// <summary>
	/// The same duration is used for both the closing slide and the opening slide.
	/// </summary>
	public static float SHUT_TIME  = 0.5f;

	public static float PAUSE_TIME = 0.5f;

	public enum EState { Shut, Pause, Open }

	public UISprite UpBlock;

	public UISprite DownBlock;

	public UITweener.Method Method = UITweener.Method.EaseIn;

	protected EState mState;

	protected TweenPosition mUpTweenPos;
	protected TweenPosition mDownTweenPos;

	protected TweenAlpha mUpTweenAlpha;
	protected TweenAlpha mDownTweenAlpha;

	protected float mElapsedTime = 0f;

	protected XffectComponent mCatEffect;
 
 
	/// <summary>
	/// Each tween getter looks up the component on its block on first use and caches it after that.
	/// </summary>
	public TweenAlpha UpTweenAlpha {
		get {
			if( mUpTweenAlpha == null ) {
				mUpTweenAlpha = UpBlock.GetComponent< TweenAlpha >();
			}

			return mUpTweenAlpha;
		}
	}

	public TweenAlpha DownTweenAlpha {
		get {
			if( mDownTweenAlpha == null ) {
				mDownTweenAlpha = DownBlock.GetComponent< TweenAlpha >();
			}

			return mDownTweenAlpha;
		}
	}

	public TweenPosition UpTweenPos {
		get {
			if( mUpTweenPos == null ) {
				mUpTweenPos = UpBlock.gameObject.GetComponent< TweenPosition >();
			}

			return mUpTweenPos;
		}
	}

	public TweenPosition DownTweenPos {
		get {
			if( mDownTweenPos == null ) {
				mDownTweenPos = DownBlock.gameObject.GetComponent< TweenPosition >();
			}

			return mDownTweenPos;
		}
	}

	private void ActivateShut() {
		UpBlock.transform.localPosition   = new Vector3( 0, 360, 0 );
		DownBlock.transform.localPosition = new Vector3( 0, -360, 0 );
	
		// The start point and easing are set on each block's tween before TweenPosition.Begin
		// restarts it toward the target.
		UpTweenPos.SetStartToCurrentValue();
		DownTweenPos.SetStartToCurrentValue();
		UpTweenPos.method = Method;
		DownTweenPos.method = Method;

		// The up block ends at -10 and the down block at 10, so each stops just past the center
		// line.
		TweenPosition.Begin( UpBlock.gameObject, SHUT_TIME, new Vector3( 0, -10, 0 ) );
		TweenPosition.Begin( DownBlock.gameObject, SHUT_TIME, new Vector3( 0, 10, 0 ) );
		
	}

	private void ActivateOpen() {
		UpTweenPos.SetStartToCurrentValue();
		DownTweenPos.SetStartToCurrentValue();
		UpTweenPos.method = Method;
		DownTweenPos.method = Method;

		TweenPosition.Begin( UpBlock.gameObject, SHUT_TIME, new Vector3( 0, 360, 0 ) );
		TweenPosition.Begin( DownBlock.gameObject, SHUT_TIME, new Vector3( 0, -360, 0 ) );
	}

	public void Activate() {
		gameObject.SetActive( true );

		ActivateShut();

		mCatEffect = GameManager.Instance.EffectCache.GetEffect( "cat_run" );
		mCatEffect.transform.position = GameManager.GUIMgr.AnchorRightBottom.position;
		mCatEffect.Active();

		// The state and timer are set after the tweens start, so the first Update counts from zero
		// in the Shut state.
		mState = EState.Shut;

		mElapsedTime = 0f;
	}

	private void UpdateShut() {
		mElapsedTime += Time.deltaTime;

		if( mElapsedTime >= SHUT_TIME ) {
			mElapsedTime = 0f;

			mState = EState.Pause;
		}
	}

	private void UpdatePause() {
		mElapsedTime += Time.deltaTime;

		if( mElapsedTime >= PAUSE_TIME ) {
			mElapsedTime = 0f;

			mState = EState.Open;
			ActivateOpen();

			// The effect fades out over 0.2 seconds as the blocks begin to open.
			mCatEffect.StopSmoothly( 0.2f );
		}
	}

	private void UpdateOpen() {
		mElapsedTime += Time.deltaTime;

		if( mElapsedTime >= SHUT_TIME ) {
			mElapsedTime = 0f;

			gameObject.SetActive( false );
		}
	}

	void Update() {
		switch( mState ) {
			case EState.Open: {
				UpdateOpen();
				break;
			}

			case EState.Shut: {
				UpdateShut();
				break;
			}

			case EState.Pause: {
				UpdatePause();
				break;
			}
		}
	}
}
