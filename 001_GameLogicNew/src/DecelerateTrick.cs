/*
 * Defines a deceleration entry and the scene component that carries one. Init copies an entry's
 * fields onto the component. While the renderer is visible, Update scrolls the material's main
 * texture along V at UVAnimSpeed. The material is fetched once, on the first time the object
 * becomes visible.
 */
using UnityEngine;

public struct DecelerateInfo
{
    public DecelerateType AType;
    public float ZDistance;
    public float ZSpeed;
    public float SpeedFactor;
    public float UVAnimSpeed;
    public DecelerateInfo(DecelerateType _type, float _dis, float _speed, float _factor, float _uv)
    {
        this.AType = _type;
        this.ZDistance = _dis;
        this.ZSpeed = _speed;
        this.SpeedFactor = _factor;
        this.UVAnimSpeed = _uv;
    }
}

public class DecelerateTrick : MonoBehaviour
{
    public DecelerateType AType;
    public float ZDistance;
    public float ZSpeed;
    public float SpeedFactor;
    private Material mat;
    private bool activeUVAnim;
    public float UVAnimSpeed = 0.5f;
    void Update()
    {
        if (activeUVAnim)
            anim4UV();
    }

    private void anim4UV()
    {
        // The offset is computed from absolute Time.time rather than accumulated, so the pattern
        // stays in step after a period of being invisible. A negative UVAnimSpeed reverses the
        // scroll direction.
        mat.mainTextureOffset = new Vector2(0, -Time.time * UVAnimSpeed);
    }

    void OnBecameVisible()
    {
        if (mat == null)
            mat = renderer.material;
        activeUVAnim = true;
    }

    void OnBecameInvisible()
    {
        activeUVAnim = false;
    }

    public void Init(DecelerateInfo _info)
    {
        AType = _info.AType;
        ZDistance = _info.ZDistance;
        ZSpeed = _info.ZSpeed;
        SpeedFactor = _info.SpeedFactor;
        UVAnimSpeed = _info.UVAnimSpeed;
    }
}
