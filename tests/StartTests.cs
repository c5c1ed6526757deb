using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsToItsInitPanel()
    {
        GameSession.Start();
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.True(InitPanelLogic.m_pIns.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheSavesAreLoadedBeforeTheOtherScriptsStart()
    {
        // The character panel that PopPackageLogic.Start brings up asks whether every hero is unlocked: before
        // the saves were loaded, no hero was known, the answer was yes, and it was saved for good.
        GameSession.Start();
        GameSession.Start(keepSaves: true);
        Assert.Equal("false", LocalInfoLogic.m_pIns.GetString("SuperRoleFlag", "false"));
    }

    [Fact]
    public void TheFirstEntryOfADayStartsTheDaysBestScoreAndShareAwardAgain()
    {
        GameSession.Start();
        GameSession.Start(keepSaves: true);   // past the first start's tutorial
        LocalInfoLogic.m_pIns.SetInt("TodayGameScore", 500);
        LocalInfoLogic.m_pIns.SetInt("TodayShareAwardGet", 1);
        LocalInfoLogic.m_pIns.SetString("DailyLogDate", "2000-01-01");
        GameSession.Play("call InitPanelLogic.Invoke_CharacterPanel", "frames 5");
        Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("TodayGameScore", 0));
        Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("TodayShareAwardGet", 0));
        GameSession.Play("key Escape", "frames 5");
        LocalInfoLogic.m_pIns.SetInt("TodayShareAwardGet", 1);
        GameSession.Play("call InitPanelLogic.Invoke_CharacterPanel", "frames 5");
        Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("TodayShareAwardGet", 0));
    }
}
