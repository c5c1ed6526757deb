using UnityEngine;

/// <summary>
/// Bounce pad; BounceTrickLogic.StartBounce reads its forward speed, jump height and speed factor.
/// </summary>
public class BounceTrick : MonoBehaviour
{
    public float ZSpeed;
    public float YHeight;
    public float SpeedFactor;

    public void Init(BounceInfo _info)
    {
        ZSpeed = _info.ZSpeed;
        YHeight = _info.YHeight;
        SpeedFactor = _info.SpeedFactor;
    }
}
