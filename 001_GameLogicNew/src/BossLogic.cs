/*
 * Runs one boss encounter through BStatus. Appear sets HP and timers from the level, places the
 * boss and slows time for the intro shot, which a timed callback or the tutorial dialog ends.
 * While the status is NormalAppear, Update keeps the boss ahead of the hero and throws a bomb
 * every ATTACK_INTERVAL. BeAttack can move it to Dead and UpdateRunAway to RunAway, and both go
 * through leave, which schedules Dismiss. Dismiss puts time and the camera back and hides the
 * model, and BossLogicManager waits for that status before counting distance again.
 */
using UnityEngine;

/// <summary>
/// Boss（浣熊强盗）一次出场：慢动作出场镜头，在主角前方边跑边扔炸弹，被主角追着攻击掉血，
/// 血打光就被打死并掉落金币，主角跑够距离还没打死它就逃跑
/// </summary>
public class BossLogic : MonoBehaviour
{
    public enum BossStatus
    {
        Hide,
        NormalAppear,
        RunAway,
        Dead,
        Dismiss,
    }

    // Boss 刚被打死：下一次金币加成的飘字特效放大
    public static bool bossDeadth = false;

    // 出场镜头的时长（游戏内时间）与慢动作倍率
    public static readonly float BOSS_ANIM_TIME = 2f;
    public static readonly float SLOW_TIME_SCALE = 0.3f;

    // 在主角前方的距离（复活时也放在这里）
    public static readonly float FOLLOW_DISTANCE = 60f;

    public static readonly float ATTACK_INTERVAL = 3f;

    // 死亡、逃跑后到离场的时间
    public static readonly float DISMISS_TIME = 2f;

    // 以下按第几个 Boss 成倍增加
    public int BaseHP = 100;
    public int BaseBombHurt = 10;
    public int BaseRewardCoin = 200;
    public float RunAwayDistance = 800f;

    private int level;
    private int hp;
    private float runDistance;
    private float attackTimer;
    private GameObject bombPrefab;

    public BossStatus BStatus { get; private set; }

    public void Appear(int _level)
    {
        level = _level;
        // HP, bomb damage and reward all scale with the level: the third boss has 300 HP with
        // BaseHP 100.
        hp = BaseHP * level;
        runDistance = 0f;
        attackTimer = 0f;
        BStatus = BossStatus.NormalAppear;
        followRole();
        BossLogicManager.m_pIns.BossModel.SetActive(true);
        BossViewLogic.m_pIns.UpdateHP(1f);
        BossLogicManager.m_pIns.BossSpotLightContrl(true);

        CameraFocus.BossAnimStart = true;
        // Invoke counts scaled time, so at 0.3 the 2-second intro lasts about 6.7 real seconds.
        Time.timeScale = SLOW_TIME_SCALE;
        // 教学中先停下说“快看，是浣熊强盗团伙”，再由对话“追上了大坏蛋”结束出场镜头（TutorialBoss）
        if (TutorialDialogManager.m_pIns.TutorialDialogLogic(TutorialDialogManager.m_pIns.TutorialBossNode))
        {
            GameUIController.m_pIns.PauseGame(true);
        }
        else
        {
            Invoke("CallBackCameraResetAnim", BOSS_ANIM_TIME);
        }
    }

    public void CallBackCameraResetAnim()
    {
        CameraFocus.BossAnimStart = false;
        // Sets the scale back to 1 whatever it was before Appear.
        ResetTimeScale();
        BossLogicManager.m_pIns.BossSpotLightContrl(false);
    }

