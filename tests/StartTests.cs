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
}
