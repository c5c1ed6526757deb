/*
 * Sets the label to "+" plus the value; AnimLength is the clip length of the object's legacy
 * Animation component.
 */
using UnityEngine;

/// <summary>
/// 主界面上金币、分数加成的飘字：显示加成值并播放自身动画，AnimLength 后由主界面回收
/// </summary>
public class BuffTipAnim : MonoBehaviour
{
    public UILabel BuffTxt;

    public float AnimLength
    {
        get { return animation.clip.length; }
    }

    public void SetBuff(int _buffValue)
    {
        BuffTxt.SetText("+" + _buffValue);
    }
}
