/*
 * SwitchTexture swaps every listed renderer's main texture and records each renderer's original
 * only on its first swap, so chained swaps still restore the first texture. RestoreTexture puts
 * those originals back and empties the record.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色模型上的贴图：闪电击中时的焦黑贴图、挡住镜头时的半透明贴图，换贴图时记下原贴图以便还原
/// </summary>
public class RoleTexture : MonoBehaviour
{
    public Renderer[] RoleRenderers;

    public Texture LightningTex;

    public Texture CoveredTex;

    private IDictionary<Renderer, Texture> oriTexMap = new Dictionary<Renderer, Texture>();

    public void SwitchTexture(Texture _tex)
    {
        for (int i = 0; i < RoleRenderers.Length; i++)
        {
            if (!oriTexMap.ContainsKey(RoleRenderers[i]))
            {
                oriTexMap.Add(RoleRenderers[i], RoleRenderers[i].material.mainTexture);
            }
            RoleRenderers[i].material.mainTexture = _tex;
        }
    }

    public void RestoreTexture()
    {
        foreach (KeyValuePair<Renderer, Texture> kvp in oriTexMap)
        {
            kvp.Key.material.mainTexture = kvp.Value;
        }
        // Emptied so the next switch records fresh originals.
        oriTexMap.Clear();
    }
}
