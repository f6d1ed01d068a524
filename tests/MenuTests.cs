using Xunit;

/// <summary>Issue 3: the start and the main menu's jobs.</summary>
public class MenuTests
{
    [Fact]
    public void BootOpensTheHomePanelWithThePlayersData()
    {
        var play = new Play().Run("wait 1", "show LoadCanvas", "wait 3", "show");
        Assert.Contains("LoadingText [Text \"33%\"]", play.Output);
        Assert.Contains("\"FucID\":6", play.Output);
        Assert.Contains("Scene loaded: Scenes/Game", play.Output);
        Assert.DoesNotContain("LoadCanvas", play.Shown);
        Assert.Contains("SaberPanel(Clone)", play.Shown);
        Assert.Contains("PlayerNameText [Text \"水果猎人\"]", play.Shown);
        Assert.Contains("GoldNumText [Text \"1000\"]", play.Shown);
        Assert.Contains("TitleTxt [Text \"果园飘香\"]", play.Shown);
        Assert.Contains("DailyTaskPanel(Clone) [CanvasGroup alpha=1 blocks=off]", play.Shown);
        Assert.Contains("clip=Bgm playing", play.Shown);
    }
}
