/*
 * Plays the camera root's intro clips and handles their callbacks to start the game. PlayFlyAnim
 * and PlayNormalAnim each play their clip once. Both callback methods go through commonLogic,
 * which either pauses the game for a tutorial dialog or calls StartGameTruly. StartGameTruly sets
 * CameraFocus.GameStartTruly so that the CameraFocus state machine begins updating.
 */
using UnityEngine;

public class MainCameraAnimController : MonoBehaviour {
    public static MainCameraAnimController m_pIns = null;
    void Awake()
    {
        m_pIns = this;
    }

    private void restoreCommmon()
    {
    }

    private void restoreFly()
    {
    }

    public void PlayFlyAnim()
    {
        // WrapMode.Once plays the clip a single time.
        animation["CameraRootFlyAnim"].wrapMode = WrapMode.Once;
        animation.Play("CameraRootFlyAnim");
    }

    public void PlayNormalAnim()
    {
        InitPanelLogic.m_pIns.HideSkipBtn();
        animation["CameraRootAnim"].wrapMode = WrapMode.Once;
        animation.Play("CameraRootAnim");
    }

    public void AnimCallBack_GameTrulyStart()
    {
        restoreCommmon();
        commonLogic();
    }

    public void AnimCallBack_GameTrulyStartAfterFly()
    {
        restoreFly();
        commonLogic();
    }

    public void AnimCallBack_PlayPaperPlaneTakeOffEffect()
    {
        // Parenting first places the effect at a local offset from the animation event object;
        // unparenting then leaves it fixed in the world.
        GameObject effectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PAPERPLANE_TAKEOFF);
        effectObj.transform.parent = RoleLogic.m_pIns.m_CurrentAnimEvent.transform;
        effectObj.transform.localPosition = new Vector3(0.27f, 0f, 0.95f);
        effectObj.transform.parent = null;
    }

    private void commonLogic()
    {
        InitPanelLogic.m_pIns.RefreshSkipBtn();
        if (!TutorialDialogManager.m_pIns.FinishKeyNode())
        {
            // When the tutorial dialog opens, the game pauses and StartGameTruly is not called, so
            // GameStartTruly stays false here.
            if (TutorialDialogManager.m_pIns.TutorialDialogLogic(5))
            {
                SoundPlayerController.m_pIns.PlaySoundByName("Wangshu_", "Teach_1");
                GameUIController.m_pIns.PauseGame(true);
            }
            else
            {
                StartGameTruly();
            }
        }
        else
        {
            StartGameTruly();
        }
        // The root animation is stopped on every path.
        animation.Stop();
    }

    public void StartGameTruly()
    {
        GameUIController.m_pIns.RealStartGame();
        CameraFocus.GameStartTruly = true;
    }
}
