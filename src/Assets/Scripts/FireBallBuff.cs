/// <summary>
/// A buff that plays the fire_ball effect on the ball for the buff's duration.
/// </summary>
public class FireBallBuff : BBaseBuff {
	public FireBallBuff( PlayerEntity player, float lastTime, float factor ) :
		base( player, lastTime, factor, "fire_ball" ) {
	}
}