    public void ResetTimeScale()
    {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// 主角复活：还在追逐中的 Boss 重新开始计逃跑距离和扔炸弹
    /// </summary>
    public void Revive()
    {
        // HP and status are kept, so damage dealt before the hero died still counts.
        runDistance = 0f;
        attackTimer = 0f;
    }

    public void BeAttack(int _damage)
    {
        // Hits on a boss that is dead, running away or gone are ignored, so the death reward is
        // paid once.
        if (BStatus != BossStatus.NormalAppear)
        {
            return;
        }
        hp -= _damage;
        createEffect(EFFECT_TYPE.EFFECT_BOSS_BEATTACK);
        // The bar shows the share of max HP left: at level 2 (max 200), 50 damage shows 0.75.
        BossViewLogic.m_pIns.UpdateHP((float)hp / (BaseHP * level));
        if (hp <= 0)
        {
            BStatus = BossStatus.Dead;
            bossDeadth = true;
            createEffect(EFFECT_TYPE.EFFECT_BOSS_DIE);
            // 200 coins times the level with the default BaseRewardCoin.
            int rewardCoin = BaseRewardCoin * level;
            RoleRunLogic.m_pIns.AddCoin(rewardCoin);
            MainPanelLogic.m_pIns.CoinBuffAnim(rewardCoin);
            leave();
        }
    }

    /// <summary>
    /// 追逐中主角跑过的距离，跑够 RunAwayDistance 还没打死 Boss 它就逃跑
    /// </summary>
    public void UpdateRunAway(float _deltaDis)
    {
        runDistance += _deltaDis;
        if (runDistance >= RunAwayDistance)
        {
            BStatus = BossStatus.RunAway;
            BossViewLogic.m_pIns.RunAwayTipAnimObj.SetActive(true);
            leave();
        }
    }

    public void Dismiss()
    {
        // CancelInvoke drops a pending intro callback or Dismiss, and the lines after it undo the
        // slow motion and camera flag that callback would have undone.
        CancelInvoke();
        ResetTimeScale();
        CameraFocus.BossAnimStart = false;
        BStatus = BossStatus.Dismiss;
        BossLogicManager.m_pIns.BossModel.SetActive(false);
        BossViewLogic.m_pIns.HideHP();
    }

    private void leave()
    {
        BossViewLogic.m_pIns.HideHP();
        // 教学中打跑 Boss 后的对话“真厉害，你把大坏蛋打跑了”
        if (TutorialDialogManager.m_pIns.TutorialDialogLogic(TutorialDialogManager.m_pIns.TutorialBossNode + 2))
        {
            GameUIController.m_pIns.PauseGame(true);
        }
        Invoke("Dismiss", DISMISS_TIME);
    }

    void Update()
    {
        // Once the status leaves NormalAppear the boss stops following, so it stays where it died
        // or turned to run.
        if (GameUIController.m_pIns.m_PauseGame || BStatus != BossStatus.NormalAppear)
        {
            return;
        }
        followRole();
        attackTimer += Time.deltaTime;
        if (attackTimer >= ATTACK_INTERVAL)
        {
            attackTimer = 0f;
            throwBomb();
        }
    }

    private void followRole()
    {
        Transform roleTrans = RoleControl.m_pIns.transform;
        // 60 units ahead along the hero's facing, raised 1.2, and turned the same way as the hero.
        BossLogicManager.m_pIns.transform.position = roleTrans.position + roleTrans.forward * FOLLOW_DISTANCE + new Vector3(0f, 1.2f, 0f);
        BossLogicManager.m_pIns.transform.rotation = roleTrans.rotation;
    }

    private void throwBomb()
    {
        // The bomb prefab is loaded on the first throw and kept for later ones.
        if (bombPrefab == null)
        {
            bombPrefab = Resources.Load<GameObject>("Prefabs/Boss/BossWeapon");
        }
        Transform bossTrans = BossLogicManager.m_pIns.transform;
        GameObject bomb = (GameObject)Instantiate(bombPrefab, bossTrans.position, bossTrans.rotation);
        // Damage is 10 times the level with the default BaseBombHurt.
        bomb.GetComponent<BossWeapon>().HurtValue = BaseBombHurt * level;
    }

    private void createEffect(EFFECT_TYPE _type)
    {
        GameObject effect = EffectFactory.m_pInstance.CreateEffect(_type, BossLogicManager.m_pIns.transform.position, Quaternion.identity);
        // Each hit or death effect is removed after one second.
        Destroy(effect, 1f);
    }
}
