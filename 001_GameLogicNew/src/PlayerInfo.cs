using System;

/// <summary>
/// 玩家拥有的次数: slot machine spins and revives, each saved at once under "Own_" plus its name
/// (GameRunningData loads them the same way).
/// </summary>
public class PlayerInfo
{
    private int slotCount;
    private int reviveCount;

    public Action<int> OnReviveCountChange = delegate(int _reviveCount) { };

    public PlayerInfo(int _slotCount, int _reviveCount)
    {
        slotCount = _slotCount;
        reviveCount = _reviveCount;
    }

    public int SlotCount
    {
        get { return slotCount; }
        set
        {
            slotCount = value;
            LocalInfoLogic.m_pIns.SetInt("Own_SlotCount", value);
        }
    }

    public int ReviveCount
    {
        get { return reviveCount; }
        set
        {
            reviveCount = value;
            LocalInfoLogic.m_pIns.SetInt("Own_ReviveCount", value);
            OnReviveCountChange(value);
        }
    }

    /// <summary>
    /// Spends _count spins; false, with nothing spent, when fewer are left.
    /// </summary>
    public bool UseSlot(int _count)
    {
        if (SlotCount < _count)
        {
            return false;
        }
        SlotCount -= _count;
        return true;
    }
}
