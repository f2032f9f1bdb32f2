/// <summary>
/// Forwards its arguments to BBaseBuff, adding the fixed string "speed_up" as the last argument.
/// </summary>
public class SpeedUpBuff : BBaseBuff {
	public SpeedUpBuff( PlayerEntity player, float lastTime, float factor ) :
		base( player, lastTime, factor, "speed_up" ) {
	}
}
