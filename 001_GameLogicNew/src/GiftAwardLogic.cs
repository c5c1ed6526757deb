using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The award part of a gift pop-up: one icon and count per award, in slot order; slots beyond the
/// awards are hidden. InitShow then shows or hides the award part.
/// </summary>
public class GiftAwardLogic : MonoBehaviour
{
    [SerializeField]
    protected GameObject awardRoot;
    [SerializeField]
    protected UISprite[] awardIcons;
    [SerializeField]
    protected UILabel[] awardCountTxts;

    /// <summary>
    /// Awards past the last slot are not shown (they are still given by the caller).
    /// </summary>
    public virtual void Bind(IDictionary<ChipType, int> _awardMap)
    {
        int index = 0;
        foreach (KeyValuePair<ChipType, int> kv in _awardMap)
        {
            if (index >= awardIcons.Length)
                break;
            awardIcons[index].spriteName = IconTool.GetIconName(kv.Key);
            awardCountTxts[index].SetText("X" + kv.Value);
            index++;
        }
        for (int i = 0; i < awardIcons.Length; i++)
        {
            awardIcons[i].gameObject.SetActive(i < index);
        }
    }

    public virtual void InitShow(bool _flag)
    {
        awardRoot.SetActive(_flag);
    }
}
