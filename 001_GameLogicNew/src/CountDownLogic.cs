/*
 * Runs a resume countdown over a paused game. CountDownStart shows the mask and first sprite and
 * sets a four-second timer. Update ticks the timer only while GameUIController reports the game
 * paused. Once the timer drops below zero, CountDownEnd hides everything, unpauses the game and
 * resumes the role animation. Reset clears the same state without unpausing.
 */
using UnityEngine;

public class CountDownLogic : MonoBehaviour {
	public static CountDownLogic m_pIns;
	public UISprite[] CountDownSprite = new UISprite[4];
	public GameObject Mask;
	public static readonly float CountDownTime = 4;
	private float countDownTimer ;
	private bool needCountDown = false;
	private int nowNumber = 3;

    void Awake()
    {
        m_pIns = this;
    }

	// Use this for initialization
	void Start () {
		Init ();
	}
	
	public void Init(){
		for(int i=0;i<CountDownSprite.Length;i++){
			CountDownSprite[i].gameObject.SetActive(false);
		}
	}

	public void CountDownStart(){
		Mask.SetActive (true);
		countDownTimer = CountDownTime;
		needCountDown = true;
		CountDownSprite [0].gameObject.SetActive (true);
    }

    public void CountDownEnd()
    {
		countDownTimer = 0;
		nowNumber = 3;
		needCountDown = false;
		Init ();
		Mask.SetActive (false);
        GameUIController.m_pIns.PauseGame(false);
        RoleControl.m_pIns.ContinueAnim();
	}

	// Update is called once per frame
	void Update () {
		countDown ();
	}

    private void countDown()
    {
		if (GameUIController.m_pIns.m_PauseGame && needCountDown) {
			countDownTimer -= Time.deltaTime;
			// Sprites count down by index. nowNumber starts at 3, so at timer 3.98 ceil gives 4,
			// minus 1 equals 3, sprite 3 shows and nowNumber drops to 2. Sprites 2, 1 and 0 follow
			// as the timer falls to 3, 2 and 1.
			if (countDownTimer < 0) {
				CountDownEnd();
				
			}else if (Mathf.CeilToInt(countDownTimer)-1 == nowNumber) {
                Init();
				CountDownSprite [Mathf.CeilToInt(countDownTimer)-1].gameObject.SetActive (true);
				CountDownSprite [Mathf.CeilToInt(countDownTimer)-1].transform.GetComponent<TweenScale>().ResetToBeginning();
				CountDownSprite [Mathf.CeilToInt(countDownTimer)-1].transform.GetComponent<TweenScale>().PlayForward();
				nowNumber -= 1;
			}
		}
    }

	public void Reset(){
		countDownTimer = 0;
		nowNumber = 3;
		needCountDown = false;
		Init ();
		Mask.SetActive (false);
	}
}
