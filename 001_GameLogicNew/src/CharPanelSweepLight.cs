/*
 * Plays a sweep-light animation: each SweepLight object is shown in turn every ChangePicTime
 * seconds, then all stay hidden for WaitTime seconds before the next pass, with isStart switching
 * between the two timers.
 */
using UnityEngine;

public class CharPanelSweepLight : MonoBehaviour
{

    public GameObject[] SweepLight;
    public float ChangePicTime = 0.1f;
    public float WaitTime = 1f;
    /// <summary>
    /// Starts false, so the first pass begins only after WaitTime has elapsed.
    /// </summary>
    bool isStart = false;
    private float m_Timer = 0;
    private float m_HoldOnTimer = 0;
    int picNumber = 0;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < SweepLight.Length; i++)
        {
            SweepLight[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            m_Timer += Time.deltaTime;
            if (m_Timer >= ChangePicTime)
            {
                m_Timer = 0;
                allSetFalse();
                // One tick after the last object is shown, all are hidden and the pass ends; with
                // three objects and 0.1 s, a pass takes about 0.4 s.
                if (picNumber >= SweepLight.Length)
                {
                    isStart = false;
                    picNumber = 0;
                }
                else
                {
                    SweepLight[picNumber].SetActive(true);
                    picNumber++;
                }
            }
        }

        if (!isStart)
        {
            m_HoldOnTimer += Time.deltaTime;
            if (m_HoldOnTimer >= WaitTime)
            {
                m_HoldOnTimer = 0;
                isStart = true;
            }
        }
    }

    void allSetFalse()
    {
        for (int i = 0; i < SweepLight.Length; i++)
        {
            SweepLight[i].SetActive(false);
        }
    }
}
