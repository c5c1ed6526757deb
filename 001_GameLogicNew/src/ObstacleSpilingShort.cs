/// <summary>
/// 短栅栏篱笆管理
/// </summary>
public class ObstacleSpilingShort : ObstacleSpilingLong
{
	/// <summary>
	/// Same as the long fence but slides at 10 units per second.
	/// </summary>
	public override void Init()
	{ 
		TriggerMoveLength = 60;
		MoveRate = 10;
		AngleRate = 150;           
	}
}
