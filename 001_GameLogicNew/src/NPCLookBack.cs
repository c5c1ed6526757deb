/*
 * Plays the opponent's look-back clip once, then switches back to "Run" through a delayed Invoke.
 * The clip name comes from the hero config for the number equal to the NPC type.
 */
using UnityEngine;

/// <summary>
/// 对手领先时回头看玩家（对应玩家的 RoleLookBack）：播一次该角色的回头动画再接着跑
/// </summary>
public class NPCLookBack : MonoBehaviour
{
    private float lookBackAnimationSpeed = 1f;

    /// <summary>
    /// 攻击、跳跃时不回头。NPC类型与英雄类型取值相同，回头动画名取自英雄配置
    /// </summary>
    public void LookBack(PKNPCType _npcType)
    {
        PKControl ctrl = GetComponent<PKControl>();
        if (ctrl.CurCharacterState != CharacterState.Running)
        {
            return;
        }
        string lookBackAnimName = HeroManager.Instance.GetHeroInfo((int)_npcType).GetLookBackAnimName();
        animation[lookBackAnimName].speed = lookBackAnimationSpeed;
        animation[lookBackAnimName].wrapMode = WrapMode.Once;
        animation.CrossFade(lookBackAnimName);
        // The delay is the clip length over the playback speed: a 1.2 s clip at speed 1 resumes
        // running after 1.2 s. Invoke finds the method by its name string, so renaming playRunAnim
        // silently breaks this.
        Invoke("playRunAnim", animation[lookBackAnimName].clip.length / lookBackAnimationSpeed);
    }

    private void playRunAnim()
    {
        GetComponent<PKControl>().SwitchAnimPlay("Run");
    }
}
