/*
 * Holds a mud trap entry and its scene component. Init copies the type and the CountFactor, which
 * MudTrpLogic uses as the number of swipes per mud stage.
 */
using UnityEngine;

public struct MudInfo
{
    public MudTrpType MType;
    public int CountFactor;

    public MudInfo(MudTrpType _type, int _factor)
    {
        this.MType = _type;
        this.CountFactor = _factor;
    }
}

public class MudTrp : MonoBehaviour {
    public MudTrpType MType;
    public int CountFactor;
    public void Init(MudInfo _info)
    {
        MType = _info.MType;
        CountFactor = _info.CountFactor;
    }
}
