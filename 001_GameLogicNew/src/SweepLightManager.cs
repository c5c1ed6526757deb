/*
 * Flashes the SweepLight objects one at a time in a repeating loop: a wait of WaitTime, then one
 * frame every ChangePicTime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SweepLightManager : MonoBehaviour {

    public GameObject[] SweepLight;

    public float ChangePicTime = 0.1f;
    public float WaitTime = 1f;
    private bool isStart;

	// Use this for initialization
	void Start () {
		for(int i = 0;i < SweepLight.Length;i ++)
        {
            SweepLight[i].SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
        // With five frames and the defaults: everything stays hidden for 1 s, then frames 0–4
        // appear at 0.1 s steps. The next tick hides all, resets picNumber and starts the wait
        // again. Each tick hides everything first, so at most one frame is visible.
        if(isStart)
        {
            m_Timer += Time.deltaTime;
            if(m_Timer >= ChangePicTime)
            {
                m_Timer = 0;
                allSetFalse();

                if(picNumber >= SweepLight.Length)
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

        if(!isStart)
        {
            m_HoldOnTimer += Time.deltaTime;
            if(m_HoldOnTimer >= WaitTime)
            {
                m_HoldOnTimer = 0;
                isStart = true;
            }
        }
	}

    float m_Timer;
    float m_HoldOnTimer;
    int picNumber;

    void allSetFalse()
    {
        for (int i = 0; i < SweepLight.Length; i++)
        {
            SweepLight[i].SetActive(false);
        }
    }
}
