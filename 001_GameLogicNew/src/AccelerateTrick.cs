/// <summary>
/// Speed-up strip: the slow-down strip's distance, speed, factor and texture scroll (it scrolls
/// only while a camera sees it), set from an AccelerateInfo.
/// </summary>
public class AccelerateTrick : DecelerateTrick
{
    public void Init(AccelerateInfo _info)
    {
        ZDistance = _info.ZDistance;
        ZSpeed = _info.ZSpeed;
        SpeedFactor = _info.SpeedFactor;
        UVAnimSpeed = _info.UVAnimSpeed;
    }
}
