using System;

/// <summary>
/// 统计信息: gold, gems, score, distance, monsters killed and revives. Each change event fires
/// only when the value really changes, with the new value; distance fires when its whole meters
/// change. A non-empty savePrefix saves every change at once under the prefix plus the name.
/// </summary>
public class StatisticsInfoBase
{
    private int gold;
    private int gem;
    private int score;
    private float length;
    private int monsterKill;
    private int reviveCount;
    protected int fever;

    protected string savePrefix = string.Empty;

    public event Action<int> OnGoldChangeEvent;
    public event Action<int> OnGemChangeEvent;
    public event Action<int> OnScoreChangeEvent;
    public event Action<int> OnLengthChangeEvent;
    public event Action<int> OnMonsterKillChangeEvent;
    public event Action<int> OnReviveCountChangeEvent;
    public event Action<int> OnFeverChangeEvent;

    public StatisticsInfoBase(int _gold, int _gem, int _score, float _length, int _monsterKill, int _reviveCount)
    {
        gold = _gold;
        gem = _gem;
        score = _score;
        length = _length;
        monsterKill = _monsterKill;
        reviveCount = _reviveCount;
    }

    public int Gold
    {
        get { return gold; }
        set { if (gold != value) { gold = value; OnValueChange("Gold", value, OnGoldChangeEvent); } }
    }

    public int Gem
    {
        get { return gem; }
        set { if (gem != value) { gem = value; OnValueChange("Gem", value, OnGemChangeEvent); } }
    }

    public int Score
    {
        get { return score; }
        set { if (score != value) { score = value; OnValueChange("Score", value, OnScoreChangeEvent); } }
    }

    public float Length
    {
        get { return length; }
        set
        {
            int lastMeters = (int)length;
            length = value;
            if ((int)value != lastMeters) { OnValueChange("Length", (int)value, OnLengthChangeEvent); }
        }
    }

    public int MonsterKill
    {
        get { return monsterKill; }
        set { if (monsterKill != value) { monsterKill = value; OnValueChange("MonsterKill", value, OnMonsterKillChangeEvent); } }
    }

    public int ReviveCount
    {
        get { return reviveCount; }
        set { if (reviveCount != value) { reviveCount = value; OnValueChange("ReviveCount", value, OnReviveCountChangeEvent); } }
    }

    /// <summary>
    /// Clears the counters; fever is left as it is.
    /// </summary>
    public void Reset()
    {
        Gold = 0;
        Gem = 0;
        Score = 0;
        Length = 0;
        MonsterKill = 0;
        ReviveCount = 0;
    }

    /// <summary>
    /// Fever is kept between 0 and Common.MAX_FEVER.
    /// </summary>
    public void SetFever(int _fever)
    {
        _fever = UnityEngine.Mathf.Clamp(_fever, 0, Common.MAX_FEVER);
        if (fever != _fever)
        {
            fever = _fever;
            if (OnFeverChangeEvent != null)
            {
                OnFeverChangeEvent(fever);
            }
        }
    }

    protected void OnValueChange(string _name, int _value, Action<int> _changeEvent)
    {
        if (!savePrefix.Equals(string.Empty))
        {
            LocalInfoLogic.m_pIns.SetInt(savePrefix + _name, _value);
        }
        if (_changeEvent != null)
        {
            _changeEvent(_value);
        }
    }
}
