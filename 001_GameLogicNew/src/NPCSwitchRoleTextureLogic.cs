/*
 * Swaps the opponent's textures through the RoleTexture on its PKControl. The constructor collects
 * every child renderer and loads the lightning and covered textures, so it must be created after
 * the model's renderers exist. The lightning swap calls RestoreTexture before switching; the
 * covered swap also sets BeCovered. Reset clears BeCovered and restores the textures, and
 * RestoreAll does the same after a delay.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 对手模型的换贴图（对应玩家的 SwitchRoleTextureLogic）：被闪电击中换成焦黑贴图，挡住镜头时换成半透明贴图，
/// 离开镜头或重置时还原。贴图的记录与还原用对手身上的 RoleTexture
/// </summary>
public class NPCSwitchRoleTextureLogic
{
    private PKControl ctrl;

    public NPCSwitchRoleTextureLogic(PKControl _ctrl)
    {
        ctrl = _ctrl;
        ctrl.CurRoleTexture.RoleRenderers = ctrl.GetComponentsInChildren<Renderer>();
        ctrl.CurRoleTexture.LightningTex = Resources.Load<Texture>("Textures/RoleLightning");
        ctrl.CurRoleTexture.CoveredTex = Resources.Load<Texture>("Textures/RoleCovered");
    }

    public void SwitchTexture()
    {
        ctrl.CurRoleTexture.RestoreTexture();
        ctrl.CurRoleTexture.SwitchTexture(ctrl.CurRoleTexture.LightningTex);
    }

    public void SwitchTextureWhenBeCovered()
    {
        ctrl.BeCovered = true;
        ctrl.CurRoleTexture.SwitchTexture(ctrl.CurRoleTexture.CoveredTex);
    }

    /// <summary>
    /// _delay 秒后还原所有贴图
    /// </summary>
    public void RestoreAll(float _delay)
    {
        // Runs on ctrl because this plain class is no MonoBehaviour and cannot start coroutines
        // itself.
        ctrl.StartCoroutine(restoreAll(_delay));
    }

    private IEnumerator restoreAll(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        Reset();
    }

    public void Reset()
    {
        ctrl.BeCovered = false;
        ctrl.CurRoleTexture.RestoreTexture();
    }
}
