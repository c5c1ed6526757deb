using UnityEngine;

/// <summary>
/// Speed-up strip; like the slow-down strip it scrolls its texture only while a camera sees it.
/// </summary>
public class AccelerateTrick : MonoBehaviour
{
    public AccelerateType AType;
    public float ZDistance;
    public float ZSpeed;
    public float SpeedFactor;
    private Material mat;
    private bool activeUVAnim;
    public float UVAnimSpeed = 0.5f;

    void Update()
    {
        if (activeUVAnim)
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

    public void Init(AccelerateInfo _info)
    {
        AType = _info.AType;
        ZDistance = _info.ZDistance;
        ZSpeed = _info.ZSpeed;
        SpeedFactor = _info.SpeedFactor;
        UVAnimSpeed = _info.UVAnimSpeed;
    }
}
