using System;

/// <summary>
/// 本局统计: the counters of StatisticsInfoBase plus this run's HP, fever, score multiplier
/// progress and lottery coins. Nothing here is saved; GameRunningData takes the totals at the end.
/// </summary>
public class CurStatistics : StatisticsInfoBase
{
    public static int MAX_FEVER = Common.MAX_FEVER;
    public static float MAX_PROGRESS = 100f;

    private int hp;
    private int maxHP;
    private float progress;
    private float multiple;

    public event Action<int> OnHPChangeEvent;
    public event Action<int> OnMaxHPChangeEvent;
    public event Action<float> OnProgressChangeEvent;
    public event Action<float> OnMultipleChangeEvent;

    public CurStatistics(int _gold, int _gem, int _score, float _length, int _monsterKill, int _reviveCount,
        int _hp, int _fever, float _progress, int _maxHP, float _multiple, int _lotteryCoinCount)
        : base(_gold, _gem, _score, _length, _monsterKill, _reviveCount)
    {
        hp = _hp;
        fever = _fever;
        progress = _progress;
        maxHP = _maxHP;
        multiple = _multiple;
        LotteryCoinCount = _lotteryCoinCount;
    }

    public int LotteryCoinCount { get; set; }

    public int HP
    {
        get { return hp; }
        private set { if (hp != value) { hp = value; OnValueChange("HP", value, OnHPChangeEvent); } }
    }

    public int MaxHP
    {
        get { return maxHP; }
        private set { if (maxHP != value) { maxHP = value; OnValueChange("MaxHP", value, OnMaxHPChangeEvent); } }
    }

    public float Progress
    {
        get { return progress; }
        set
        {
            if (progress != value)
            {
                progress = value;
                if (OnProgressChangeEvent != null) { OnProgressChangeEvent(value); }
            }
        }
    }

    public float Multiple
    {
        get { return multiple; }
        set
        {
            if (multiple != value)
            {
                multiple = value;
                if (OnMultipleChangeEvent != null) { OnMultipleChangeEvent(value); }
            }
        }
    }

    public int GetHP()
    {
        return HP;
    }

    /// <summary>
    /// A fresh HP pool: max HP and HP both become _hp.
    /// </summary>
    public void SetHP(int _hp)
    {
        MaxHP = _hp;
        HP = _hp;
    }

    /// <summary>
    /// Raises max HP by _deltaHP, and HP with it.
    /// </summary>
    public void SetMaxHP(int _deltaHP)
    {
        MaxHP += _deltaHP;
        HP += _deltaHP;
    }

    /// <summary>
    /// Adds _deltaHP (negative for damage), kept between 0 and MaxHP; false when HP reaches 0.
    /// </summary>
    public bool ComputeHP(int _deltaHP)
    {
        HP = UnityEngine.Mathf.Clamp(HP + _deltaHP, 0, MaxHP);
        return HP > 0;
    }

    /// <summary>
    /// Whether HP would stay above 0 after _deltaHP, without changing it.
    /// </summary>
    public bool JudgeHP(int _deltaHP)
    {
        return HP + _deltaHP > 0;
    }

    public bool IsMaxHP()
    {
        return HP >= MaxHP;
    }

    public void ComputeFever(int _deltaFever)
    {
        SetFever(fever + _deltaFever);
    }

    public void Reset(int _maxHP, bool _isRevive)
    {
        Reset(_maxHP, _maxHP, _isRevive);
    }

    /// <summary>
    /// Sets max HP and HP; a new run (not a revive) also clears the counters, the lottery coins
    /// and the multiplier.
    /// </summary>
    public void Reset(int _maxHP, int _hp, bool _isRevive)
    {
        MaxHP = _maxHP;
        HP = _hp;
        if (!_isRevive)
        {
            Reset();
            LotteryCoinCount = 0;
            Progress = 0;
            Multiple = 1;
        }
    }
}
