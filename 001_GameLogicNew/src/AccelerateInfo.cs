/*
 * Holds one acceleration entry: its type, a Z distance, a Z speed, a speed factor and a UV scroll
 * speed, all set through the constructor.
 */
using UnityEngine;

public struct AccelerateInfo
{
    public AccelerateType AType;
    public float ZDistance;
    public float ZSpeed;
    public float SpeedFactor;
    public float UVAnimSpeed;
    public AccelerateInfo(AccelerateType _type, float _dis, float _speed, float _factor, float _uv)
    {
        this.AType = _type;
        this.ZDistance = _dis;
        this.ZSpeed = _speed;
        this.SpeedFactor = _factor;
        this.UVAnimSpeed = _uv;
    }
}
