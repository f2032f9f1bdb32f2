/*
 * A pickup triggered by a PlayerEntity entering it: it plays a sound, stops its own effect and
 * spawns a cached pickup effect at the player. It then applies a speed or fireball buff or queues
 * a heal event by Type. Last, it deactivates itself until OnRevert re-enables it.
 */
using UnityEngine;

public class ItemTrigger : MonoBehaviour {
	public enum EType
	{
		SpeedUp,
		Heal, 
		FireBall,
	}

	public const float SpeedUpFactor = 1.2f;
	public const float SpeedUpLastTime = 4;

	public const float FireBallFactor = 1.2f;
	public const float FireBallLastTime = 8;
	
	public EType Type;
	public Xft.XffectComponent ItemEffect;
	public void OnRevert()
	{
		gameObject.SetActive(true);
		
		ItemEffect.Active();
	}

	void OnTriggerEnter(Collider other) {
		PlayerEntity player = other.GetComponent<PlayerEntity>();
		
		if(player == null)
			return;

		AudioController.Play("s_item_pick");

		ItemEffect.StopEmit();
		
		// pick up effect
		Xft.XffectComponent pickUpEffect = GameManager.Instance.EffectCache.GetEffect("item_pickup");
		
		pickUpEffect.transform.position = player.transform.position;
		
		pickUpEffect.Active();

		if(Type == EType.SpeedUp)
		{
			// Passes SpeedUpLastTime (4) and SpeedUpFactor (1.2) to the buff; the FireBall branch
			// does the same with 8 and 1.2.
			SpeedUpBuff buff = new SpeedUpBuff(player, SpeedUpLastTime, SpeedUpFactor);
			player.AddBuff(buff);

			AudioController.Play("s_boost");
		}

		else if(Type == EType.FireBall)
		{
			FireBallBuff buff = new FireBallBuff(player, FireBallLastTime, FireBallFactor);
			player.AddBuff(buff);
		}

		else if(Type == EType.Heal)
		{
			HealEvent healEvent = new HealEvent();
			GameManager.EventMgr.AddEvent(healEvent);
		}

		gameObject.SetActive(false);
	}
}
