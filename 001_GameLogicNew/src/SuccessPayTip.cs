/*
 * Purchase success popup. Init binds the tween's finish event to
 * PopPackageLogic.CallBack_RefreshUI. ShowSuccessBuy hides every currency picture, shows the
 * popup, writes the amount and activates one picture chosen by index.
 */
using UnityEngine;

public class SuccessPayTip : MonoBehaviour {

    PopPackageLogic popPackageLogic;

    [SerializeField]
    TweenScale successBuyTween;
    //成功购买弹窗
    public UILabel SuccessIntroduce;
    public GameObject[] Pic_Candy;
    public GameObject[] Pic_Gold;

    /// <summary>
    /// 默认的初始化函数
    /// </summary>
    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        //订阅缓动结束事件
        EventDelegate.Set(successBuyTween.onFinished, delegate () {
            popPackageLogic.CallBack_RefreshUI(gameObject);
        });
    }

    /// <summary>
    /// 弹窗显示
    /// </summary>
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);

        if (_state)
        {
            successBuyTween.ResetToBeginning();
            successBuyTween.PlayForward();
        }
    }

    public void ShowSuccessBuy(CURRENCY_TYPE _type, int _number, int _index)
    {
        // One loop clears both arrays by Pic_Candy's length, so Pic_Gold must be at least as long.
        for (int i = 0; i < Pic_Candy.Length; i++)
        {
            Pic_Candy[i].SetActive(false);
            Pic_Gold[i].SetActive(false);
        }

        Show(true);
        // Every type other than GOLD is shown as lollipops.
        if (_type == CURRENCY_TYPE.GOLD)
        {
            SuccessIntroduce.SetText("金币X"+_number.ToString());
            // An index past the end shows the last picture, e.g. with 3 pictures an index of 5
            // becomes 2.
            if (_index >= Pic_Gold.Length)
            {
                _index = Pic_Gold.Length - 1;
            }
            Pic_Gold[_index].SetActive(true);
        }
        else//钻石
        {
            SuccessIntroduce.SetText("棒棒糖X" + _number.ToString());
            if (_index >= Pic_Candy.Length)
            {
                _index = Pic_Candy.Length - 1;
            }
            Pic_Candy[_index].SetActive(true);
        }
    }

    public void Invoke_CloseSuccessBuy()
    {
        popPackageLogic.Invoke_CloseSuccessBuy();
    }
}
