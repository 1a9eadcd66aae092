/*
 * Runs the game through the test host to check what survives a restart: money, energy refilled
 * after a long absence, and a weapon bought in the shop. It also checks how localization lookups
 * cache texts and fall back on bad JSON.
 */
using System;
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
    public void EnergyAfterALongAbsenceFillsOnlyToTheMaxAndAWeaponUpgradeIsSaved()
    {
        Play.Fresh();
        Play.ToMenu();
        PlayerInfo p = PlayerInfo.Instance;
        p.Energy = 3;
        // Seconds since year one in UTC, less a day, so the next refill is a day overdue; even so,
        // energy starting from 3 stops at 8.
        p.NextEnergyTime = (DateTime.Now.ToUniversalTime() - new DateTime(0)).TotalSeconds - 86400;
        p.CheckEnergy();
        Assert.Equal(8, p.Energy);
        p.Money = 1000;
        Play.Click("Play");
        Play.Click("Info/ShopButton");
        Play.Click("Cell_0");
        Play.Click("WeaponShop/UpgradeButton");
        Play.Restart();
        // The upgrade takes 150 of the 1000 and sets the first weapon entry to 1.
        Assert.Equal((8, 850, 1), (PlayerInfo.Instance.Energy, PlayerInfo.Instance.Money, PlayerInfo.Instance.Weapons[0]));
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
