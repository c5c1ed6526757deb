/*
 * Keeps the quiz limits read from the question file, parsing their string form and folding a
 * dotted version into one integer.
 */
using System;
using UnityEngine;

public class QuestionSetting
{
    /// <summary>
    /// 每天答题次数
    /// </summary>
    public int DailyTimes { get; private set; }
    /// <summary>
    /// 每次答题数量
    /// </summary>
    public int CountsEachTime { get; private set; }
    /// <summary>
    /// 换题消耗先知币
    /// </summary>
    public int GemsForEachReset { get; private set; }
    /// <summary>
    /// 最大换题次数
    /// </summary>
    public int MaxResetCounts { get; private set; }
    /// <summary>
    /// 版本
    /// </summary>
    public int Version { get; private set; }

    public QuestionSetting(int _times, int _eachTime, int _gems, int _counts, int _ver)
    {
        DailyTimes = _times;
        CountsEachTime = _eachTime;
        GemsForEachReset = _gems;
        MaxResetCounts = _counts;
        Version = _ver;
    }

    public QuestionSetting(string _times, string _eachTime, string _gems, string _counts, string _ver)
    {
        DailyTimes = int.Parse(_times);
        CountsEachTime = int.Parse(_eachTime);
        GemsForEachReset = int.Parse(_gems);
        MaxResetCounts = int.Parse(_counts);
        int _tempVer = 0;
        string[] _strVers = _ver.Split('.');
        for (int i = 0; i < _strVers.Length; i++)
        {
            // Part i is weighted by 10 to the power of the parts left, so "1.0.0" gives 1000 and
            // "1.2.3" gives 1230. A part of 10 or more spills over, so "1.10.0" gives 2000, the
            // same as "2.0.0".
            _tempVer += int.Parse(_strVers[i]) * (int)(Mathf.Pow(10, _strVers.Length - i));
        }
        Version = _tempVer;
    }
}
