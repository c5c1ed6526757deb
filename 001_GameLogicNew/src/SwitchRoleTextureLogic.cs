/*
 * Swaps the current hero model's textures for the lightning one when told to, and restores them
 * when RoleRunLogic reports the lightning state has ended.
 */
using UnityEngine;

/// <summary>
/// 被闪电击中时把当前英雄模型换成焦黑贴图（Resources/Textures/RoleLightning），闪电状态结束或重置时还原
/// </summary>
public class SwitchRoleTextureLogic : MonoBehaviour
{
    public static SwitchRoleTextureLogic m_pIns = null;

    private RoleTexture roleTexture;

    void Awake()
    {
        // Callers reach this through m_pIns, so it is only usable once Awake has run.
        m_pIns = this;
        roleTexture = gameObject.AddComponent<RoleTexture>();
        roleTexture.LightningTex = Resources.Load<Texture>("Textures/RoleLightning");
    }

    void OnEnable()
    {
        // The handler is added here and removed in OnDisable, so a disabled object stops hearing
        // the static event.
        RoleRunLogic.OnLightningStateChange += onLightningStateChange;
    }

    void OnDisable()
    {
        RoleRunLogic.OnLightningStateChange -= onLightningStateChange;
    }

    private void onLightningStateChange(bool _beInLightning)
    {
        if (!_beInLightning)
        {
            Reset();
        }
    }

    public void SwitchTexture()
    {
        // Restoring comes before RoleRenderers is replaced, so the restore acts on the renderers
        // from the previous switch.
        Reset();
        roleTexture.RoleRenderers = RoleRunLogic.m_pIns.ModelLogicObj.CurrentRenderer;
        roleTexture.SwitchTexture(roleTexture.LightningTex);
    }

    public void Reset()
    {
        roleTexture.RestoreTexture();
    }
}
