/*
 * Drives the options panel. It switches between the settings view and one of two about views, and
 * toggles the music, sound and tutorial flags stored in GameRunningData's config. It also carries
 * those flags into audio volume, the tutorial manager and the on-icons. BindGameConfigSetting must
 * receive the config so that its change handlers call setMusicState, setSoundState and
 * setTutorialState; the Invoke_ toggles only recolor labels and write the config. Awake publishes
 * the instance in m_pIns and hooks the refresh tween to PopPackageLogic, and each OnEnable decides
 * whether the redeem button shows.
 */
using System;
using UnityEngine;

public class OptionPanelLogic : MonoBehaviour {
	public GameObject SystemSettings_Obj;
	public GameObject About_Obj;
    public GameObject AboutEgame_Obj;
    public UILabel nomalAboutVer_Lal;
    public UILabel EGameAboutVer_Lal;

    [SerializeField]
    private TweenScale refreshRoot;
    [SerializeField]
    private UISprite BG;

    public GameObject MusicOn;
	public GameObject SoundOn;
	public GameObject TutorialOn;
	public UILabel text_Sound;
	public UILabel text_Music;
	public UILabel text_Tutorial;
    [SerializeField]
    private GameObject redeemBtn;

	/// <summary>
	/// Label tint for an enabled option; disActiveColor marks a disabled one.
	/// </summary>
	Color activeColor = new Color(81f/255f, 71f/255f, 175f/255f);
	Color disActiveColor = new Color(58f/255f, 120f/255f, 202f/255f);

    public static OptionPanelLogic m_pIns = null;
    void Awake() {
        m_pIns = this;

        // Starting tints are fixed here, with sound and music shown enabled and tutorial disabled,
        // whatever the stored config holds until a toggle recolors them.
        text_Sound.color = activeColor;
		text_Music.color = activeColor;
		text_Tutorial.color = disActiveColor;

        // Set replaces any earlier onFinished handlers, so finishing the refresh tween only hands
        // its GameObject to PopPackageLogic.CallBack_RefreshUI.
        EventDelegate.Set(refreshRoot.onFinished, delegate() {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRoot.gameObject);
        });

        // Widens the background to match an 800-unit height at the screen's aspect ratio:
        // 1920x1080 gives 800/1080*1920 ≈ 1422.2, rounded to 1422.
        BG.width = Mathf.RoundToInt(800f / Screen.height * Screen.width);
    }

    public void SomeInit() {
		SystemSettings_Obj.SetActive(true);
		About_Obj.SetActive(false);
        AboutEgame_Obj.SetActive(false);
	}

	public void Invoke_About() {
		SystemSettings_Obj.SetActive(false);
        string curVer = "V" + PGNativeInterface.Instance.GetVersionName();
		// The separate about view is chosen only on the debug pay channel with m_bIsAloneEgame
		// set; every other case uses the normal view, and both show the same "V"-prefixed version
		// name.
		if(PGIAPManager.sharedInstance.payChannel == PayChannelType.ChannelDebug) {
            if (GameRunningData.m_pIns.m_bIsAloneEgame) {
                AboutEgame_Obj.SetActive(true);
                EGameAboutVer_Lal.SetText(curVer);
            } else {
                About_Obj.SetActive(true);
                nomalAboutVer_Lal.SetText(curVer);
            }
		} else {
            About_Obj.SetActive(true);
            nomalAboutVer_Lal.SetText(curVer);
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

	public void Invoke_CloseAout() {
		SomeInit();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

	public void Invoke_SetColorFalse() {
		text_Sound.color = disActiveColor;
		text_Music.color = disActiveColor;
		text_Tutorial.color = disActiveColor;
	}

	public void Invoke_EnableMusic() {
        // Flips the stored flag and recolors the label here; volume and MusicOn are applied by
        // setMusicState, which BindGameConfigSetting assigns to OnMusicStateChange.
        if (GameRunningData.m_pIns.GameConfigInfo.MusicState) {
            text_Music.color = disActiveColor;
            GameRunningData.m_pIns.GameConfigInfo.SetMusicState(false);
        } else {
            text_Music.color = activeColor;
            GameRunningData.m_pIns.GameConfigInfo.SetMusicState(true);
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

	public void Invoke_EnableSound() {
        if (GameRunningData.m_pIns.GameConfigInfo.SoundState) {
            text_Sound.color = disActiveColor;
            GameRunningData.m_pIns.GameConfigInfo.SetSoundState(false);
        } else {
            text_Sound.color = activeColor;
            GameRunningData.m_pIns.GameConfigInfo.SetSoundState(true);
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

	public void Invoke_EnableTutorial() {
        if (GameRunningData.m_pIns.GameConfigInfo.TutorialState) {
            text_Tutorial.color = disActiveColor;
            GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
        } else {
            text_Tutorial.color = activeColor;
            GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(true);
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

	/// <summary>
	/// Applies the current flags once, then assigns the three change handlers with =, replacing any
	/// handler already set on this config object.
	/// </summary>
	public void BindGameConfigSetting(SimpleGameConfigBase _gameConfigInfo) {
		// 读取/按键 后音乐音量设置
		setMusicState(_gameConfigInfo.MusicState);
        setSoundState(_gameConfigInfo.SoundState);
        setTutorialState(_gameConfigInfo.TutorialState);

		
        _gameConfigInfo.OnMusicStateChange = delegate(bool _musicState) {
			setMusicState(_musicState);
		};

		_gameConfigInfo.OnSoundStateChange = delegate(bool _soundState) {
			setSoundState(_soundState);
        };

        _gameConfigInfo.OnTutorialStateChange = delegate(bool _tutorialState) {
            setTutorialState(_tutorialState);
        };
    }

    private void setMusicState(bool _musicState) {
		// 按键 后音乐音量设置
		AudioManager.m_pIns.UpdateMusicVolume(_musicState ? 1f : 0f);
		MusicOn.SetActive(_musicState);
	}

	private void setSoundState(bool _soundState) {
		AudioManager.m_pIns.UpdateSoundVolume(_soundState ? 1f : 0f);
		SoundOn.SetActive(_soundState);
    }

    private void setTutorialState(bool _tutorialState) {
        // Writes the flag straight into TutorialManager, which initRedeemBtn reads back on the
        // next OnEnable.
        TutorialManager.m_pIns.m_Enable = _tutorialState;
        TutorialOn.SetActive(_tutorialState);
    }

    void OnEnable() {
        initRedeemBtn();
    }

    void initRedeemBtn() {
        // Shown only when TutorialManager exists and the tutorial is not still enabled with its
        // key node unfinished; e.g. tutorial off gives true, while tutorial on with FinishKeyNode
        // false gives false.
        bool isShow = TutorialManager.m_pIns != null && !(TutorialManager.m_pIns.m_Enable && !TutorialDialogManager.m_pIns.FinishKeyNode());
        redeemBtn.SetActive(isShow);
    }

    public void Invoke_OpenRedeemPanel() {
        PopPackageLogic.m_pIns.Invoke_OpenRedeemPanel();
    }

    public void Invoke_Return() {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
