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
}
