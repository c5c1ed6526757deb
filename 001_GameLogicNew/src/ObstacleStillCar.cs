using UnityEngine;

/// <summary>
/// 静止的小汽车管理
/// </summary>
public class ObstacleStillCar:ObstacleFlowerBed
{
}
