/// <summary>
/// 魔法宝箱效果: the box opened for this run (MagicBoxManager's CurActiveMB) raises coins or score
/// by its effect value at settlement, or lowers the damage taken, and is used up when the run
/// ends (Reset).
/// </summary>
public class MBSystem
{
    private static MBSystem _pIns = null;

    public static MBSystem m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new MBSystem();
            }
            return _pIns;
        }
    }

    /// <summary>
    /// The active box's effect value (0.25 for 25%), or 0 when the active box is another kind.
    /// </summary>
    private float getBuff(MagicBoxType _mbType)
    {
        if (MagicBoxManager.m_pIns.MBRunningData.CurActiveMB != (int)_mbType)
        {
            return 0f;
        }
        return MagicBoxManager.m_pIns.GetEffectValue(_mbType);
    }

    public float GetCurCoinBuff()
    {
        return getBuff(MagicBoxType.MBCoin);
    }

    public float GetCurScoreBuff()
    {
        return getBuff(MagicBoxType.MBScore);
    }

    public int GetCurCoin(int _coin)
    {
        return _coin + (int)(_coin * GetCurCoinBuff());
    }

    public int GetCurScore(int _score)
    {
        return _score + (int)(_score * GetCurScoreBuff());
    }

    public int GetCurHurt(int _hurt)
    {
        return _hurt - (int)(_hurt * getBuff(MagicBoxType.MBHurt));
    }

    public void Reset()
    {
        MagicBoxManager.m_pIns.Reset();
    }
}
