using UnityEngine;

/// <summary>
/// 公路上的装饰物: which kind of roadside ornament stands where, in road-local space.
/// </summary>
public class OrnamentPos
{
    public SceneObj_Base_Type m_Type;
    public Vector3 m_Pos;

    public OrnamentPos(SceneObj_Base_Type _type, Vector3 _pos)
    {
        m_Type = _type;
        m_Pos = _pos;
    }
}
