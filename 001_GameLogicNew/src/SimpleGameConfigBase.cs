using System;

/// <summary>
/// 游戏设置: music, sound and tutorial switches. Each Set method saves the switch at once under
/// its property name (1 on, 0 off, as GameRunningData reads it back) and calls its change handler.
/// </summary>
public class SimpleGameConfigBase
{
    public Action<bool> OnMusicStateChange = delegate(bool _musicState) { };
    public Action<bool> OnSoundStateChange = delegate(bool _soundState) { };
    public Action<bool> OnTutorialStateChange = delegate(bool _tutorialState) { };

    public SimpleGameConfigBase(bool _musicState, bool _soundState, bool _tutorialState)
    {
        MusicState = _musicState;
        SoundState = _soundState;
        TutorialState = _tutorialState;
    }

    public bool MusicState { get; private set; }

    public bool SoundState { get; private set; }

    public bool TutorialState { get; private set; }

    public void SetMusicState(bool _state)
    {
        MusicState = _state;
        save("MusicState", _state);
        OnMusicStateChange(_state);
    }

    public void SetSoundState(bool _state)
    {
        SoundState = _state;
        save("SoundState", _state);
        OnSoundStateChange(_state);
    }

    public void SetTutorialState(bool _state)
    {
        TutorialState = _state;
        save("TutorialState", _state);
        OnTutorialStateChange(_state);
    }

    private void save(string _name, bool _state)
    {
        LocalInfoLogic.m_pIns.SetInt(_name, _state ? 1 : 0);
    }
}
