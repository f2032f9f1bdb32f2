/*
 * Each physics step, advances the ball's buffs and multiplies the factors of those still running.
 * While the game is in play and control is normal, it drives the ball with the GUI's torque and
 * force input, scaled by the chosen cat's stats. Contacts keep an on-ground flag and queue dust,
 * ripple and hurt events; other triggers report checkpoints to the current level. OnRevert clears
 * the falling and on-ground flags.
 */
using UnityEngine;
using System.Collections.Generic;

public enum EState { Normal, NoControl, Stun }

public class PlayerEntity : MonoBehaviour {
	public enum EHlperState { IsOnGround, Thrilling, InRevival }

	public EState State = EState.Normal;

	public float TorquePower = 20f;
	public float ForcePower = 10f;
	public float BaseDrag = 1f;
	public float ThrillSpeed = 6f;

	/// <summary>
	/// Indexed by the int value of EHlperState, one slot for each of its three states.
	/// </summary>
	protected bool[] mHelperStates = new bool[3];
	protected List< BBaseBuff > mBuffs = new List< BBaseBuff >();
	protected bool mIsFalling;

	protected Rigidbody mRigid;
	public Rigidbody Rigid {
		get {
			if( mRigid == null ) {
				mRigid = GetComponent< Rigidbody >();
			}
			return mRigid;
		}
	}

	#region interface functions
	public bool CheckHelperState( EHlperState state ) {
		return mHelperStates[(int)state];
	}

	public void SetHelperState( EHlperState state, bool flag ) {
		mHelperStates[(int)state] = flag;
	}

	public Vector3 GetScreenPosTop() {
		return Camera.main.WorldToScreenPoint( transform.position + Vector3.up * 0.5f );
	}

	public Vector3 GetScreenPosCenter() {
		return Camera.main.WorldToScreenPoint( transform.position );
	}

	public void AddBuff( BBaseBuff buff ) {
		mBuffs.Add( buff );
	}

	public void Deactivate() {
		State = EState.NoControl;
		Rigid.velocity = Vector3.zero;
		gameObject.SetActive( false );
	}
	#endregion

	#region internal functions
	void FixedUpdate() {
		float factor = 1f;
		// Walking backwards lets RemoveAt drop an expired buff without skipping the next one.
		// Expired buffs add no factor: two live buffs of 1.5 and 2 give a factor of 3.
		for( int i = mBuffs.Count - 1; i >= 0; --i ) {
			mBuffs[i].Update();
			if( mBuffs[i].IsDone ) {
				mBuffs.RemoveAt( i );
			} else {
				factor *= mBuffs[i].Factor;
			}
		}

		// Thrilling is updated even when input is ignored below.
		SetHelperState( EHlperState.Thrilling, Rigid.velocity.magnitude > ThrillSpeed );

		if( GameManager.Instance.mState != GameManager.EGameState.Game || State != EState.Normal ) {
			return;
		}

		// the chosen cat's stats
		NGCatSelector cats = GameManager.GUIMgr.MenuUI.GUICatSelector;
		// LevelCatId runs from 1 to 3, giving indices 0 to 2 into the selector's stat arrays.
		int id = GameManager.Instance.PData.LevelCatId - 1;

		Rigid.drag = BaseDrag * cats.D[id];
		Rigid.AddTorque( GameManager.GUIMgr.GetTorqueInput() * TorquePower * cats.F[id] * factor );
		Rigid.AddForce( GameManager.GUIMgr.GetForceInput() * ForcePower * cats.S[id] * factor );
	}

	void OnCollisionEnter( Collision collision ) {
		// Dust is queued only on landing, when the ball was not already on the ground.
		if( !CheckHelperState( EHlperState.IsOnGround ) ) {
			GameManager.EventMgr.AddEvent( new DustEvent( this ) );
		}
		SetHelperState( EHlperState.IsOnGround, true );
	}

	void OnCollisionExit( Collision collision ) {
		SetHelperState( EHlperState.IsOnGround, false );
	}

	void OnTriggerEnter( Collider other ) {
		if( other.tag == "Dead" ) {
			// hurt once per fall
			if( !mIsFalling ) {
				mIsFalling = true;
				State = EState.NoControl;
				SetHelperState( EHlperState.IsOnGround, false );
				GameManager.EventMgr.AddEvent( new HurtEvent() );
			}
		} else if( other.tag == "Water" ) {
			GameManager.EventMgr.AddEvent( new RippleEvent( this ) );
		} else {
			// Any other trigger is offered as a checkpoint; ReachCheckPoint ignores transforms
			// that are not in its list.
			GameManager.Instance.CurLevel.ReachCheckPoint( other.transform );
		}
	}

	void OnRevert() {
		mIsFalling = false;
		SetHelperState( EHlperState.IsOnGround, false );
	}
	#endregion
}
