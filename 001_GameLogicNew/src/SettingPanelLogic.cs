/*
 * Settings panel that registers itself as the static instance in Awake and passes each music,
 * sound and tutorial toggle straight to the game config in GameRunningData.
 */
using UnityEngine;

public class SettingPanelLogic : MonoBehaviour {

    public static SettingPanelLogic m_pIns = null;


    private void Awake()
    {
        m_pIns = this;
    }

    public void Invoke_SetMusicState(bool _state)
    {
        GameRunningData.m_pIns.GameConfigInfo.SetMusicState(_state);
    }

    public void Invoke_SetSoundState(bool _state)
    {
        GameRunningData.m_pIns.GameConfigInfo.SetSoundState(_state);
    }

    public void Invoke_SetTutorialState(bool _state)
    {
        GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(_state);
    }
}
