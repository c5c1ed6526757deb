/*
 * Shows a model that starts in its Idle clip at a fixed local position. ResetModelPosition and
 * HidModel let other code show or hide it again. Private helpers pick a random Joke clip and slide
 * the model up or down along y.
 */
using UnityEngine;

public class RolePossAnimController : MonoBehaviour 
{
    public static RolePossAnimController m_pIns;
    public Animation m_Animation;

    private static readonly float SHOWSPEED = 2.5f;
    private static readonly float PosX      = 0.36f;
    private static readonly float PosY      = -2;
    private static readonly float PosZ      = 10.0f;

    private static readonly string animName_Default = "Idle";
    private static readonly string animName_1       = "Joke1";
    private static readonly string animName_2       = "Joke2";
    private static readonly string animName_3       = "Joke3";

    private void Awake() 
    {
        m_pIns = this;

        if (m_Animation != null)
        {
            // Awake starts the Idle clip. Start then activates the model and places it at (0.36,
            // -2, 10).
            m_Animation.Play(animName_Default);
        }
    }

    private void Start() 
    {
      init(); 
    }



    private void init()
    {
        if (m_Animation == null)
        {
            return;
        }

        m_Animation.gameObject.SetActive(true);
        m_Animation.transform.localPosition = new Vector3(PosX, PosY, PosZ);
    }

    /// <summary>
    /// 订阅场景初始化行为
    /// </summary>
    public void ResetModelPosition()
    {
        init();
    }

    /// <summary>
    /// 订阅场景方法
    /// </summary>
    public void HidModel()
    {
        // Unlike init, this does not check m_Animation for null.
        m_Animation.gameObject.SetActive(false);
    }


    /// <summary>
    /// 随机播放跳舞动作
    /// </summary>
    /// <param name="_animation"></param>
    private void RandomChangePoss(Animation _animation)
    {
        if (_animation == null)
        {
            return;
        }

        // The upper bound is one less than the clip count, and the integer Random.Range excludes
        // its maximum. With 4 clips the result is 0 to 2, which picks Joke1 to Joke3. With 3 clips
        // Joke3 is never picked.
        int clipCount = _animation.GetClipCount() - 1;
        int ranNum = Random.Range(0, clipCount);
        switch (ranNum)
        {
            case 0:
                _animation.CrossFade(animName_1);
                break;

            case 1:
                _animation.CrossFade(animName_2);
                break;

            case 2:
                _animation.CrossFade(animName_3);
                break;
        }
    }

    /// <summary>
    /// 模型向上移动，显示在窗口中
    /// </summary>
    private void ShowBigHead()
    {
        // Each call moves the model up by 2.5 units per second times the frame time and resets x
        // and z to their fixed values. From -2 it passes 0.03 after about 0.81 s. The y value is
        // not clamped, so the caller decides when to stop.
        float _posY = m_Animation.transform.localPosition.y;
        _posY += SHOWSPEED * Time.deltaTime;
        m_Animation.transform.localPosition = new Vector3(PosX, _posY, PosZ);
        if (_posY >= 0.03f)
        { 
         
        }
    }

    /// <summary>
    /// 模型往下移动，隐藏在窗口中
    /// </summary>
    private void HideBigHead()
    {
        // Moves the model down at the same speed. The y value can pass below -2, because the
        // position is set before the comparison.
        float _posY = m_Animation.transform.localPosition.y;
        _posY -= SHOWSPEED * Time.deltaTime;
        m_Animation.transform.localPosition = new Vector3(PosX, _posY, PosZ);
        if (_posY <= PosY)
        { 

        }
    }
}
