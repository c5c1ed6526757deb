/*
 * Turns distance run into a score multiplier for one run. StartGameUpdateMultileNumber sets the
 * cap, resets the multiplier and hooks addProgress to the run's length event. After that, every
 * whole-meter change fills the progress bar value, and a full bar raises the multiplier by one.
 * ReduceMultiple and ResetMultiply lower it, and ScoreMultiplyMultiple applies it to a score.
 */
using UnityEngine;

/// <summary>
/// 分数倍率：显示的分数 = 统计分数 × 本局倍率（CurStatistics.Multiple）。每跑 PROGRESS_DISTANCE 米倍率进度条满一次，
/// 倍率加 1，最多加英雄的 ScoreRatingTimes 次；被撞时倍率降 1，复活时回到 1。界面上是倍率数字与倍率进度条
/// </summary>
public class ScoreMultipleLogic : MonoBehaviour
{
    public static ScoreMultipleLogic m_pIns = null;

    public static readonly float PROGRESS_DISTANCE = 500f;

    public UILabel MultipleTxt;

    public UIProgressBar MultipleProBar;

    private int maxMultiple = 1;

    private int lastLength;

    private bool bindStatistics;

    void Awake()
    {
        m_pIns = this;
    }

    private CurStatistics curStatistics
    {
        get { return (CurStatistics)RoleRunLogic.m_pIns.CurStatisticsInfo; }
    }

    public void StartGameUpdateMultileNumber(int _scoreRatingTimes)
    {
        // With a ScoreRatingTimes of 3 the multiplier can climb from x1 to x4.
        maxMultiple = 1 + _scoreRatingTimes;
        // The first length event of a new run is measured from 0, not from where the last run
        // ended.
        lastLength = 0;
        ResetMultiply();
        // The handler is added only once, however many runs start, so progress is not counted
        // twice.
        if (!bindStatistics)
        {
            bindStatistics = true;
            curStatistics.OnLengthChangeEvent += addProgress;
        }
    }

    private void addProgress(int _length)
    {
        int deltaLength = _length - lastLength;
        lastLength = _length;
        // When the length drops, such as on a reset to 0, lastLength still follows it but no
        // progress is added.
        if (deltaLength <= 0 || curStatistics.Multiple >= maxMultiple)
        {
            return;
        }
        // Each meter adds 1/500 of MAX_PROGRESS, so a 50 m step adds a tenth of a bar.
        float progress = curStatistics.Progress + deltaLength * CurStatistics.MAX_PROGRESS / PROGRESS_DISTANCE;
        if (progress >= CurStatistics.MAX_PROGRESS)
        {
            curStatistics.Multiple++;
            // Any overshoot past a full bar is thrown away instead of carried into the next one.
            progress = 0f;
        }
        curStatistics.Progress = progress;
    }

    public void ResetMultiply()
    {
        curStatistics.Multiple = 1;
        curStatistics.Progress = 0f;
        UpdateMultileNumber(1);
        UpdateMultipleProBar(0f);
    }

    public void ReduceMultiple()
    {
        // The multiplier never drops below 1, and the bar is cleared.
        curStatistics.Multiple = Mathf.Max(1f, curStatistics.Multiple - 1);
        curStatistics.Progress = 0f;
    }

    public int ScoreMultiplyMultiple(int _baseScore)
    {
        // The product is truncated toward zero.
        return (int)(_baseScore * curStatistics.Multiple);
    }

    public void UpdateMultileNumber(int _multiple)
    {
        MultipleTxt.SetText("x" + _multiple);
    }

    public void UpdateMultipleProBar(float _rate)
    {
        MultipleProBar.SetValue(_rate);
    }
}
