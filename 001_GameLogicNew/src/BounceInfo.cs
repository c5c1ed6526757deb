/*
 * Holds one bounce entry: its type with a Z speed, a Y height and a speed factor, all set together
 * through the constructor.
 */
using UnityEngine;

public struct BounceInfo
{
    public BounceType BType;
    public float ZSpeed;
    public float YHeight;
    public float SpeedFactor;

    public BounceInfo(BounceType _type, float _speed, float _height, float _factor)
    {
        this.BType = _type;
        this.ZSpeed = _speed;
        this.YHeight = _height;
        this.SpeedFactor = _factor;
    }
}
