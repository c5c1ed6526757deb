/*
 * Keeps each role's suit state in LocalInfoLogic keys built from the role and suit numbers: one
 * unlock flag per suit, the current suit index, the preview index and a preview-click flag per
 * role. The suit table comes from a SuitConfig that is built the first time ConfigInfo is read.
 * Suit 1 counts as unlocked for every role. Unlocking a suit makes it both the current and the
 * preview suit and shows a success tip. The ChipType helpers map cloth chips to roles and back,
 * and treat a role's cloth chip as its suit 2.
 */
using UnityEngine;

public class ChangeSuitManager
{
    SuitConfig configInfo;
    public SuitConfig ConfigInfo
    {
        get
        {
            // Building SuitConfig loads and parses the suit XML, so it happens only on the first
            // read, and later reads share the same table.
            if (configInfo == null)
            {
                configInfo = new SuitConfig();
            }
            return configInfo;
        }
        protected set { }
    }

    #region 外部接口

    // 当前部件是否解锁
    public bool RoleThisSuitIsUnlock(int _role, int _index)
    {
        // Suit 1 needs no stored flag. Any other index reads its key, e.g. role 3 suit 2 reads
        // "Role3Suit2Unlock". Only a stored 1 counts, and a missing key reads as 0.
        if (_index == 1)
        {
            return true;
        }
        return LocalInfoLogic.m_pIns.GetInt("Role" + _role + "Suit" + _index + "Unlock", 0) == 1 ? true : false;
    }

    ExchangeClothSuccessTip _exchangeClothSuccessTipObj;
    ExchangeClothSuccessTip exchangeClothSuccessTipObj
    {
        get
        {
            if (null == _exchangeClothSuccessTipObj)
            {
                // The tip is registered on first use, and the same object is reused for later
                // unlocks.
                _exchangeClothSuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeClothSuccessTip>("GetClothesSuccessPopTip");
            }
            return _exchangeClothSuccessTipObj;
        }
    }
    
    // 解锁某个角色的单个部件
    public void UnlockRoleOneSuit(int _role, int _index)
    {
        LocalInfoLogic.m_pIns.SetInt("Role" + _role + "Suit" + _index + "Unlock", 1);
        // Both the current and the preview index move to the new suit, so reading either of them
        // afterwards returns _index.
        SetRoleNowSuitIndex(_role, _index);
        SetRolePreviewSuitIndex(_role, _index);

        exchangeClothSuccessTipObj.InitAndShow(_role);
    }

    public void DressRoleOneSuit(int _role, int _index)
    {
        // Only the role's preview-click flag is written; no suit index is stored here.
        LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview" + _role, 1);
    }

    public int ThisRolePreviewSuitIndex(int _role)
    {
        // With no stored value the preview index defaults to 1, the base suit.
        return LocalInfoLogic.m_pIns.GetInt("Role" + _role + "NowPreviewSuitIndex", 1);
    }

    public void SetRolePreviewSuitIndex(int _role, int _index)
    {
        LocalInfoLogic.m_pIns.SetInt("Role" + _role + "NowPreviewSuitIndex", _index);
    }

    public int ThisRoleNowSuitIndex(int _role)
    {
        // With no stored value the current index defaults to 1, the base suit.
        return LocalInfoLogic.m_pIns.GetInt("Role" + _role + "NowSuitIndex", 1);
    }

    public void SetRoleNowSuitIndex(int _role, int _index)
    {
        LocalInfoLogic.m_pIns.SetInt("Role" + _role + "NowSuitIndex", _index);
    }
    
    public int GetRoleSuitNumber(int _role)
    {
        // Suit 1 is always counted. The loop then counts consecutive config keys from suit 2 up
        // and stops at the first gap. With "3_2" and "3_3" present and "3_4" absent it returns 3,
        // and a later "3_5" is ignored.
        int _roleSuitNumber = 1; // defalut
        int _suitIndex = 2;
        while(ConfigInfo.SuitConfigInfoMap.ContainsKey(_role + "_" + _suitIndex))
        {
            _roleSuitNumber++;
            _suitIndex++;
        }
        return _roleSuitNumber;
    }

    /// <summary>
    /// (我的收集系统)功能：返回某个衣服是解锁了的还是没有解锁
    /// </summary>
    /// <param name="_clothType"></param>
    /// <returns></returns>
    public bool IsSuitUnlock(ChipType _clothType)
    {
        // Only suit 2 of the mapped role is checked, which is the suit that the cloth chip stands
        // for.
        return RoleThisSuitIsUnlock(GetRoleTypeBySuitType(_clothType), 2);
    }

    /// <summary>
    /// (我的收集系统)功能：把衣服的类型转换为角色类型
    /// </summary>
    /// <param name="_clothType"></param>
    /// <returns></returns>
    public int GetRoleTypeBySuitType(ChipType _clothType)
    {
        if (_clothType == ChipType.SonCloth)
        {
            return GameLogicNew.RoleLogicNew.HeroType.BHSon;
        }
        else if (_clothType == ChipType.MotherCloth)
        {
            return GameLogicNew.RoleLogicNew.HeroType.BHMother;
        }
        else if (_clothType == ChipType.SuagrCloth)
        {
            return GameLogicNew.RoleLogicNew.HeroType.Sugar;
        }
        else if (_clothType == ChipType.XiaoMingCloth)
        {
            return GameLogicNew.RoleLogicNew.HeroType.XiaoMing;
        }
        else
        {
            // Any chip type not matched above maps to Panada.
            return GameLogicNew.RoleLogicNew.HeroType.Panada;
        }
    }

    /// <summary>
    /// (我的收集系统)功能：把角色类型转换为衣服类型
    /// </summary>
    /// <param name="_heroType"></param>
    /// <returns></returns>
    public ChipType GetSuitTypeByRoleType(int _heroType)
    {
        if (_heroType == GameLogicNew.RoleLogicNew.HeroType.BHSon)
        {
            return ChipType.SonCloth;
        }
        else if (_heroType == GameLogicNew.RoleLogicNew.HeroType.BHMother)
        {
            return ChipType.MotherCloth;
        }
        else if (_heroType == GameLogicNew.RoleLogicNew.HeroType.Sugar)
        {
            return ChipType.SuagrCloth;
        }
        else if (_heroType == GameLogicNew.RoleLogicNew.HeroType.XiaoMing)
        {
            return ChipType.XiaoMingCloth;
        }
        else
        {
            // Any hero type not matched above maps to PandaCloth.
            return ChipType.PandaCloth;
        }
    }
    
    /// <summary>
    /// (我的收集系统)功能：使衣服解锁
    /// </summary>
    /// <param name="_clothType"></param>
    /// <returns></returns>
    public void UnlockRoleOneSuit(ChipType _clothType)
    {
        int _roleTyoe = GetRoleTypeBySuitType(_clothType);
        // Unlocks suit 2, with the same index updates and success tip as the overload that takes a
        // role and an index.
        UnlockRoleOneSuit(_roleTyoe, 2);
    }
    #endregion
}
