/*
 * Holds the hero models copied from RoleModel, with each model's position animator and suit
 * manager in parallel lists, and routes display calls to a single CharacterBase. Role types are
 * 1-based: type n uses index n-1 in the circle, model, animator and suit lists. ShowCurHeroModel
 * hides everything, shows the chosen hero through CharacterBase, then shows or hides that hero's
 * wing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterManager : MonoBehaviour {
    public static CharacterManager m_pIns = null;
    
    private CharacterBase Character;
    
    [SerializeField]
    List<GameObject> HeroCircleLst;

    List<GameObject> HeroModelLst = new List<GameObject>();
    IList<CharacterPanelRolePossAnim> HeroPosAnimLst = new List<CharacterPanelRolePossAnim>();
    IList<HeroSuitManager> HeroSuitLst = new List<HeroSuitManager>();

    int curShowRoleType = 0;
    public int CurShowRoleType { 
        get { return curShowRoleType; }
        private set { curShowRoleType = value; }
    }
    
    void Awake() {
        m_pIns = this;
        Character = GetComponent<CharacterBase>();
        // This reads RoleModel.m_pIns, so RoleModel's Awake must already have run. Each model
        // needs both components, because index i of all three lists refers to the same hero.
        HeroModelLst.AddRange(RoleModel.m_pIns.HeroModelLst);
        for (int i=0; i < HeroModelLst.Count; i++)
        {
            HeroPosAnimLst.Add(HeroModelLst[i].GetComponent<CharacterPanelRolePossAnim>());
            HeroSuitLst.Add(HeroModelLst[i].GetComponent<HeroSuitManager>());
            // Animators are numbered from 1, matching the 1-based role types.
            HeroPosAnimLst[i].Init(i + 1);
        }
    }
    
    void Start () {}
    
    public void Init(CharacterBase _character) { Character = _character; }
    
    public void SetHeroCircleLst(IList<GameObject> _lst) {
        // This appends rather than replaces, so a second call adds entries after the serialized
        // ones.
        HeroCircleLst.AddRange(_lst);
    }
    
    public IList<GameObject> GetHeroModelLst() { return HeroModelLst; }
    public GameObject this[int _index] {get{ return HeroModelLst[_index];}}
    
    public CharacterPanelRolePossAnim GetPosAnim(int _index) { return HeroPosAnimLst[_index]; }
    
    public int GetHeroCount() { return HeroModelLst.Count; }
    
    public void ShowCurHeroModel(int _curShowRoleType) {
        CurShowRoleType = _curShowRoleType;
        HideAll();
        Character.ShowModel(GameRunningData.m_pIns.LoadedHeroInfoMap[CurShowRoleType],  HeroCircleLst[CurShowRoleType-1],HeroModelLst[CurShowRoleType-1],HeroPosAnimLst[CurShowRoleType-1]);
        
        // The wing shows when the role is at max level or its stored full-level preview flag is 1,
        // the same flag CharacterBase checks for the preview labels.
        if (GameRunningData.m_pIns.RoleLevelMax(CurShowRoleType) || (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + CurShowRoleType,0) == 1))
        {
            ShowHeroWing();
        }
        else
        {
            HideHeroWing();
        }
    }
    
    public void ShowHeroWing() {
        HeroPosAnimLst[CurShowRoleType - 1].ShowWing();
    }
    
    public void HideHeroWing() {
        HeroPosAnimLst[CurShowRoleType - 1].HideWing();
    }

    public void HideThisHeroWing(int _heroIndex)
    {
        HeroPosAnimLst[_heroIndex - 1].HideWing();
    }

    public void ShowFullSee() { 
        Character.FullSeeHide();
    }
    
    public void ResetFullSee() {
        Character.ShowSkillDescTxt();
    }
    
    public void ChangeThisSuit(int _index) { HeroSuitLst[CurShowRoleType - 1].ChangeSuit(_index);}
    
    public void ChangeOneRoleSuit(int _hero,int _index) { HeroSuitLst[_hero - 1].ChangeSuit(_index);}
    
    public Transform GetCurRole() { return Character.RoleModelObj.transform; }
    
    public void HideAll() {
        Character.HideModel();
        for (int i=0;i<HeroModelLst.Count;i++) {
            if (HeroModelLst[i] != null) {
                HeroModelLst[i].SetActive(false);
            }
        }
    }
    
    public void ChangeModel() {
        Character.ChangeModel();
    }

    public void ResetModel() {
        Character.ResetModel();
    }
}
