/*
 * Drives the suit area of the character screen. DressThisSuit and Invoke_ChangeSuitBtn change the
 * dressed and previewed suit. UpdateSuitAboutShow then rebuilds the attribute, unlock-condition,
 * introduction, unlock and change-suit widgets. It reads ChangeSuitManager's stored unlock flags,
 * suit indices and per-role preview-click flag, plus the SuitInfo config. Viewing an unlocked suit
 * also makes it the role's current suit.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuitPreviewLogic : MonoBehaviour
{
    public static SuitPreviewLogic m_pIns = null;

    public GameObject AttributeBoxObj;

    public GameObject UnlockBoxObj; //title name btn

    //解锁要求哪个角色 多少
    public GameObject SuitAccessConditionObj;

    public UILabel SuitAccessConditionTxt;

    public UILabel SuitCandyPriceNum;

    public GameObject SuitAccessUseLantObj;

    public UILabel SuitAccessUseLantTxt;

    public GameObject SuitIntroduceObj;
    public UILabel SuitNameTxt;

    public UILabel SuitDescTxt;

    public List<UISprite> CurrencyIconLst;

    public GameObject ChangeSuitBtnObj;

    public UILabel ChangeSuitButTxt;

    public GameObject FingerAnimObj;
    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// 对解锁某个套装的条件进行控制
    /// </summary>
    /// <param name="_show"></param>
    /// <param name="_hero"></param>
    /// <param name="_index"></param>
    public void UpdateSuitAccessCondition(bool _show, int _hero = 1, int _index=1)
    {
        // When hidden, nothing else is touched, so the default hero and index are used only when
        // the condition is shown.
        if (false == _show)
        {
            SuitAccessConditionObj.SetActive(false);
            return;
        }

        SuitAccessConditionObj.SetActive(true);
        SuitInfo _sInfo = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[_hero + "_" + _index];
        
        // A lantern cost replaces the text condition: the lantern count is shown and the condition
        // label is cleared. Otherwise the condition text is shown.
        if (_sInfo.LanternNeed > 0)
        {        
            SuitAccessUseLantObj.SetActive(true);
            ExMethod.SetText(SuitAccessUseLantTxt, _sInfo.LanternNeed);
            ExMethod.SetText(SuitAccessConditionTxt, string.Empty);
        }
        else
        {
            SuitAccessUseLantObj.SetActive(false); 
            ExMethod.SetText(SuitAccessConditionTxt, _sInfo.GetCondition);
        }

        int _currVal = 0;
        CURRENCY_TYPE _currType = CURRENCY_TYPE.GEM; //这么写有某些隐患，职责不明确，客户端路线；
        // Only the last currency pair is kept, so a suit with several costs shows just the last
        // one. With no pairs the price is 0 and the gem icon is used.
        for (int i = 0; i < _sInfo.CurrencyNeed.Length; i++)
        {
            _currVal = (int)_sInfo.CurrencyNeed[i].CurrencyValue;
            _currType = _sInfo.CurrencyNeed[i].CurrencyType;
        }
        
        for (int i = 0; i < CurrencyIconLst.Count; i++)
        {
            // Gem costs use the candy icon at height 33; other currencies use the gold icon at
            // height 27.
            CurrencyIconLst[i].spriteName = _currType == CURRENCY_TYPE.GEM ? "Icon_Candy" : "Icon_Gold";
            CurrencyIconLst[i].height = _currType == CURRENCY_TYPE.GEM ? 33 : 27;
        }

        ExMethod.SetText(SuitCandyPriceNum, _currVal);

        // For suit 1 this is undone when UpdateSuitIntroduce runs afterwards, which is the order
        // UpdateSuitAboutShow uses.
        SuitIntroduceObj.SetActive(true);
    }

    /// <summary>
    /// 对套装信息的显示进行控制
    /// </summary>
    /// <param name="_show"></param>
    /// <param name="_hero"></param>
    /// <param name="_index"></param>
    public void UpdateSuitIntroduce(bool _show, int _hero = 0, int _index = 0)
	{

        // Suit 1 has no introduction, so it is hidden without a config lookup.
        if (false == _show || _index == 1)
        {
            SuitIntroduceObj.SetActive(false);
            return;
        }

        SuitInfo _sInfo = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[_hero + "_" + _index];

        ExMethod.SetText(SuitNameTxt, _sInfo.Name);
        ExMethod.SetText(SuitDescTxt, _sInfo.SpecialEffStr);

        SuitIntroduceObj.SetActive(true);
	}
	
	/// <summary>
    /// 换装
    /// </summary>
    /// <param name="_hero"></param>
    /// <param name="_index"></param>
    public void DressThisSuit(int _hero, int _index)
    {
        CharacterManager.m_pIns.ChangeThisSuit(_index);
        
        // The in-game model changes only when the suit is unlocked and the role is not ABSENT;
        // otherwise only CharacterManager is updated.
        if (Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(_hero, _index) && GameRunningData.m_pIns.LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState != HERO_STATE.ABSENT)
        {
            RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(_index);
            RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
        }

        Singleton<ChangeSuitManager>.Instance.SetRolePreviewSuitIndex(_hero, _index); // 会影响到下面方法中的 Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(_hero)
        
        UpdateSuitAboutShow(_hero, _index);
    }

    /// <summary>
    /// 套装界面内、介绍先后出现的套装属性和解锁属性，重新开始需要刷新
    /// </summary>
    /// <param name="_hero"></param>
    /// <param name="_index"></param>
    public void UpdateSuitAboutShow(int _hero,int _index)
    {
        bool _thisSuitIsUnlock = Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(_hero, _index);

        // The attribute box appears only while the preview index is 1, which DressThisSuit sets
        // before calling here.
        AttributeBoxObj.SetActive(Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(_hero) == 1);

        if (_thisSuitIsUnlock)
        {
            // Previewing an unlocked suit also stores it as the current suit.
            Singleton<ChangeSuitManager>.Instance.SetRoleNowSuitIndex(_hero, _index);
            UpdateSuitAccessCondition(false);
        }
        else
        {
            UpdateSuitAccessCondition(true, _hero, _index);
        }

        // Index 0 hides the introduction.
        UpdateSuitIntroduce(!(_index == 0), _hero, _index);

        // The unlock box is shown only on suit 1 of a role that is still ABSENT, and never for
        // IronFaceMan.
        if(_index == 1 && _hero != GameLogicNew.RoleLogicNew.HeroType.IronFaceMan)
        {
            UnlockBoxObj.SetActive( GameRunningData.m_pIns.LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState == HERO_STATE.ABSENT ? true : false);
        }
        else
        {
            UnlockBoxObj.SetActive(false);
        }

        int _roleSuitSum = Singleton<ChangeSuitManager>.Instance.GetRoleSuitNumber(_hero);
        
        // With one suit the change button is hidden. With two it toggles between the cancel and
        // change labels, and the finger hint shows while the flag is 0. With more than two it is
        // shown and its label is left as it is.
        if (_roleSuitSum == 1)
        {
            ChangeSuitBtnObj.SetActive(false);
        }
        else if (_roleSuitSum == 2)
        {
            ChangeSuitBtnObj.SetActive(true);

            // 首次点击change suit btn 的时候 preview suit index = 2 
            if (Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(_hero) == 2 && LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview" + _hero, 0) == 0)
            {
                LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview" + _hero, 1);
            }
            
            // After the step above, a preview index of 2 always shows the cancel label.
            if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview" + _hero, 0) == 1)
            {
                ExMethod.SetText(ChangeSuitButTxt,"取消");
                FingerAnimObj.SetActive(false);
            }
            else
            {
                ExMethod.SetText(ChangeSuitButTxt, "换装");
                FingerAnimObj.SetActive(true);
            }
        }
        else
        {
            ChangeSuitBtnObj.SetActive(true);
        }
    }

    public void Invoke_ChangeSuitBtn()
    {
        int _heroType = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        int _roleSuitSum = Singleton<ChangeSuitManager>.Instance.GetRoleSuitNumber(_heroType);
        int _changeSuitType = 0;
        // Toggles between suits 1 and 2 through the preview-click flag. A flag of 1 dresses suit 1
        // and clears the flag. A flag of 0 dresses suit 2, sets the flag and plays the effect.
        // Roles with more than two suits are left unchanged.
        if (_roleSuitSum <= 2)
        {
            if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview" + _heroType, 0) == 1)
            {
                _changeSuitType = 1;
                LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview" + _heroType, 0);
            }
            else
            {
                _changeSuitType = 2;
                LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview" + _heroType, 1);
                RoleModel.m_pIns.ShowSpecialEffect();
            }

            // The role dressed is the one previewed on the character panel, not a role passed in.
            DressThisSuit(_heroType, _changeSuitType);
        }
        else
        {
            // pass
        }
    }
}
