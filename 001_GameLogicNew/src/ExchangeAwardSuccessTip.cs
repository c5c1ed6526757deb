/*
 * Exchange-success popup built on GiftAwardLogic. Bind fills in the awards through the base class
 * and then shows the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExchangeAwardSuccessTip : GiftAwardLogic
{
    private LanternShopPanelLogic lanternShopPanelLogic;

    public void Init(LanternShopPanelLogic _lanternShopPanelLogic)
    {
        lanternShopPanelLogic = _lanternShopPanelLogic;
    }

    /// <summary>
    /// The empty override means visibility here follows only Bind and Close.
    /// </summary>
    public override void InitShow(bool _flag)
    {
    }

    public override void Bind(IDictionary<ChipType, int> _awardMap)
    {
        base.Bind(_awardMap);
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The lantern shop is notified before hiding, so Init must have been called first.
    /// </summary>
    public void Invoke_CloseExPanel()
    {
        lanternShopPanelLogic.Invoke_CloseExPanel();
        Close();
    }
}
