using UnityEngine;

/// <summary>
/// 道具效果进度: the effect of one used item, which lasts until its condition (the item's
/// effect value, in seconds of unpaused play) is reached. It is registered with ProgressManager
/// until it finishes.
/// </summary>
public class ProgressCntrol
{
    private float totalCondition;
    private float curCondition;
    private bool finished;

    public ProgressCntrol(int _itemType, float _totalCondition)
    {
        totalCondition = _totalCondition;
        ProgressManager.m_pIns.Add(this);
    }

    public void AddCondition(float _deltaCondition)
    {
        curCondition += _deltaCondition;
    }

    /// <summary>
    /// Called once a frame: the frame's time (none while the game is paused) plus
    /// _deltaCondition counts toward the end, and reaching it finishes the effect.
    /// </summary>
    public void Update(float _deltaCondition)
    {
        if (finished)
        {
            return;
        }
        AddCondition((GameUIController.m_pIns.m_PauseGame ? 0f : Time.deltaTime) + _deltaCondition);
        if (IsEnd())
        {
            Finish();
        }
    }

    public bool IsEnd()
    {
        return curCondition >= totalCondition;
    }

    public bool IsFinish()
    {
        return finished;
    }

    public void Finish()
    {
        finished = true;
        ProgressManager.m_pIns.Remove(this);
    }
}
