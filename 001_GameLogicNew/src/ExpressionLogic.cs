/*
 * Changes a character's face by showing one frame of a horizontal strip texture on the eye and
 * mouth renderers. Each call to setFrame narrows the material to one frame and shifts its offset
 * to that frame. A blink shows the closed-eye frame and uses Unity's Invoke to call openEyes by
 * name after NictationTime seconds.
 */
using UnityEngine;

/// <summary>
/// 角色面部表情：眼睛、嘴巴各是一张横排的表情图集，换表情即移动贴图偏移。
/// 眼睛：0 睁眼、1 闭眼、2 鬼脸；嘴巴：0 常态、1 鬼脸，其后为其它嘴型
/// </summary>
public class ExpressionLogic : MonoBehaviour
{
    public Renderer EyeRenderer;

    public Renderer MouthRenderer;

    public int EyeFrameCount = 3;

    public int MouthFrameCount = 4;

    // 眨眼时闭眼的时长
    public float NictationTime = 0.15f;

    public void MadeAFace()
    {
        setFrame(EyeRenderer, EyeFrameCount, 2);
        setFrame(MouthRenderer, MouthFrameCount, 1);
    }

    public void MadeAFaceReset()
    {
        setFrame(EyeRenderer, EyeFrameCount, 0);
        setFrame(MouthRenderer, MouthFrameCount, 0);
    }

    public void Nictation()
    {
        setFrame(EyeRenderer, EyeFrameCount, 1);
        Invoke("openEyes", NictationTime);
    }

    private void openEyes()
    {
        setFrame(EyeRenderer, EyeFrameCount, 0);
    }

    public void RandomChangeMouth()
    {
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // MouthFrameCount - 1.
        setFrame(MouthRenderer, MouthFrameCount, Random.Range(0, MouthFrameCount));
    }

    private static void setFrame(Renderer _renderer, int _frameCount, int _index)
    {
        // With 4 frames the scale is 0.25, and index 2 gives an offset of 2 / 4 = 0.5, which shows
        // the third quarter of the strip.
        _renderer.material.mainTextureScale = new Vector2(1f / _frameCount, 1f);
        _renderer.material.mainTextureOffset = new Vector2((float)_index / _frameCount, 0f);
    }
}
