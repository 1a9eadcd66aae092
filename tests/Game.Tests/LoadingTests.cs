using UnityEngine;
using Xunit;

[Collection("Engine")]
public class LoadingTests
{
    [Fact]
    public void BundledConfigsLoadAndTheMenuOpens()
    {
        Play.Fresh();
        Host.Load(0);
        Host.Wait(2.2f);
        Assert.Equal("10", Play.Text("LabelLoadingPersent"));
        Play.ToMenu();
        Assert.Equal(15, EnemieConfig.Enemies.Count);
        Assert.Equal(32, LevelController.Level.Count);
        Assert.NotEmpty(LevelController.Level[31].SpounTime);
        Assert.Equal(40, LocationConfig.Locations.Count);
        Assert.Equal(5, PlayerWeaponConfig.Weapon.Count);
        Assert.True(PlayerWeaponConfig.Weapon[WeaponType.Weapon1].GreenLepets > 0);
        Assert.Equal(5, ArmorConfig.Armors.Count);
        Assert.Equal(10, BoxConfig.Bonuses.Count);
        Assert.Equal(3, GameBonusConfig.Bonuses.Count);
        Assert.NotEmpty(SkillConfig.Skills[SkillType.AirStrike].Ammo);
        Assert.StartsWith("{", PlayerPrefs.GetString("levelConfig"));
    }

    [Fact]
    public void ABrokenCachedLevelConfigKeepsTheLoadingSceneAndShowsTheErrorAfter30Seconds()
    {
        Play.Fresh();
        PlayerPrefs.SetString("levelConfig", "{\"Level1\":[{\"enemy_amt\":\"x\"}]}");
        Host.Load(0);
        Host.Wait(31.5f);
        Assert.Null(Host.Find("Error"));
        Host.Wait(1);
        Assert.Equal(0, Application.loadedLevel);
        Play.Click("errorClose");
        Assert.Null(Host.Find("Error"));
    }
}
