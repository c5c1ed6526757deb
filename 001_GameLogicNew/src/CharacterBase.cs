/*
 * Fills one character-panel slot: ShowModel hides the previous model, adopts the model, circle and
 * position animator given by its caller, and sets the name, state panel, unlock cost, level and
 * skill labels. It then shows the model and plays its Appear clip. ShowSkillDescTxt reads the hero
 * from GameRunningData by CurRoleType, so that value must be set first.
 */
using UnityEngine;
using GameLogicNew.RoleLogicNew;

public class CharacterBase : MonoBehaviour {
	
    [HideInInspector]
    public GameObject RoleModelObj;

    public GameObject ActiveCharacter;
    public GameObject UnlockCharacter;
    public GameObject EquipCharacter;
    public UILabel HeroNameTxt;
    public UILabel HeroSkillDes;
    public UILabel HeroUnlockDes;
    public UILabel HeroCurLevel;
    public UILabel HeroUnlockGoldText;
    public UILabel HeroUnlockGemText;
    [HideInInspector]
    public GameObject HeroCircle;
    int curRoleType = -1;
    public int CurRoleType { 
        get { return curRoleType;}
        private set { if (curRoleType != value) { curRoleType = value; } }
    }

    public virtual void ShowModel(HeroInfoBase _heroInfo, GameObject _heroCircle, GameObject _heroModel, CharacterPanelRolePossAnim _posAnim) {
        
        // RoleModelObj is overwritten just after this, so without this step the old model would
        // stay visible.
        hideRoleModel();
        
        RoleModelObj = _heroModel;
        HeroNameTxt.SetText(_heroInfo.RoleConfigInfoObj.CurRoleName);
        HeroCircle = _heroCircle;
        HeroCircle.SetActive(true);
        CurRoleType = _heroInfo.ThisRoleType;
        showRoleStats(_heroInfo);
        ShowSkillDescTxt();
        
        RoleModelObj.SetActive(true);
        Animation anim = RoleModelObj.animation;
        anim.Play("Appear");
        if (_posAnim != null) {
            _posAnim.AppearPoss();
        }
    }
    
    /// <summary>
    /// All three panels are hidden first so exactly one stays on, and an unknown state falls back
    /// to the unlock panel.
    /// </summary>
    void showRoleStats(HeroInfoBase _heroInfo) {
        ActiveCharacter.SetActive(false);
        UnlockCharacter.SetActive(false);
        EquipCharacter.SetActive(false);
        
        switch (_heroInfo.RoleRunningInfoObj.HeroState) {
            case HERO_STATE.UNLOCK:
                UnlockCharacter.SetActive(true);
                changeHeroUnlockMoney(_heroInfo.RoleConfigInfoObj.UnlockNeedValue);
                break;
            case HERO_STATE.EQUIP:
                EquipCharacter.SetActive(true);
                break;
            case HERO_STATE.ACTIVE:
                ActiveCharacter.SetActive(true);
                break;
            default: UnlockCharacter.SetActive(true);
                break;
        }
    }
    
    /// <summary>
    /// Both labels start at 0 for any currency not listed. Every non-GOLD type goes to the gem
    /// label, and a later entry overwrites an earlier one; for example, [GOLD 500, GEM 20] shows
    /// 500 and 20.
    /// </summary>
    void changeHeroUnlockMoney(CurrencyTypeValuePair[] _needCurrencyArr) {
        HeroUnlockGoldText.SetText(0);
        HeroUnlockGemText.SetText(0);
        CurrencyTypeValuePair temp = null; 
        for (int i = 0; i < _needCurrencyArr.Length; i++) {
            temp = _needCurrencyArr[i];
            if (temp.CurrencyType == CURRENCY_TYPE.GOLD) {
                HeroUnlockGoldText.SetText(temp.CurrencyValue);
            }
            else {
                HeroUnlockGemText.SetText(temp.CurrencyValue);
            }
        }
    }
    
    void hideRoleModel() {
        if (RoleModelObj != null) {
            RoleModelObj.SetActive(false);
        }
    }
    
    public virtual void HideModel() {
        hideRoleModel();
        if (HeroCircle != null) {
            HeroCircle.SetActive(false);
        }
    }

    public void ShowSkillDescTxt() { 
        HeroConfigInfo heroConfigInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[CurRoleType].RoleConfigInfoObj;
        RoleRunningInfoBase heroRunInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[CurRoleType].RoleRunningInfoObj;
        
        // The HP property's level is both shown and used as the LevelEVMap index, so that map
        // needs an entry for every reachable level.
        int curLvl = heroRunInfo.GetPropertyCurLevel(RolePropertyType.HP);
        HeroCurLevel.SetText("LV:" + curLvl);
        SkillUnit skillData = SkillManager.m_pIns.SkillConfigObj.SkillMap[heroConfigInfo.SType];
        float skillDesValue = skillData.LevelEVMap[curLvl];
        // Every X in the description becomes this level's value.
        HeroSkillDes.SetText(skillData.SkillDesc.Replace("X", skillDesValue.ToString()));
        // When the stored preview flag is 1 and the role is below max level, FullSeeHide's labels
        // replace the ones just written.
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + CurRoleType, 0) == 1 && !GameRunningData.m_pIns.RoleLevelMax(CurRoleType) ) {
            FullSeeHide();
        }
    }
    
    static readonly Vector3 characterPanelpos = new Vector3(0.21f, -0.85f, 0.0f);
    
    static readonly Vector3 upgradePanelPos = new Vector3(1.28f, 1.1f, 0.0f);
    public void ChangeModel()
    {
        // ResetModel divides by the same 0.55, so the original scale comes back only if the two
        // calls alternate.
        RoleModelObj.transform.localScale = RoleModelObj.transform.localScale * 0.55f;
        RoleModelObj.transform.localPosition = upgradePanelPos;
        RoleModelObj.transform.localRotation = Quaternion.identity;
    }

    public void ResetModel()
    {
        RoleModelObj.transform.localScale = RoleModelObj.transform.localScale / 0.55f;
        RoleModelObj.transform.localPosition = characterPanelpos;
        RoleModelObj.transform.localRotation = Quaternion.identity;
    }


    /// <summary>
    /// ShowSkillDescTxt writes the real labels back.
    /// </summary>
    public void FullSeeHide() {
        HeroSkillDes.SetText("满级预览");
        HeroCurLevel.SetText("LV:30");
    }

}
