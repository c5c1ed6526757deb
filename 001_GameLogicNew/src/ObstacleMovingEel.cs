/// <summary>
/// 移动的电鳗的管理类
/// </summary>
public class ObstacleMovingEel : ObstacleMove 
{
	/// <summary>
	/// Triggers at 60 units and moves 12 units per second along -z.
	/// </summary>
	public override void Init()
	{
		TriggerMoveLength = 60;
	    MoveRate = 12;
	}
}
