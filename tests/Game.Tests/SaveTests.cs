using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SaveTests
{
    [Fact]
    public void MoneySurvivesAFreshStart()
    {
        Play.Fresh();
        PlayerInfo.Instance.Money = 1234;
        Host.Frame();
        Play.Restart();
        Assert.Equal(1234, PlayerInfo.Instance.Money);
    }

    [Fact]
    public void LocalizationReturnsAndCachesTextsAndFallsBackOnBadJson()
    {
        LocalizationUI.Localization = "{\"Ready\":\"Go\"}";
        Assert.Equal("Go", LocalizationUI.Request("Ready"));
        Assert.Equal("Go", LocalizationUI.Texts["Ready"]);
        LocalizationUI.Localization = "{";
        Assert.Equal("в конфиге пусто", LocalizationUI.Request("Ready"));
        Assert.Empty(LocalizationUI.Texts);
    }
}
