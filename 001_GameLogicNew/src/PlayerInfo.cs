using System;

/// <summary>
/// 玩家拥有的次数: revives, saved at once under "Own_" plus its name (GameRunningData loads them the
/// same way); a slot machine spin costs one of the lottery coins collected in runs.
/// </summary>
public class PlayerInfo
{
    private int reviveCount;

    public Action<int> OnReviveCountChange = delegate(int _reviveCount) { };

    public PlayerInfo(int _slotCount, int _reviveCount)
    {
        reviveCount = _reviveCount;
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
    /// Spends _count lottery coins on spins of the slot machine, whose spin count goes down with them; false, with
    /// nothing spent, when fewer are left: the count then goes below zero and the machine ends.
    /// </summary>
    public bool UseSlot(int _count)
    {
        UI_SlotMachine.m_pIns.SetSpinNum(UI_SlotMachine.m_pIns.m_SlotNum - _count);
        return LotteryManager.m_pIns.LRunningData.UseLC(_count);
    }
}
