using UnityEngine;

/// <summary>
/// 路面上的一串金币: where a coin list starts, in road-local space. How many coins the list has
/// is picked when it is placed (PrefabInterface.getCoinListLevel grows it with the run length).
/// </summary>
public class CoinListPosInfoBase
{
    public Vector3 m_Pos;

    public CoinListPosInfoBase(Vector3 _pos)
    {
        m_Pos = _pos;
    }
}
