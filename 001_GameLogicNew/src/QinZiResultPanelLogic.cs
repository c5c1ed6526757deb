/*
 * Places the two role models and the firework effects for the QinZi result screen, and holds the
 * result widgets that QinZiPanelLogic copies and fills. ShowResult maps child and parent to the
 * former (upper) and latter (lower) model slots, then plays win and fail poses on the matching
 * models. When both players use the same role, a copy is instantiated for the latter slot.
 * ResetPoss and ModelAndCameraReset rely on the indexes and original scales saved by
 * QinZiShowModel, so they must run after a show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class QinZiResultPanelLogic : MonoBehaviour
{
    private static QinZiResultPanelLogic _pIns = null;
    public UILabel[] GameGoalContext;
    public UILabel[] ResultName;
    public UILabel FormerResultNumber;
    public UILabel LatterResultNumber;
    public GameObject[] FormerPicObj;
    public GameObject[] LatterPicObj;
    public GameObject[] FormerNamePic;
    public GameObject[] LatterNamePic;
    public UILabel FormerRoleName;
    public UILabel LatterRoleName;
    public Animation GameResultAnim;
    public Animation[] WinAnim;
    public GameObject[] TimeShort;
    public Animation[] ScoreAnim;
    public GameObject[] FailLine;
    public UISprite[] GoalIcon;

    public GameObject[] RoleModelCopy;
    private GameObject _roleRoot = null;
    GameObject roleRoot
    {
        get
        {
            if (null == _roleRoot)
            {
                _roleRoot = RoleModel.m_pIns.gameObject;
            }
            return _roleRoot;
        }
    }

    public static QinZiResultPanelLogic m_pIns
    {
        get
        {
            if (_pIns == null)
                UILogic.m_pIns.RegistPanel(PANEL_NAME.QINZIRESULT_PANEL, "QinZiResultPanel");
            return _pIns;
        }
        private set { _pIns = value; }
    }
    /// <summary>
    /// Records the singleton, then starts the panel object inactive.
    /// </summary>
    void Awake()
    {
        m_pIns = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the hero model for a zero-based role index, as held by CharacterManager.
    /// </summary>
    public GameObject this[int _index]
    {
        get
        {
            return CharacterManager.m_pIns[_index];
        }
    }

    public bool InQinZiShowModel = false;
    private GameObject modelCopy = null;
    /// <summary>
    /// Must equal the number of entries in EffectPositionMap, whose keys run from 1 to
    /// effectNumber.
    /// </summary>
    private static int effectNumber = 5;
    private static IDictionary<int, Vector3> EffectPositionMap = new Dictionary<int, Vector3>()
    {
        {1, new Vector3(0f, 248f, 0f)},
        {2, new Vector3(-146f, 189f, 0f)},
        {3, new Vector3(79f, 318f, 0f)},
        {4, new Vector3(-140f, 318f, 0f)},
        {5, new Vector3(180f, 150f, 0f)},
    };

    /// <summary>
    /// Starts one coroutine per position. Each coroutine adds 0.8 to the shared waitTime before its
    /// first yield, so the five effects wait 0.8, 1.6, 2.4, 3.2 and 4.0 s. waitTime is then reset,
    /// so the next call starts again from 0.8.
    /// </summary>
    public void ShowQinZiEffect(bool _isUp)
    {
        for (int i = 1; i <= effectNumber; i++)
        {
            StartCoroutine(createQinZiEffect(EffectPositionMap.GetValueByKey<int, Vector3>(i), _isUp));
            if (i == effectNumber)
                waitTime = 0f;
        }
    }

    private float waitTime = 0f;
    IEnumerator createQinZiEffect(Vector3 _pos, bool _isUp)
    {
        waitTime = waitTime + 0.8f;
        yield return new WaitForSeconds(waitTime);
        GameObject eff = null;
        eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE_SMALL);
        eff.transform.parent = this.transform;
        // When _isUp is false, the effect is moved 335 units down, toward the latter slot.
        if (_isUp)
            eff.transform.localPosition = this.transform.localPosition + _pos;
        else
            eff.transform.localPosition = this.transform.localPosition + _pos + new Vector3(0f, -335f, 0f);
        SoundController.m_pIns.PlaySoundByName("FireWork");
        // Each effect removes itself 1.5 s after it appears.
        Destroy(eff, 1.5f);
    }

    IEnumerator EffectWait()
    {
        yield return new WaitForSeconds(0.8f);
    }

    /// <summary>
    /// Scale for each zero-based role index from 0 to 7; an index without an entry throws
    /// KeyNotFoundException.
    /// </summary>
    private static IDictionary<int, float> heroModelScale = new Dictionary<int, float>()
    {
        {0, 2f},
        {1, 2.4f},
        {2, 2.5f},
        {3, 2f},
        {4, 1.6f},
        {5, 2f},
        {6, 2f},
        {7, 2f}
    };

    /// <summary>
    /// Original scales and role indexes of the shown models. A value of -1 means no model is in
    /// that slot, and latterModel stays -1 when the latter slot holds a copy.
    /// </summary>
    private Vector3 formerModelOri = new Vector3(0f, 0f, 0f);
    private Vector3 latterModelOri = new Vector3(0f, 0f, 0f);
    private int formerModel = -1;
    private int latterModel = -1;
    /// <summary>
    /// Activates and scales the former model above (y 2.6) and the latter model below (y -0.96).
    /// One hero object cannot stand in both slots, so when the role types match, a copy from
    /// RoleModelCopy is spawned under the role root instead. The win sound follows 0.8 s later.
    /// </summary>
    public void QinZiShowModel(int _formerRoleType, int _latterRoleType)
    {
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();
        InQinZiShowModel = true;
        this[_formerRoleType].SetActive(true);
        formerModelOri = this[_formerRoleType].transform.localScale;
        formerModel = _formerRoleType;
        float scale = heroModelScale[_formerRoleType];
        this[_formerRoleType].transform.localScale = new Vector3(scale, scale, scale);
        this[_formerRoleType].transform.localPosition = new Vector3(1.3f, 2.6f, 0f);
        if (_formerRoleType == _latterRoleType)
        {
            modelCopy = (GameObject)Instantiate(RoleModelCopy[_latterRoleType], Vector3.zero, RoleModelCopy[_latterRoleType].transform.localRotation);
            modelCopy.transform.parent = roleRoot.transform;
            float latterScale = heroModelScale[_latterRoleType];
            modelCopy.transform.localScale = new Vector3(latterScale, latterScale, latterScale);
            modelCopy.transform.localPosition = new Vector3(1.3f, -0.96f, 0f);
        }
        else
        {
            this[_latterRoleType].SetActive(true);
            latterModelOri = this[_latterRoleType].transform.localScale;
            latterModel = _latterRoleType;
            float latterScale = heroModelScale[_latterRoleType];
            this[_latterRoleType].transform.localScale = new Vector3(latterScale, latterScale, latterScale);
            this[_latterRoleType].transform.localPosition = new Vector3(1.3f, -0.96f, 0f);
        }
        Invoke("winSound", 0.8f);
    }

    private void winSound()
    {
        SoundController.m_pIns.PlaySoundByName("Effext_Win");
    }

    /// <summary>
    /// Plays the win pose on the winner. With matching roles, _isLatterFail true means the former
    /// side won, so the shown hero is used; otherwise the winner is the copy in the latter slot.
    /// </summary>
    public void PlaySound(bool _isLatterFail, int _role, bool _same)
    {
        if (_same)
        {
            if (_isLatterFail)
                this[_role].transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZi(_role + 1);
            else
                modelCopy.transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZi(_role + 1);
        }
        else
            this[_role].transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZi(_role + 1);
    }

    /// <summary>
    /// Mirrors PlaySound for the loser: the former side uses the shown hero, and the latter side
    /// uses the copy when both roles match.
    /// </summary>
    public void FailPlayAnim(bool _isLatterFail, int _failRole, bool _same)
    {
        if (!_isLatterFail)
            this[_failRole].transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZiFail(_failRole + 1);
        else if (_same)
            modelCopy.transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZiFail(_failRole + 1);
        else
            this[_failRole].transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZiFail(_failRole + 1);
    }

    /// <summary>
    /// RoleType is one-based, so subtracting 1 gives the model index. Effects go up when the former
    /// side wins. isSame compares QinZiLogic's stored infos, not the arguments.
    /// </summary>
    public void ShowResult(bool _childWin, QinZiLogic.QinZiInfo _childInfo, QinZiLogic.QinZiInfo _parentInfo)
    {
        if (_childInfo.IsChild)
        {
            QinZiShowModel(_childInfo.RoleType - 1, _parentInfo.RoleType - 1);
            ShowQinZiEffect(_childWin);
        }
        else
        {
            QinZiShowModel(_parentInfo.RoleType - 1, _childInfo.RoleType - 1);
            ShowQinZiEffect(!_childWin);
        }

        bool isSame = QinZiLogic.m_pIns.ChildInfo.RoleType == QinZiLogic.m_pIns.ParentInfo.RoleType;
        if (_childWin)
        {
            PlaySound(_childInfo.IsChild, _childInfo.RoleType - 1, isSame);
            FailPlayAnim(_childInfo.IsChild, _parentInfo.RoleType - 1, isSame);
        }
        else
        {
            PlaySound(!_childInfo.IsChild, _parentInfo.RoleType - 1, isSame);
            FailPlayAnim(!_childInfo.IsChild, _childInfo.RoleType - 1, isSame);
        }
    }

    public GameObject QZSlot
    {
        get
        {
            return UILogic.m_pIns.GetQZLotteryPanel();
        }
    }

    /// <summary>
    /// Clears poses and models before showing the lottery slot, which is told whether the child
    /// won.
    /// </summary>
    public void Invoke_StartQinZiLottory()
    {
        ResetPoss();
        QZSlot.SetActive(true);
        QZSlotManager.m_pIns.StartScroll(QinZiLogic.m_pIns.ChildWin);
    }

    /// <summary>
    /// Expects an earlier QinZiShowModel call, since formerModel is used without a -1 check.
    /// </summary>
    public void ResetPoss()
    {
        this[formerModel].transform.GetComponent<CharacterPanelRolePossAnim>().ResetQinZi();
        if (latterModel != -1)
            this[latterModel].transform.GetComponent<CharacterPanelRolePossAnim>().ResetQinZi();
        ModelAndCameraReset();
    }

    /// <summary>
    /// Hides every hero, destroys any copy, restores the saved scales and clears the indexes, so a
    /// second call restores nothing.
    /// </summary>
    public void ModelAndCameraReset()
    {
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();
        for (int i = 0; i < CharacterManager.m_pIns.GetHeroCount(); i++)
        {
            if (this[i] != null)
                this[i].SetActive(false);
            Destroy(modelCopy);
        }
        if (formerModel != -1)
            this[formerModel].transform.localScale = formerModelOri;
        if (latterModel != -1)
            this[latterModel].transform.localScale = latterModelOri;
        formerModel = -1;
        latterModel = -1;
    }
}
