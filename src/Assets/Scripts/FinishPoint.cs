/*
 * When a collider carrying a PlayerEntity enters, queues a FinishEvent naming this point and fades
 * Effect out over one second, on every such entry.
 */
using UnityEngine;

public class FinishPoint : MonoBehaviour {
	public Xft.XffectComponent Effect;
	protected MeshCollider mCollider;
	public MeshCollider Collider
	{ 
		get{ 
			if(!mCollider)
			{
				mCollider = GetComponent<MeshCollider>();
			}
			return mCollider;
		} 
	}

	void OnTriggerEnter(Collider other) {
		PlayerEntity player = other.GetComponent<PlayerEntity>();
		if(player == null)
			return;

		FinishEvent finishEvent = new FinishEvent(this);

		GameManager.EventMgr.AddEvent(finishEvent);

		Effect.StopSmoothly(1.0f);
	}
}
