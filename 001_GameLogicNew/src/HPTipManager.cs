/*
 * Shows the heal and damage numbers above a character on two labels of the main panel. ShowAdd and
 * ShowReduce set the text and restart their own timer. LateUpdate counts each timer down, moving
 * its label over the head anchor until the timer reaches zero, then hides it. SetWorldTrans must
 * be called before any show, because the labels are placed at worldTrans.position.
 */
using UnityEngine;

/// <summary>
/// 角色头顶的加血、扣血数字：用主界面的 HPTipAddTxt / HPTipReduceTxt 显示一会儿，位置跟随角色头顶挂点
/// </summary>
public class HPTipManager : MonoBehaviour
{
    public static HPTipManager m_pIns = null;

    // 数字显示的时长
    public float ShowTime = 1f;

    // 角色头顶挂点（世界坐标）
    private Transform worldTrans;

    private float addTimer;

    private float reduceTimer;

    void Awake()
    {
        // The instance that wakes last becomes the one reached through m_pIns.
        m_pIns = this;
    }

    public void SetWorldTrans(Transform _trans)
    {
        worldTrans = _trans;
    }

    public void ShowAdd(string _txt)
    {
        addTimer = ShowTime;
        show(MainPanelLogic.m_pIns.HPTipAddTxt, _txt);
    }

    public void ShowReduce(string _txt)
    {
        reduceTimer = ShowTime;
        show(MainPanelLogic.m_pIns.HPTipReduceTxt, _txt);
    }

    public void Reset()
    {
        // Zeroed timers stop LateUpdate from ticking, and the labels are hidden right away.
        addTimer = 0f;
        reduceTimer = 0f;
        MainPanelLogic.m_pIns.HPTipAddTxt.gameObject.SetActive(false);
        MainPanelLogic.m_pIns.HPTipReduceTxt.gameObject.SetActive(false);
    }

    private void show(UILabel _label, string _txt)
    {
        _label.SetText(_txt);
        _label.gameObject.SetActive(true);
        FollowWorldPos(_label.transform, worldTrans.position);
    }

    /// <summary>
    /// 把头顶挂点的屏幕位置换到界面摄像机下（对手头顶的血条也这样跟随）
    /// </summary>
    public static void FollowWorldPos(Transform _uiTrans, Vector3 _worldPos)
    {
        // The world point is mapped to the main camera's viewport and back out through the UI
        // camera. The label keeps its own z, so its depth in the UI does not change.
        Vector3 viewPos = CameraController.m_pIns.MainCamera.WorldToViewportPoint(_worldPos);
        Vector3 uiPos = CameraController.m_pIns.UICamera.ViewportToWorldPoint(viewPos);
        _uiTrans.position = new Vector3(uiPos.x, uiPos.y, _uiTrans.position.z);
    }

    // 计时结束时隐藏，未结束时跟随
    private float tick(UILabel _label, float _timer)
    {
        _timer -= Time.deltaTime;
        // After hiding, the timer is zero or below, so LateUpdate stops ticking this label until
        // the next show.
        if (_timer <= 0f)
        {
            _label.gameObject.SetActive(false);
        }
        else
        {
            FollowWorldPos(_label.transform, worldTrans.position);
        }
        return _timer;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the label follows where the anchor moved this frame.
    /// </summary>
    void LateUpdate()
    {
        if (addTimer > 0f)
        {
            addTimer = tick(MainPanelLogic.m_pIns.HPTipAddTxt, addTimer);
        }
        if (reduceTimer > 0f)
        {
            reduceTimer = tick(MainPanelLogic.m_pIns.HPTipReduceTxt, reduceTimer);
        }
    }
}
