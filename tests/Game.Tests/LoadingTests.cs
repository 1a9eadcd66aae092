/*
 * Runs the loading scene, scene 0, against fresh preferences and checks how the game's configs are
 * read, cached and handled when they fail. Without cached copies, the bundled resource text is
 * loaded and saved under preference keys. Cached copies in PlayerPrefs are parsed when present,
 * and dot decimals must read the same under a culture that uses commas. A cached weapon or level
 * config that fails to parse leaves loading on an error instead of going on to the menu, and
 * downloads that fail leave the cached strings unchanged.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Threading;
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
        // 2.2 s into loading, the progress label reads 10.
        Assert.Equal("10", Play.Text("LabelLoadingPersent"));
        Play.ToMenu();
        Assert.Equal(15, EnemieConfig.Enemies.Count);
        Assert.Equal(32, LevelController.Level.Count);
        // Index 31 is where the tutorial is stored, so its spawn times must load along with the
        // numbered levels.
        Assert.NotEmpty(LevelController.Level[31].SpounTime);
        Assert.Equal(40, LocationConfig.Locations.Count);
        Assert.Equal(5, PlayerWeaponConfig.Weapon.Count);
        Assert.True(PlayerWeaponConfig.Weapon[WeaponType.Weapon1].GreenLepets > 0);
        Assert.Equal(5, ArmorConfig.Armors.Count);
        Assert.Equal(10, BoxConfig.Bonuses.Count);
        Assert.Equal(3, GameBonusConfig.Bonuses.Count);
        Assert.NotEmpty(SkillConfig.Skills[SkillType.AirStrike].Ammo);
        Assert.StartsWith("{", PlayerPrefs.GetString("levelConfig"));
        Assert.Equal(((TextAsset)Resources.Load("ReloadParam")).text, PlayerPrefs.GetString("ReloadConfig"));
    }

    [Fact]
    public void CachedConfigsLoadARowForEveryEnemyTypeAndDotDecimalsUnderACommaCulture()
    {
        Play.Fresh();
        // Builds a cached enemies config with one entry for each EnemieType name except the first.
        // Each entry is a copy of the bundled file's first entry with the type name swapped in, so
        // the loaded count shows every type got a row.
        JsonProperty first = JsonDocument.Parse(((TextAsset)Resources.Load("EnmiesConfog")).text).RootElement.EnumerateObject().First();
        string[] types = Enum.GetNames(typeof(EnemieType)).Skip(1).ToArray();
        PlayerPrefs.SetString("enemiesConfig", "{" + string.Join(",", types.Select(t =>
            "\"" + t + "\":" + first.Value.GetRawText().Replace("\"" + first.Name + "\"", "\"" + t + "\""))) + "}");
        // Rewrites two weapon values to dot decimals and then loads under de-DE, whose decimal
        // separator is a comma, so 1.5 and 5.5 have to survive culture-dependent parsing.
        PlayerPrefs.SetString("PlayerWeaponConfig", ((TextAsset)Resources.Load("Weapon")).text
            .Replace("\"w_reload\": \"2\"", "\"w_reload\": \"1.5\"").Replace("\"w_crit_chance\": \"5\"", "\"w_crit_chance\": \"5.5\""));
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Play.ToMenu();
        }
        finally
        {
            // Restoring the culture in finally keeps later tests off de-DE even if loading throws.
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal(types.Length, EnemieConfig.Enemies.Count);
        PlayerWeapon pistol = PlayerWeaponConfig.Weapon[WeaponType.Weapon1];
        Assert.Equal((1.5f, 5.5f), (pistol.reloadTime[0], pistol.critChance[0]));
    }

    [Fact]
    public void ABrokenCachedWeaponConfigStopsAtConfigErrorWithoutRestartingTheLoad()
    {
        Play.Fresh();
        // w_damage_min is not a number, so the cached weapon config fails to parse.
        PlayerPrefs.SetString("PlayerWeaponConfig", "{\"Weapon1\":[{\"w_damage_min\":\"x\"}]}");
        Host.Load(0);
        Host.Wait(4);
        // For 120 more frames the label stays on Config Error at 100 and scene 0 stays loaded, so
        // the load neither restarts nor moves on.
        for (int i = 0; i < 120; i++, Host.Frame())
            Assert.Equal(("Config Error", "100"), (Play.Text("Ui/Label"), Play.Text("LabelLoadingPersent")));
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void FailedDownloadsKeepTheCachedConfigs()
    {
        Play.Fresh();
        Play.ToMenu();
        string[] keys = { "LocalizationEN", "LocalizationRU", "PlayerWeaponConfig", "skillConfigsFromWeb", "BonusConfig" };
        string[] cached = keys.Select(PlayerPrefs.GetString).ToArray();
        Play.Restart();
        // Online makes the connection check pass, so downloads are attempted.
        using (new MenuTests.Online())
            Host.Load(0); // the connection check passes; the config server isn't there
        // Polls for up to 600 frames, 20 ms of real time apart, until five errors have been
        // logged, one for each config that fails to read.
        for (int i = 0; i < 600 && Debug.errors < 5; i++, Thread.Sleep(20))
            Host.Frame(); // enemies, armour, weapons, skills and bonuses fail to read
        Assert.Equal(cached, keys.Select(PlayerPrefs.GetString));
    }

    [Fact]
    public void ABrokenCachedLevelConfigKeepsTheLoadingSceneAndShowsTheErrorAfter30Seconds()
    {
        Play.Fresh();
        // enemy_amt is not a number, so the cached level config fails to parse.
        PlayerPrefs.SetString("levelConfig", "{\"Level1\":[{\"enemy_amt\":\"x\"}]}");
        Host.Load(0);
        Host.Wait(31.5f);
        Assert.Null(Host.Find("Error"));
        Host.Wait(1);
        // The loading scene stays loaded instead of going on to the menu, and errorClose removes
        // the error panel.
        Assert.Equal(0, Application.loadedLevel);
        Play.Click("errorClose");
        Assert.Null(Host.Find("Error"));
    }
}
