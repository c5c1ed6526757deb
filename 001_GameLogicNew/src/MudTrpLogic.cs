/*
 * Runs the mud-wiping minigame. StartErase shows the first mud image and a finger hint, and from
 * then on Update turns touch drags into swipe counts. A swipe counts when the finger moves more
 * than a squared distance threshold from its start point. After that, the finger must turn back
 * past the furthest point it reached before the next swipe can count. Every CountFactor swipes
 * advance to the next mud image, and going past the last image ends the wipe with an animation, a
 * sound and a two-second effect. ResetMud hides everything and stops input handling.
 */
using UnityEngine;

public class MudTrpLogic : MonoBehaviour {
    public static MudTrpLogic m_pIns;
    public GameObject[] MudText;
    public GameObject FingerAnim;
    public Animation MudDisappear;

    public bool StartEraseMud = false;
    private int curEraseCount = 0;
    private int tagEraseNum = 0;
    /// <summary>
    /// The default of 3 is overwritten by the trap's CountFactor in StartErase.
    /// </summary>
    private int countToChange = 3;  //改变效果前需要擦除的次数
    private Vector2 eraseStartPoint = Vector2.zero;
    private Vector2 eraseCurPoint;
    /// <summary>
    /// Set on each frame where the first touch moved. eraseJudge consumes it and clears it.
    /// </summary>
    private bool tag = false;
    /// <summary>
    /// True between a counted swipe and the moment the finger reverses direction. While true, no
    /// new swipe can count.
    /// </summary>
    private bool startBack = false;
    /// <summary>
    /// The furthest point reached since the last counted swipe. A reversal is measured against this
    /// point.
    /// </summary>
    private Vector2 eraseTipPoint;

    /// <summary>
    /// This is compared with a squared pixel distance, so a swipe must travel a little over 14
    /// pixels (sqrt 200 ≈ 14.1).
    /// </summary>
    static int ERASEDISTANCE = 200;

    void Awake()
    {
        m_pIns = this;
    }

    public void StartErase(MudTrp _mudTrp)
    {
        //启动擦除流程
        //将图片初始化到第一个泥土
        hidAllMud();
        if (MudText[0] != null)
            MudText[0].SetActive(true);

        //在第一个泥土上出现手指动画
        FingerAnim.SetActive(true);

        //初始化全局
        curEraseCount = 0;
        tagEraseNum = 0;
        countToChange = _mudTrp.CountFactor;

        //开始掉泥土
        SoundController.m_pIns.PlaySoundByName("Mud");
        SoundController.m_pIns.PlaySoundByName("Clean hand");
        StartEraseMud = true;
    }

    private void hidAllMud()
    {
        for (int i = 0; i < MudText.Length; ++i)
        {
            if (MudText[i] != null)
                MudText[i].SetActive(false);
        }
    }

    public void ResetMud()
    {
        hidAllMud();
        StartEraseMud = false;
        tag = false;
        eraseStartPoint = Vector2.zero;
        FingerAnim.SetActive(false);
    }

