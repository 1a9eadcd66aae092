/*
 * Drives the menu scene end to end through Play and Host. Each test starts from a new temporary
 * PlayerPrefs file with cleared singletons, either directly or through Map and Location. It then
 * clicks objects by path, advances frames and asserts on PlayerInfo.Instance, label texts, the
 * popup stack and the recorded ad and purchase calls. The engine state is static, so the class
 * joins the non-parallel "Engine" collection. Online points the default web proxy at a loopback
 * listener that answers 200, so connection checks pass only inside its using block.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ChartboostSDK;
using UnityEngine;
using Xunit;

/// <summary>Scene 1 as the program builds it: one test per menu job, then the rules they rest on.</summary>
[Collection("Engine")]
public class MenuTests
{
    /// <summary>A new player on the map (Play on the headquarters).</summary>
    static PlayerInfo Map(Action<PlayerInfo> setup = null)
    {
        // Fresh makes a new prefs file and clears the static singletons, so nothing from an
        // earlier test carries over.
        Play.Fresh();
        // ToMenu waits six seconds in scene 0 and asserts scene 1, so setup below acts on the
        // PlayerInfo that scene has already built.
        Play.ToMenu();
        // Setup runs before Play is clicked, so the energy, passed levels or timers it sets are
        // what the map reads when it opens; a null setup is skipped.
        setup?.Invoke(PlayerInfo.Instance);
        Play.Click("Play");
        return PlayerInfo.Instance;
    }

    /// <summary>The map, then a location's card (0 SceneSelecter, k Itemk).</summary>
    static PlayerInfo Location(int card, Action<PlayerInfo> setup = null)
    {
        // Card 0 clicks "SceneSelecter" and card k clicks "Itemk", so Location(3) clicks "Item3".
        PlayerInfo p = Map(setup);
        Play.Click(card == 0 ? "SceneSelecter" : "Item" + card);
        // Play.Click already advances one frame; this second frame lets the location's per-frame
        // updates run before the caller asserts.
        Host.Frame();
        return p;
    }

    /// <summary>
    /// Unlike Play.Find, this returns false instead of failing the test, so it can also assert that
    /// an object is absent.
    /// </summary>
    static bool Shown(string path) => Host.Find(path) != null;

    /// <summary>
    /// UTC seconds since DateTime(0), the scale the tests use for NextEnergyTime and "FreeTime":
    /// now - 1300 means a moment 1300 seconds ago.
    /// </summary>
    static double Now => (DateTime.Now.ToUniversalTime() - new DateTime(0)).TotalSeconds;

    /// <summary>
    /// Play.Text fails the test when the object is not found, so reading Title, Information or
    /// Alert also asserts that the label is active.
    /// </summary>
    static string Title => Play.Text("Info/NameLabel");

    static string Information => Play.Text("Info/InformationPopup/InformationLabel");

    static string Alert => Play.Text("Alert/Alert1/Label1");

    /// <summary>
    /// Parses the stored English localization on every call, so expected texts track the config
    /// instead of being written into the tests.
    /// </summary>
    static string En(string key) => SimpleJSON.JSON.Parse(PlayerPrefs.GetString("LocalizationEN"))[key];

    /// <summary>No active menu label shows a missing key (null), nor the stand-in texts for one.</summary>
    static void LabelsReadKeys()
    {
        // Without an argument, GetComponentsInChildren returns only active labels; the label's
        // path is the failure message, so a bad key names its label.
        foreach (UILabel label in Play.Find("Menu").GetComponentsInChildren<UILabel>())
            Assert.True(label.text != null && label.text != "not config" && label.text != "в конфиге пусто", Host.PathOf(label.gameObject));
    }

    /// <summary>
    /// A connection for the test's duration: CheckForInternetConnection goes through a local proxy
    /// that answers every request with 200 (the configs were already read offline in scene 0).
    /// </summary>
    internal sealed class Online : IDisposable
    {
#pragma warning disable SYSLIB0014
        /// <summary>
        /// Kept so Dispose can put the previous default proxy back.
        /// </summary>
        readonly IWebProxy before = WebRequest.DefaultWebProxy;
        /// <summary>
        /// Port 0 lets the system pick a free loopback port, which is read back after Start.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public Online()
        {
            // The listener must be started before LocalEndpoint reports the chosen port.
            listener.Start();
            // Every WebRequest that uses the default proxy now reaches the listener instead of the
            // network.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            // Not awaited: Serve runs in the background until Dispose stops the listener.
            Task.Run(Serve);
        }

        public void Dispose()
        {
            // Restored first, so no new request is sent to a port that is about to close.
            WebRequest.DefaultWebProxy = before;
            // Stopping the listener makes the pending AcceptTcpClientAsync throw, which ends Serve
            // through its empty catch.
            listener.Stop();
        }
#pragma warning restore SYSLIB0014

        async Task Serve()
        {
            // One fixed reply for any method or URL. Content-Length matches the two body bytes,
            // and Connection: close fits the one-answer-per-connection loop.
            byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
            try
            {
                // Clients are served one at a time: each is read, answered and disposed before the
                // next accept.
                while (true)
                    using (TcpClient client = await listener.AcceptTcpClientAsync())
                    {
                        NetworkStream s = client.GetStream();
                        var buffer = new byte[4096];
                        string request = "";
                        // n starts at 1 so the first read happens, and the step appends the bytes
                        // just read. Reading stops at the blank line that ends the headers, or
                        // when ReadAsync returns 0 because the peer closed. Any request body is
                        // left unread.
                        for (int n = 1; n > 0 && !request.Contains("\r\n\r\n"); request += Encoding.ASCII.GetString(buffer, 0, n))
                            n = await s.ReadAsync(buffer, 0, buffer.Length);
                        // The same answer is sent whatever was read, even a request cut short by a
                        // closed connection.
                        await s.WriteAsync(answer, 0, answer.Length);
                    }
            }
            catch (Exception)
            {
            }
        }
    }

    [Fact]
    public void Job2_BarsShopSkillsBackHomeAndEscapeWalkThePopupStack()
    {
        Play.Fresh();
        Play.ToMenu();
        // The back button does not show on the root menu, before any popup is open.
        Assert.False(Shown("Info/BackButton"));
        Play.Click("Play");
        Assert.Equal("Map", Title);
        // Set after the map opened; the Frame lets the bars pick up 120, 7 and 3.
        PlayerInfo.Instance.Money = 120;
        PlayerInfo.Instance.RealMoney = 7;
        PlayerInfo.Instance.Fuel = 3;
        Host.Frame();
        Assert.Equal(new[] { "120", "7", "3" }, new[] { "Money", "RealMoney", "FuelLabel" }.Select(l => Play.Text("Info/" + l)));

        Play.Click("Info/ShopButton");
        Assert.True(Shown("Menu/Shop"));
        Assert.Equal("Shop", Title);
        // The skill button hides while the shop is on top and shows again once Back returns to the
        // map.
        Assert.False(Shown("Info/SkillButton"));
        Play.Click("Info/BackButton");
        Assert.False(Shown("Menu/Shop"));
        Assert.Equal("Map", Title);
        Assert.True(Shown("Info/SkillButton"));

        Play.Click("Info/SkillButton");
        Assert.Equal("Skills", Title);
        // Escape goes through the key handler, not a button, and needs a frame to take effect.
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.False(Shown("Menu/Skill"));
        Assert.Equal("Map", Title);
        // After the skills close, only the map remains on the stack.
        Assert.Single(InfoController.Instance.currPopup);
        LabelsReadKeys();

        // Back at the root closes the map; Escape there opens the quit prompt.
        Host.Key(KeyCode.Escape);
        // The short wait gives the Escape handler time to act.
        Host.Wait(0.05f);
        Assert.False(Shown("LevelSelecter") || Shown("ExitRequest"));
        Host.Key(KeyCode.Escape);
        Host.Wait(0.05f);
        // With the stack empty, the next Escape opens the quit prompt, whose text comes from the
        // config.
        Assert.Equal(En("ExitRequest_Text"), Play.Text("ExitRequest/Label"));
        Play.Click("ExitRequest/No");
        Assert.False(Shown("ExitRequest"));

        // After No, the locked level's failed interstitial doesn't quit the game.
        Play.Click("Play");
        Play.Click("SceneSelecter");
        // Level2 is locked for a new player, so this tap shows the alert together with an
        // interstitial.
        Host.Click(Play.Find("Level2"), true);
        Host.Frame();
        // Chartboost.Shown records each ad as its type and location; Last is the newest one.
        Assert.Equal("interstitial Default", Chartboost.Shown.Last());
        Assert.Equal(En("Level_NotComplet"), Alert);
        // The earlier No on the quit prompt must not leave a pending quit that this ad's result
        // would act on.
        Assert.False(Host.HasQuit);
        Play.Click("Info/HomeButton");
        // Home empties the whole stack at once and hides the map, the location, the bars and the
        // mission info.
        Assert.Empty(InfoController.Instance.currPopup);
        Assert.False(Shown("LevelSelecter") || Shown("Location1") || Shown("Info/Money") || Shown("MissionInfo"));
        Host.Key(KeyCode.Escape);
        Host.Frame();
        // From Home, the first Escape opens the quit prompt directly.
        Assert.True(Shown("ExitRequest"));
    }

    [Fact]
    public void Jobs3to5_LocationsShowLevelInfoLockedLevelsAlertAndReadyPaysEnergyForTheLevel()
    {
        // Card 0 is the first location, whose title is "Outskirts".
        PlayerInfo p = Location(0);
        Assert.Equal("Outskirts", Title);
        Assert.Equal(En("level_name_1"), Play.Text("MissionInfo/LevelName"));
        // A new player sees best score 0, reward 50 and an energy cost of 1 for level 1.
        Assert.Equal(new[] { "Best score", "0", "Reward", "50", "1", "Play" },
            new[] { "BestSCORE", "Score Numbers", "Reward", "Reward Numbers", "EnergyInfo", "Ready/Label" }.Select(l => Play.Text("MissionInfo/" + l)));
        Assert.True(Shown("Level1/selector"));
        // The first tutorial step shows because the player is new.
        Assert.True(Shown("Location1/TutorialStep1"));

        Play.Click("Level2");
        Assert.Equal(En("level_name_2"), Play.Text("MissionInfo/LevelName"));
        // Level2 can be selected to read its info, but Ready hides because level 1 is not passed;
        // the selector moves to Level2.
        Assert.False(Shown("MissionInfo/Ready"));
        Assert.True(Shown("Level2/selector") && !Shown("Level1/selector"));
        Host.Click(Play.Find("Level3"), true);
        Host.Frame();
        Assert.Equal(En("Level_NotComplet"), Alert);
        Assert.Contains("interstitial Default", Chartboost.Shown);
        // The bonus marker on Level2 opens the information popup with the level-open bonus text.
        Play.Click("Level2/BonusClick");
        Assert.Equal(En("LevelOpenBonus_1"), Information);
        LabelsReadKeys();
        Play.Click("InformationClose");

        Play.Click("Info/BackButton");
        Host.Frame();
        Assert.Equal("Map", Title);
        // Card Item2 opens "Harbor", whose first level is level 7.
        Play.Click("Item2");
        Host.Frame();
        Assert.Equal("Harbor", Title);
        Assert.Equal(En("level_name_7"), Play.Text("MissionInfo/LevelName"));
        Play.Click("Info/BackButton");
        Play.Click("Item5");
        Host.Frame();
        Assert.Equal("Fortress", Title);
        Play.Click("Info/BackButton");
        Play.Click("SceneSelecter");

        Play.Click("Level1");
        // Ready loads scene 2 and spends one point, leaving 7 of the 8 shown as the maximum, and
        // completes the level tutorial.
        Play.Click("Ready");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(7, p.Energy);
        Assert.True(p.TutorialLevelComplet);
        // The ten-second window allows for the time that passes before the check.
        Assert.InRange(NotificationMAnager.Scheduled[PlayerInfo.NOTIFI_ENERGY].delaySeconds, 4190, 4200);
    }

    [Fact]
    public void Job3_AfterALevelPlayOpensTheLocationOfTheCurrentLevelAndShowsTheAd()
    {
        Play.Fresh();
        Play.ToMenu();
        PlayerInfo p = PlayerInfo.Instance;
        // Progress is set before Host.Load(1) reloads the menu, so the scene reads these flags
        // when it starts.
        p.LevelPass.AddRange(new[] { 1, 2, 3, 4, 5, 6, 7 });
        p.CurrLevel = 8;
        p.TutorialLevelComplet = p.MainMenuNeedOpenLevel = p.needShowAds = true;
        Host.Load(1);
        Play.Click("Play");
        Host.Frame();
        // The open-level flag is used once and then cleared.
        Assert.False(p.MainMenuNeedOpenLevel);
        Assert.False(Shown("LevelSelecter"));
        // Level 8 belongs to Harbor, whose card begins at level 7, so the location opens there
        // directly instead of through the map.
        Assert.Equal("Harbor", Title);
        Assert.Equal(En("level_name_8"), Play.Text("MissionInfo/LevelName"));
        Assert.True(Shown("Level8/selector"));
        // The ad call is only recorded after a delay of about a second.
        Host.Wait(1.1f);
        Assert.Contains("display", AdMobAndroid.Calls);
    }

    [Fact]
    public void Job5_ShortEnergyOpensTheBuyPopupWhoseFailedVideoGivesTwoEnergy()
    {
        // A NextEnergyTime of 1e12 seconds is far in the future, so no energy comes back during
        // the test.
        PlayerInfo p = Location(0, q => { q.Energy = 0; q.NextEnergyTime = 1e12; q.TutorialLevelComplet = true; });
        Play.Click("Ready");
        // With no energy, Ready stays in scene 1 and opens the buy popup.
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(En("EnergyBuy_Text"), Play.Text("EnergyBuyPopup/Label"));
        Play.Click("EnergyBuyPopup/Buy");
        Assert.Equal(En("Internet_error"), Information);
        // Offline, Buy only reports the connection error and pays nothing.
        Assert.Equal(0, p.Energy);

        Play.Click("Ready");
        using (new Online())
            Play.Click("EnergyBuyPopup/Buy");
        Assert.False(Shown("EnergyBuyPopup"));
        Assert.Equal(new[] { "rewarded Home Screen", "interstitial Default" }, Chartboost.Shown);
        Assert.Equal(2, p.Energy);
        // The success notice appears after a short delay.
        Host.Wait(0.4f);
        Assert.Equal(En("Ads_successfully"), Information);
        Assert.Equal("2/8", Play.Text("EnergyPopup/EnergyLabel"));
    }

    [Fact]
    public void Job6_EnergyRegainsAPointPer600SecondsUpToTheMaxAndThePlusButtonAddsTwo()
    {
        double now = Now;
        // Points came due at now-1300, now-700 and now-100, so 3 becomes 6 and the next point is
        // due at now+500.
        PlayerInfo p = Location(0, q => { q.Energy = 3; q.NextEnergyTime = now - 1300; });
        Assert.Equal(6, p.Energy);
        Assert.InRange(p.NextEnergyTime - now, 495, 505);
        Assert.Equal("6/8", Play.Text("EnergyPopup/EnergyLabel"));
        Host.Frame();
        // The timer counts down to the next point: about 500 seconds shows as 08:20, dropping to
        // 07 minutes shortly after.
        Assert.Matches("^0[78]:[0-5][0-9]$", Play.Text("EnergyPopup/EnergyTimer"));
        Assert.InRange(NotificationMAnager.Scheduled[PlayerInfo.NOTIFI_ENERGY].delaySeconds, 4690, 4700);

        p.Energy = 7;
        // About eight overdue points would come due, but energy stops at the maximum of 8.
        p.NextEnergyTime = now - 5000;
        Host.Frame();
        Assert.Equal(8, p.Energy);
        Host.Frame();
        // The label updates one frame after the energy changes.
        Assert.Equal("8/8", Play.Text("EnergyPopup/EnergyLabel"));

        Play.Click("EnergyPopup/plusButton");
        // At full energy the plus button shows no ad.
        Assert.Empty(Chartboost.Shown);
        p.Energy = 7;
        p.NextEnergyTime = now + 600;
        Play.Click("EnergyPopup/plusButton");
        // Offline, plus only reports the connection error.
        Assert.Equal(En("Internet_error"), Information);
        using (new Online())
            Play.Click("EnergyPopup/plusButton");
        Assert.Equal(new[] { "rewarded Default", "interstitial Default" }, Chartboost.Shown);
        // Online, the gain of 2 from 7 would be 9, but it is capped at 8.
        Assert.Equal(8, p.Energy);

        p.Energy = 5;
        Host.Wait(1.1f);
        Chartboost.PlayAdsForTest(true);
        using (new Online())
            Play.Click("EnergyPopup/plusButton");
        Assert.Equal("rewarded Default", Chartboost.Shown.Last());
        Assert.Equal(7, p.Energy); // a watched video pays 2 (ChartboostEvents)
    }

    [Fact]
    public void Job7_ABonusLevelSearchPaysFuelCountsDownAndGetPaysTheBonus()
    {
        // Levels 1 to 5 passed plus a best score on 6 make Level6 a bonus search; fuel starts at
        // 3.
        PlayerInfo p = Location(0, q =>
        {
            q.LevelPass.AddRange(new[] { 1, 2, 3, 4, 5 });
            q.LevelBestScore[6] = 100;
            q.Fuel = 3;
            q.TutorialLevelComplet = true;
        });
        Play.Click("Level6");
        // A search shows a reward of 300 and needs 1 fuel.
        Assert.Equal(new[] { "Search", "300", "Need", "1", "Search" },
            new[] { "BestSCORE", "Score Numbers", "Reward", "Reward Numbers", "Ready/Label" }.Select(l => Play.Text("MissionInfo/" + l)));
        Play.Click("Ready");
        // Offline, the search refuses, with no timer and no fuel spent.
        Assert.Equal(En("Intertnet_error_search"), Information);
        Assert.False(p.BonusLevel1TimerActive);

        using (new Online())
            Play.Click("Ready");
        // The search spends the 1 fuel shown (3 to 2) and starts a timer of about five minutes.
        Assert.Equal(2, p.Fuel);
        Assert.True(p.BonusLevel1TimerActive && p.TutorialSearchComplet);
        Assert.InRange((p.Bonus1Timer - DateTime.Now).TotalSeconds, 240, 300);
        // The save is written at once, so the running timer outlives a restart.
        Assert.Contains("<BonusLevel1TimerActive>true", PlayerPrefs.GetString("Save"));
        Assert.False(Shown("MissionInfo/Ready"));
        Assert.Matches("^" + En("Search...") + "0[45]:[0-5][0-9]$", Play.Text("MissionInfo/ClockLabel"));

        // Moving the timer into the past ends the search when the level is reopened.
        p.Bonus1Timer = DateTime.Now.AddSeconds(-1);
        Play.Click("InformationClose");
        Play.Click("Info/BackButton");
        Play.Click("SceneSelecter");
        Play.Click("Level6");
        // A finished search turns the button into "Get".
        Assert.Equal("Get", Play.Text("MissionInfo/Ready/Label"));
        using (new Online())
            Play.Click("Ready");
        Assert.False(p.BonusLevel1TimerActive);
        Play.Click("Location1/Bonus(Clone)");
        // The spawned bonus pays the 300 shown as the reward, on a balance of 0.
        Assert.Equal(300, p.Money);
        Assert.False(Shown("Location1/Bonus(Clone)"));
    }

    [Fact]
    public void ASearchTimerCountsItsWholeDaysAsHoursOnTheCardAndTheLocation()
    {
        PlayerInfo p = Map(q => { q.LevelPass.AddRange(new[] { 1, 2, 3, 4, 5 }); q.LevelBestScore[6] = 1; });
        p.BonusLevel1TimerActive = true;
        // One day plus 0.9 seconds: the card shows 24 hours or, a moment later, 23, not a day
        // count.
        p.Bonus1Timer = DateTime.Now.AddDays(1).AddMilliseconds(900);
        Host.Frame();
        Host.Frame();
        Assert.Matches("^2[34]:[0-5][0-9]:[0-5][0-9]$", Play.Text("Card_0/BonusTimer"));
        Assert.False(Shown("Card_0/Alert"));

        p.Bonus1Timer = DateTime.Now.AddDays(2);
        Play.Click("SceneSelecter");
        Play.Click("Level6");
        Host.Frame();
        // Two days show as 47 hours on the location clock.
        Assert.Matches("^" + En("Search...") + "47:59:[0-5][0-9]$", Play.Text("MissionInfo/ClockLabel"));
    }

    [Fact]
    public void Job8_WeaponsAreBoughtUpgradedToStage5EquippedAndExplained()
    {
        PlayerInfo p = Map(q => q.Money = 5000);
        Play.Click("Info/ShopButton");
        Play.Click("Cell_1");
        // From 5000, the Shotgun costs 2000, leaving 3000.
        Assert.Equal("Cost: 2000", Play.Text("WeaponShop/UnlockLable"));
        Play.Click("WeaponShop/UnlockButton");
        Assert.True(p.WeaponBuy[1]);
        Assert.Equal(3000, p.Money);
        Assert.Equal("Bought: Shotgun", Alert);
        Play.Click("WeaponShop/EquipButton");
        // Equip sets both currWeapon and PlayerWeapon.
        Assert.Equal(WeaponType.Weapon2, p.currWeapon);
        Assert.Equal(WeaponType.Weapon2, p.PlayerWeapon);
        Assert.Equal("Equipped", Play.Text("EquipButton/EquipText"));

        Play.Click("Cell_0");
        for (int i = 0; i < 5; i++) Play.Click("WeaponShop/UpgradeButton");
        Assert.Equal(5, p.Weapons[0]);
        // Five upgrades of the first weapon cost 2950 in all, leaving 50, and reach the maximum
        // stage of 5.
        Assert.Equal(50, p.Money);
        Assert.Equal("22 - 26", Play.Text("WeaponShop/Damage"));
        // At stage 5 the upgrade button gives way to the max marker.
        Assert.True(Shown("WeaponShop/MaxUpgrade"));
        Assert.False(Shown("WeaponShop/UpgradeButton"));
        Play.Click("WeaponShop/InfoButton");
        Assert.Equal(En("Weapon1"), Play.Text("ShopInfoPopup/Label"));
        LabelsReadKeys();
    }

    [Fact]
    public void Jobs9to12_ArmourBonusesPlayerBonusSkillsAndTheNotEnoughMoneyPopup()
    {
        PlayerInfo p = Map(q => { q.Money = 1500; q.AirStrikeOpen = true; });
        Play.Click("Info/ShopButton");
        Host.Frame();
        Play.Click("ArmorButton");
        Play.Click("Armor2/BuyButton");
        Assert.True(p.ArmorBuy[1]);
        // From 1500, Armor2 costs 1000, leaving 500.
        Assert.Equal(500, p.Money);
        Play.Click("Armor2/EquipButton");
        Assert.Equal(ArmorType.Armor2, p.CurrArmor);
        // Only the equipped armor reads "Equipped"; the others offer "Equip".
        Assert.Equal(new[] { "Equip", "Equipped" }, new[] { "Armor1", "Armor2" }.Select(a => Play.Text(a + "/EquipButton/Lock")));
        Play.Click("Armor4/BuyButton");
        // Armor4 costs more than the 500 left, so nothing is bought and the not-enough-money popup
        // opens.
        Assert.False(p.ArmorBuy[3]);
        Assert.True(Shown("NotMoneyPopup"));
        Play.Click("NotMoneyPopup/Buybutton");
        Assert.False(Shown("NotMoneyPopup"));
        // Its buy button closes that popup and, offline, shows the connection error.
        Assert.Equal(En("Intertnet_error_search"), Information);
        Play.Click("InformationClose");
        Assert.False(Shown("Info/InformationPopup"));

        Play.Click("BonusButton");
        // Bonus2 lasts 30 minutes, shown after the configured description text.
        Assert.Equal(En("bonus_timer_info") + "30", Play.Text("Bonus2/descriptionTime"));
        Play.Click("Bonus2/BuyButton");
        Assert.True(p.GameBonus3Activate);
        // Bonus2 costs 300, leaving 200, and sets GameBonus3Activate.
        Assert.Equal(200, p.Money);
        Assert.Equal(En("bonus_notice") + En("Bonus2"), Alert);
        Host.Frame();
        Assert.Matches("^00:(29|30):[0-5][0-9]$", Play.Text("Bonus2/timer"));
        // Setting the bonus end to now makes the next frame end it and bring the buy button back.
        p.GameBonusTimers[(int)GameBonusEnum.Bonus2] = DateTime.Now.ToUniversalTime();
        Host.Frame();
        Assert.False(p.GameBonus3Activate);
        Assert.True(Shown("Bonus2/BuyButton") && !Shown("Bonus2/timer"));
        Play.Click("PlayerBonus/ActivateButton");
        Assert.Equal("Undefined", Play.Text("BonusPopuConfirm/Name"));
        Play.Click("BonusPopuConfirm/CloseButton");
        Assert.False(Shown("BonusPopuConfirm"));

        Play.Click("Info/BackButton");
        Play.Click("Info/SkillButton");
        Host.Frame();
        Play.Click("Grid/AirStrike/Buy");
        // AirStrike level 1 costs the last 200; the price then shows 300 for the next level.
        Assert.Equal(1, p.Skills[0]);
        Assert.Equal(0, p.Money);
        Assert.Equal("300", Play.Text("Grid/AirStrike/Price"));
        Assert.Equal("Locked", Play.Text("Grid/Angry/Buy/Lock"));
        Play.Click("Grid/Angry/Buy");
        // A locked skill is not bought.
        Assert.Equal(0, p.Skills[1]);
        Play.Click("Grid/AirStrike/Buy");
        Assert.Equal(1, p.Skills[0]);
        // With 0 money the second AirStrike buy fails and opens the not-enough-money popup.
        Assert.True(Shown("NotMoneyPopup"));
        Play.Click("Grid/Medkit/InfoButton");
        Assert.Equal(En("MedkitInfo"), Play.Text("SkillInfo/SkillInfoLabel"));
        LabelsReadKeys();
    }

    [Fact]
    public void Jobs13and14_TheBankNeedsAConnectionPacksStayUnpaidAndFreeDiamondsStepUp()
    {
        PlayerInfo p = Map();
        Play.Click("Info/AddMonetButton");
        // Offline, the bank does not open and the connection error shows instead.
        Assert.False(Shown("Info/Bank"));
        Assert.Equal(En("Intertnet_error_search"), Information);

        using (new Online())
        {
            Play.Click("Info/AddMonetButton");
            Assert.Equal("Bank", Title);
            Assert.True(Shown("Bank/TutorialBank") && p.TutorialBankComplet);
            Play.Click("Bank/Item1");
            // A purchase is recorded as "pack_1" but pays nothing until a payment is made.
            Assert.Equal(new[] { "pack_1" }, IAP.Purchases);
            Assert.Equal(0, p.RealMoney);
            Assert.True(Shown("Bank/DeactivateAdsInfo"));
            // Only the next purchase is paid: Item4 gives 500 diamonds and 5000 money and turns
            // off the ads.
            IAP.PayNextPurchaseForTest();
            Play.Click("Bank/Item4");
            Assert.Equal(500, p.RealMoney);
            Assert.Equal(5000, p.Money);
            Assert.False(p.DevShowAds || Shown("Bank/DeactivateAdsInfo"));

            Play.Click("Bank/Item5");
            // The first free diamonds pay 5, then start a five-minute wait after which the next
            // gift pays 10.
            Assert.Equal(505, p.RealMoney);
            Assert.Equal(En("bank_free_money1"), Alert);
            Assert.Equal("0:04:59", Play.Text("Bank/FreeLabel"));
            Assert.Equal("10", Play.Text("Bank/FreeText"));
            Play.Click("Bank/Item5");
            Assert.Equal(505, p.RealMoney);
            // During the wait, a second tap pays nothing and shows an AdMob ad.
            Assert.Contains("display", AdMobAndroid.Calls);
            Play.Click("Info/BackButton");
            Assert.False(Shown("Info/Bank"));
            Assert.Equal("Map", Title);
        }
        // Outside the Online block, the bank refuses again.
        Play.Click("Info/AddMonetButton");
        Assert.False(Shown("Info/Bank"));
    }

    [Fact]
    public void Job14_FreeDiamondsFollowTheStepsAndRestartAfterADay()
    {
        double now = Now;
        // "FreeTime" is stored as a string of seconds on the same scale as Now; 10 seconds ago is
        // inside the day.
        PlayerInfo p = Map(q => { q.FreeDiamondCount = 3; PlayerPrefs.SetString("FreeTime", (now - 10).ToString()); });
        using (new Online())
        {
            Play.Click("Info/AddMonetButton");
            Play.Click("Bank/Item5");
            // At step 3 the gift pays 20 and the step rises to 4, with a wait of about 11 to 12
            // minutes.
            Assert.Equal(20, p.RealMoney);
            Assert.Equal(4, p.FreeDiamondCount);
            Assert.Matches("^0:1[12]:[0-5][0-9]$", Play.Text("Bank/FreeLabel"));

            // More than a day (86400 seconds) since the last gift resets the steps when the bank
            // reopens, so the next gift pays 5 again, making 25.
            PlayerPrefs.SetString("FreeTime", (now - 86401).ToString());
            Play.Click("Info/BackButton");
            Play.Click("Info/AddMonetButton");
            Assert.Equal(0, p.FreeDiamondCount);
            Play.Click("Bank/Item5");
            Assert.Equal(25, p.RealMoney);
        }
        Play.Click("Bank/Item5");
        // Offline, the tap reports the connection error and closes the bank.
        Assert.Equal(En("Intertnet_error_search"), Information);
        Assert.False(Shown("Info/Bank"));
    }

    [Fact]
    public void Job15_OptionsToggleAndSaveTheSettingsSwitchTheLanguageAndMusic()
    {
        Play.Fresh();
        Play.ToMenu();
        PlayerInfo p = PlayerInfo.Instance;
        Play.Click("OptionsButton");
        // A new player starts with sound on, so only the Off switches show.
        Assert.False(Shown("Options/SoundOn"));
        foreach (string off in new[] { "SoundOff", "MusicOff", "VibroOff", "DamageOff", "IndicatorOff" })
            Play.Click("Options/" + off);
        Assert.False(p.PlaySound || p.PlayMusic || p.PlayVibro || p.ShowEnemieDamage || p.ShowIndicator);
        // Each switch hides itself and shows its opposite.
        Assert.True(Shown("Options/SoundOn") && Shown("Options/DamageOn") && !Shown("Options/DamageOff"));
        AudioSource music = AudioManager.Instance.AudioFon;
        Assert.False(music.isPlaying);
        Play.Click("Options/MusicOn");
        // Turning music on plays the menu track through AudioFon.
        Assert.True(music.isPlaying && music.clip == AudioManager.Instance.Clips[AudioTags.menu_bg]);
        Play.Click("Options/MusicOff");
        Assert.False(music.isPlaying);
        Play.Click("Options/IndicatorInfo");
        Assert.Equal(En("OptionsHindIndicator"), Information);
        Play.Click("Options/HardLevel");
        // One click on the list leaves its value at "Easy".
        Assert.Equal("Easy", Play.Find("Options/HardLevel").GetComponent<UIPopupList>().value);

        Play.Click("RU");
        Assert.Equal(LanguageEnum.RU, p.Language);
        // Switching to RU relabels the open options and the menu behind them at once.
        Assert.Equal("Настройки", Play.Text("Options/Title"));
        Assert.Equal("Играть", Play.Text("Base/Play/Label"));
        Play.Click("Options/CloseButton");
        Assert.False(Shown("Options"));
        // Closing the options saves the settings.
        Assert.Contains("<PlayVibro>false</PlayVibro>", PlayerPrefs.GetString("Save"));
        Play.Click("Play");
        Assert.Equal("Карта", Title);
        LabelsReadKeys();
    }

    [Fact]
    public void Jobs23and26to29_TutorialStepsQuitDevSwitchesAndTheFreeButton()
    {
        PlayerInfo p = Location(0);
        Play.Click("TutorialButton");
        // The tutorial button moves from step 1 to step 2.
        Assert.False(Shown("Location1/TutorialStep1"));
        Assert.Equal(En("TutorialStep2"), Play.Text("TutorialStep2/Label"));
        Play.Click("Info/HomeButton");

        Play.Click("OptionsButton");
        foreach (string b in new[] { "AddMoney", "AddDiamonds", "AddFuel", "AddFuel", "MinusFuel", "MinusEnergy", "LevelsOpen" })
            Play.Click("Dev/" + b);
        // The totals after these seven clicks on a new player: 1000 money, 1000 diamonds, 1 fuel
        // and 7 energy.
        Assert.Equal(new[] { 1000, 1000, 1, 7 }, new[] { p.Money, p.RealMoney, p.Fuel, p.Energy });
        // LevelsOpen passes levels up to 40 and opens the skills.
        Assert.True(p.AirStrikeOpen && p.MedKitOpen && p.LevelPass.Contains(40));
        Play.Click("Dev/Ads/OffButton");
        Assert.False(p.DevShowAds);
        Assert.Equal("active", Play.Text("Dev1/label"));
        Play.Click("Dev1/list");
        // The Dev1 list switches to "not active" and clears DevBar.
        Assert.Equal("not active", Play.Text("Dev1/label"));
        Assert.False(p.DevBar);
        Play.Click("Options/CloseButton");

        // The free-diamonds button shows on a location once the tutorials are done and opens the bank.
        p.TutorialLocationComplet = p.TutorialLevelComplet = true;
        Play.Click("Play");
        Play.Click("SceneSelecter");
        Play.Click("Level1");
        Assert.True(Shown("Info/FreeButton") && Shown("Info/FreeButtonLocation"));
        Host.Wait(0.2f);
        // Petal1 takes its red sprite after a short wait.
        Assert.Equal("icon_free_red", Play.Find("FreeButton/Petal1").GetComponent<UISprite>().spriteName);
        using (new Online())
            Play.Click("Info/FreeButton");
        // Online, the free button opens the bank.
        Assert.True(Shown("Info/Bank"));

        Play.Click("Info/HomeButton");
        Host.Key(KeyCode.Escape);
        Host.Wait(0.05f);
        // With ads on, Yes shows an interstitial before the game quits.
        p.DevShowAds = true;
        using (new Online())
            Play.Click("ExitRequest/Yes");
        Assert.Equal("interstitial Default", Chartboost.Shown.Last());
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void ASecondStartContinuesTheSavedMoneyPurchasesEnergyAndSettings()
    {
        // From 3000, the Shotgun (2000) and Armor2 (1000) leave 0.
        PlayerInfo p = Map(q => q.Money = 3000);
        Play.Click("Info/ShopButton");
        Play.Click("Cell_1");
        Play.Click("WeaponShop/UnlockButton");
        Play.Click("ArmorButton");
        Play.Click("Armor2/BuyButton");
        Play.Click("Info/BackButton");
        Play.Click("Info/HomeButton");
        Play.Click("OptionsButton");
        Play.Click("Options/SoundOff");
        Play.Click("RU");
        Play.Click("Options/CloseButton");
        Play.Click("Play");
        Play.Click("SceneSelecter");
        Play.Click("Ready");
        Application.Quit();
        // Quit takes effect on the next frame.
        Host.Frame();

        // Restart reuses the same prefs file, so only what was saved can come back.
        Play.Restart();
        Play.ToMenu();
        p = PlayerInfo.Instance;
        Assert.Equal(0, p.Money);
        Assert.True(p.WeaponBuy[1] && p.ArmorBuy[1]);
        // The Ready before the quit spent one point, leaving 7.
        Assert.Equal(7, p.Energy);
        Assert.False(p.PlaySound);
        Assert.Equal(LanguageEnum.RU, p.Language);
        Play.Click("Play");
        Assert.Equal("Карта", Title);
    }

    [Fact]
    public void ThePopupStackPushesOncePerTapAndBackClosesTheShownEntryDownToAnEmptyStack()
    {
        Map();
        Play.Click("Info/ShopButton");
        // Each tap pushes one entry: the map and then the shop.
        Assert.Equal(new[] { "LevelSelecter", "Shop" }, InfoController.Instance.currPopup.Select(g => g.name));
        Play.Click("Info/BackButton");
        Assert.Single(InfoController.Instance.currPopup);
        Play.Click("Info/BackButton");
        // Back from the last entry closes the map, empties the stack and opens no quit prompt.
        Assert.False(Shown("LevelSelecter"));
        Assert.Empty(InfoController.Instance.currPopup);
        Assert.False(Shown("ExitRequest"));

        // A shop closed by its own Close stays on top, hidden: Back closes the location beneath it.
        Play.Click("Play");
        Play.Click("SceneSelecter");
        Play.Click("Info/ShopButton");
        // The shop's own Close hides it but leaves it on the stack.
        Play.Find("Menu/Shop").SendMessage("Close");
        Host.Frame();
        Play.Click("Info/BackButton");
        Host.Frame();
        // Back then closes the location beneath the hidden shop and returns to the map.
        Assert.False(Shown("Location1"));
        Assert.Equal("Map", Title);
    }

    [Fact]
    public void TheLockRuleOpensALevelOrCardOnceItsLockMissionIsPassed()
    {
        // Passed levels 1, 5 and 6, but not 2.
        Location(0, q => q.LevelPass.AddRange(new[] { 1, 5, 6 }));
        Play.Click("Level2");
        // Level2 opens because level 1 is passed, and Level3 stays locked because level 2 is not.
        Assert.True(Shown("MissionInfo/Ready"));
        Play.Click("Level3");
        Assert.False(Shown("MissionInfo/Ready"));
        Play.Click("Level6");
        Assert.True(Shown("MissionInfo/Ready"));
        // A passed level shows the completed icon, and a locked one shows the closed marker.
        Assert.Equal("icon_completed", Play.Find("Level6/Cursor").GetComponent<UISprite>().spriteName);
        Assert.Equal("marker-level_closed", Play.Find("Level3/MainIcon").GetComponent<UISprite>().spriteName);
        Play.Click("Info/BackButton");
        Host.Frame();
        // The first two cards are open and the third is locked.
        Assert.Equal(new[] { false, false, true }, new[] { 0, 1, 2 }.Select(k => Shown("Card_" + k + "/LockSprite")));
        Assert.Equal("50", Play.Text("Card_0/Progres"));
    }

    [Fact]
    public void ReadyFromFullEnergyStartsTheRefillCountdownAndTheSearchNeedsFuelAfterTheTutorialOne()
    {
        double now = Now;
        // At full energy, NextEnergyTime is an hour in the past; no fuel and no search tutorial
        // are set.
        PlayerInfo p = Location(0, q => { q.LevelPass.AddRange(new[] { 1, 2, 3, 4, 5 }); q.LevelBestScore[6] = 1; q.NextEnergyTime = now - 3600; });
        Play.Click("Level6");
        using (new Online())
        {
            Play.Click("Ready");
            Assert.True(p.BonusLevel1TimerActive && p.TutorialSearchComplet);
            // The first search is the tutorial one and costs no fuel, leaving 0.
            Assert.Equal(0, p.Fuel);
            // Clearing the timer lets the search be started again.
            p.BonusLevel1TimerActive = false;
            p.Bonus1Timer = new DateTime();
            Play.Click("Info/BackButton");
            Play.Click("SceneSelecter");
            Play.Click("Level6");
            Play.Click("Ready");
        }
        // The second search needs fuel, so it alerts and starts no timer.
        Assert.Equal(En("Alert_Not_Fuel"), Alert);
        Assert.False(p.BonusLevel1TimerActive);

        Play.Click("Level5");
        Play.Click("Ready");
        Assert.Equal(7, p.Energy);
        // Ready from full energy starts the countdown at now+600 instead of from the stale time an
        // hour ago.
        Assert.InRange(p.NextEnergyTime - now, 595, 605);
    }
}
