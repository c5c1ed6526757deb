using UnityEngine;

/// <summary>
/// 单个路段障碍物信息
/// </summary>
public struct ObstacleInfo:IObstacle 
{
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="_obstacleType"></param>
    /// <param name="_pos"></param>
    public ObstacleInfo(ObstacleType _obstacleType, Vector3 _pos)
    {
        ObstacleType = _obstacleType;
        Pos = _pos;
    }

	/// <summary>
	/// 障碍物类型
	/// </summary>
	public ObstacleType ObstacleType{get;set;}

	/// <summary>
	/// 在当前路段的局部坐标
	/// </summary>
	public Vector3 Pos{get;set;}
}