    private void endErase()
    {
        StartEraseMud = false;
        eraseStartPoint = Vector2.zero;
        MudDisappear.Play("MudAnim5");
        SoundController.m_pIns.PlaySoundByName("Clean Over");
        GameObject muddingfinish = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MUDFINISH);
        muddingfinish.transform.parent = this.transform;
        muddingfinish.transform.localPosition = new Vector3(0, 0, 0);
        muddingfinish.transform.localEulerAngles = new Vector3(90, 0, 0);
        GameObject.Destroy(muddingfinish, 2f);
    }

    private void changeMudText()
    {
        if (curEraseCount >= 1 && curEraseCount < MudText.Length)
        {
            // This step hides image curEraseCount-1 and shows image curEraseCount. The range check
            // skips it once the count reaches the array length, which is when whetherEndErase ends
            // the wipe. For example, with 4 images, counts 1 to 3 switch images and count 4 ends
            // the wipe.
            MudText[curEraseCount - 1].SetActive(false);
            MudText[curEraseCount].SetActive(true);
            if (curEraseCount == (MudText.Length - 1))
                MudText[curEraseCount].GetComponent<UISprite>().alpha = 1f;
        }
    }

    private void whetherEndErase()
    {
        if (curEraseCount >= MudText.Length)
        {
            endErase();
        }
    }

    private void DistinguishPlatform()
    {
        if (StartEraseMud && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            // Lifting the finger clears the start point and the reversal wait, so the next drag
            // begins a fresh swipe.
            eraseStartPoint = Vector2.zero;
            startBack = false;
        }

        if (StartEraseMud && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            // Vector2.zero acts as the marker for "no start point yet". The first move of a drag
            // also hides the finger hint.
            if (eraseStartPoint == Vector2.zero)
            {
                eraseStartPoint = Input.touches[0].position;
                FingerAnim.SetActive(false);
                SoundController.m_pIns.StopSound("Clean hand");
            }
            eraseCurPoint = Input.touches[0].position;
            tag = true;
        }
    }

    private void eraseJudge()      //检测一个点是不是一次有效的擦除(+1 -1)
    {
        DistinguishPlatform();
        if (tag)
        {
            if (startBack)  //线需要依次穿过每一个点
            {
                // The current point counts as turned back when, on both axes, it lies strictly on
                // the same side of the tip as the start point. For example, with start (0,0), tip
                // (20,10) and current (15,5), all differences are positive, so the start moves to
                // (15,5). With current (25,12), x gives -5, so the tip advances instead.
                float startAndTipx = eraseTipPoint.x - eraseStartPoint.x;
                float curAndTipx = eraseTipPoint.x - eraseCurPoint.x;
                float startAndTipy = eraseTipPoint.y - eraseStartPoint.y;
                float curAndTipy = eraseTipPoint.y - eraseCurPoint.y;

                if ((startAndTipx < 0 && curAndTipx < 0 && startAndTipy < 0 && curAndTipy < 0) || (startAndTipx > 0 && curAndTipx > 0 && startAndTipy > 0 && curAndTipy > 0) || (startAndTipx < 0 && curAndTipx < 0 && startAndTipy > 0 && curAndTipy > 0) || (startAndTipx > 0 && curAndTipx > 0 && startAndTipy < 0 && curAndTipy < 0))
                {
                    // The turning point becomes the new start, so the next swipe is measured from
                    // where the finger reversed.
                    eraseStartPoint = eraseCurPoint;
                    startBack = false;
                }
                else
                {
                    eraseTipPoint = eraseCurPoint;
                }
            }
            else       //取起始点往外扩散的第一个点
            {
                // The squared distance avoids a square root. For example, a move of 10 px in x and
                // 11 px in y gives 100 + 121 = 221, which is above 200, so it counts.
                float size = (eraseStartPoint.x - eraseCurPoint.x) * (eraseStartPoint.x - eraseCurPoint.x) + (eraseStartPoint.y - eraseCurPoint.y) * (eraseStartPoint.y - eraseCurPoint.y);
                if (size > ERASEDISTANCE)
                {
                    startBack = true;
                    tagEraseNum++;
                    // Once countToChange swipes have accumulated, the counter restarts and the mud
                    // advances by one image.
                    if (tagEraseNum >= countToChange)
                    {
                        tagEraseNum = 0;
                        curEraseCount++;
                        changeMudText();
                    }
                    // This check runs on every counted swipe, but it only fires once curEraseCount
                    // reaches the image count. endErase then clears StartEraseMud, which stops
                    // further touches from setting tag.
                    whetherEndErase();
                    eraseTipPoint = eraseCurPoint;
                }

            }
            tag = false;
        }

    }

    void Update()
    {
        eraseJudge();
    }
}
