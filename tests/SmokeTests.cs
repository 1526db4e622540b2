using Xunit;

public class SmokeTests : SceneTest
{
    [Fact]
    public void LaunchShowsMainMenu()
    {
        Assert.Equal(UIController.UIType.MainMenu, UI.ActiveUI);
        StartMatch();
        Assert.Equal(UIController.UIType.Game, UI.ActiveUI);
    }
}
