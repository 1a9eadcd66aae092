/*
 * Plays scene 2 as a new player reaches it from the menu, and checks each level behaviour by
 * driving taps, clicks and waited game time through the host. Enter resets the player, opens the
 * menu, marks the tutorial done, applies an optional setup to PlayerInfo, launches the level and
 * asserts that scene 2 loaded; Go then skips the start countdown. Enemy, Tap, Kill and Win build
 * on one another: Enemy polls the spawn points for a standing target, Kill taps it until its
 * health is gone, and Win keeps killing until the level reports a win. Die and Effect serve the
 * tests that check losing and the HUD's messages.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>Scene 2 as the program builds it, entered from the menu; one test per level job, then the rules they rest on.</summary>
[Collection("Engine")]
public class LevelTests
{
    /// <summary>A new player past the tutorial launches the level as the map's Ready does (LoadLevel pays the energy).</summary>
    static void Enter(int level, Action<PlayerInfo> setup = null)
    {
        // The setup callback runs after the menu is open and before LoadLevel, so its changes to
        // PlayerInfo are in place when the level starts.
        Play.Fresh();
        Play.ToMenu();
        PlayerInfo.Instance.TutorialLocationComplet = true;
        setup?.Invoke(PlayerInfo.Instance);
        mainMenuController.Instance.LoadLevel(level);
        Host.Wait(0.1f);
        Assert.Equal(2, Application.loadedLevel);
    }

    /// <summary>A double tap on the start prompt starts at once.</summary>
    static void Go()
    {
        Host.Click(Play.Find("Start/Tap"), true);
        Host.Frame();
    }

    /// <summary>
    /// Regular spawn points; the bonus-box points are read separately from spouwnBonus.
    /// </summary>
    static SpounPosition[] Points => EnemiesSpounController.Instance.spouwn;

    /// <summary>Waits for a standing enemy (at most 20 s) and returns its spawn point.</summary>
    static SpounPosition Enemy()
    {
        // Checks up to 600 frames. A point counts as standing when it is activated, alive and not
        // hidden, and the frame advances only after a full pass over the points finds none.
        for (int i = 0; i < 600; i++, Host.Frame())
            foreach (SpounPosition s in Points)
                if (s.isActivated && s._health > 0 && !s.isHide) return s;
        throw new Exception("no enemy");
    }

    static void Tap(GameObject go)
    {
        Host.Touch(go);
        Host.Frame();
        // Each tap is followed by a frame and 0.3 s of game time, so Kill's 40 taps span at least
        // 12 s of play.
        Host.Wait(0.3f);
    }

    static void Kill(SpounPosition s)
    {
        // Stops as soon as health is gone; if the enemy survives 40 taps, the failure names its
        // spawn point.
        for (int i = 0; i < 40 && s._health > 0; i++) Tap(s.gameObject);
        Assert.True(s._health <= 0, s.name + " still alive");
    }

    static void Win()
    {
        // At most 20 kills. Each pass asks Enemy for a new target, so enemies from later waves are
        // included, and the 3 s wait gives the win panel time to show.
        for (int i = 0; i < 20 && !LevelLogic.Instance.isWin; i++) Kill(Enemy());
        Host.Wait(3);
        Assert.Equal(LocalizationUI.Request("Victory"), Play.Text("Win/Victory"));
    }

    static void Die()
    {
        // With no armour and one health point, the next enemy hit kills. The loop gives that hit
        // up to 900 frames, and one further frame lets the death's UI appear.
        PlayerController.Instance.Armor = 0;
        PlayerController.Instance.Health = 1;
        for (int i = 0; i < 900 && PlayerController.Instance.Health > 0; i++) Host.Frame();
        Host.Frame();
    }

    /// <summary>
    /// The HUD label that shows reload results and skill refusals.
    /// </summary>
    static string Effect => Play.Text("Hud/Effects/ReloadText");

    [Fact]
    public void Job16_TheStartTapCountsDownFourSecondsAndADoubleTapStartsAtOnce()
    {
        Enter(1);
        Assert.Equal("Tap to start", Play.Text("Start/Label0"));
        // One click starts a four-second countdown that keeps the level paused. After 2 s the
        // third label shows 2, and after 4 s the level runs and the Start panel is gone.
        Play.Click("Start/Tap");
        Assert.Equal("4", Play.Text("Start/Label1"));
        Host.Wait(2);
        Assert.Equal("2", Play.Text("Start/Label3"));
        Assert.True(LevelLogic.Instance.isPause);
        Host.Wait(2);
        Assert.False(LevelLogic.Instance.isPause);
        Assert.Null(Host.Find("Start"));

        // A second entry checks that Go's double tap skips the countdown entirely.
        Enter(1);
        Go();
        Assert.False(LevelLogic.Instance.isPause);
        Assert.Null(Host.Find("Start"));
    }

    [Fact]
    public void Job17_TapsHitAndKillEnemiesWhoShootBackAndABackgroundTapIsAMiss()
    {
        Enter(1);
        Go();
        PlayerController player = PlayerController.Instance;
        SpounPosition enemy = Enemy();
        Tap(enemy.gameObject);
        // The health bar is named EnemiesBar followed by the spawn point's name from its sixth
        // character on.
        string bar = "EnemiesBar" + enemy.name.Substring(5);
        int damage = int.Parse(Play.Text(bar + "/BarDamage 0"));
        Assert.InRange(damage, 12, 32);
        // Damage is rolled from 12 to 32 against 30 health, and the radial label shows what is
        // left, floored at zero: a hit of 20 leaves 10, and a hit of 32 shows 0.
        Assert.Equal(Math.Max(0, 30 - damage).ToString(), Play.Text(bar + "/BarHealthRadial/Label"));
        // One body tap used one round of the clip, which holds 8 when full, as the reload test
        // shows.
        Assert.Equal(7, player.Ammo);
        Kill(enemy);
        Assert.Equal(1, LevelLogic.Instance.KillCurr);
        Assert.True(UiController.Instance.Score > 0);
        // The kill starts the score tween at once, but the score label only updates on the next
        // frame.
        Assert.True(Play.Find("Hud/Score/Sprite").GetComponent<TweenScale>().enabled); // the score tween plays
        Host.Frame();
        Assert.Equal(UiController.Instance.Score.ToString(), Play.Text("Hud/Score/Label"));

        int ammo = player.Ammo;
        // A background tap still fires a round but kills nothing.
        Tap(Play.Find("Background"));
        Assert.Equal(ammo - 1, player.Ammo);
        Assert.Equal(1, LevelLogic.Instance.KillCurr);

        // Left alone, the enemies aim, shoot and hide; the armour bar goes first. A live enemy
        // stays tappable throughout, also once a vulnerable window ends while it aims.
        bool aimed = false, hid = false, untappable = false;
        // Runs until the first hit reaches health, for up to 3000 frames. Across every point it
        // records whether any got the aim tint, any hid, or any was activated, past its activation
        // timer and alive but had its collider off.
        for (int i = 0; i < 3000 && player.Health == 100; i++, Host.Frame())
            foreach (SpounPosition s in Points)
            {
                aimed |= s.EnemiePart[0].material.color.g < 1; // the aim tint
                hid |= s.isActivated && s.isHide;
                untappable |= s.isActivated && !s.activationTimer && s._health > 0 && !s.GetComponent<BoxCollider2D>().enabled;
            }
        Assert.True(aimed);
        Assert.True(hid);
        Assert.False(untappable);
        // Health only drops once armour is gone, so by then armour is zero and its bar is empty.
        Assert.Equal(0, player.Armor);
        Assert.True(GameObject.FindGameObjectWithTag("PlayerHealthBar").GetComponent<UIProgressBar>().value < 1);
        Assert.Equal(0, GameObject.FindGameObjectWithTag("PlayerArmorBar").GetComponent<UIProgressBar>().value);
    }

    [Fact]
    public void AHeadTapIsOneHitCountedAsAHeadshot()
    {
        Enter(1);
        Go();
        SpounPosition enemy = Enemy();
        // A click on the Head child is a single hit: one damage number, one round used and one
        // headshot recorded. Health drops by the shown damage, just as it does for a body tap.
        Play.Click(enemy.name + "/Head");
        string bar = "EnemiesBar" + enemy.name.Substring(5);
        int damage = int.Parse(Play.Text(bar + "/BarDamage 0"));
        Assert.Equal(Math.Max(0, 30 - damage), enemy._health);
        Assert.Null(Host.Find(bar + "/BarDamage 1"));
        Assert.Equal(7, PlayerController.Instance.Ammo);
        Assert.Equal(1, PlayerInfo.Instance.AllHeadShot);
    }

    [Fact]
    public void ADamageNumberShownJustBeforeTheEnemyStandsUpStillFreesItsSlot()
    {
        Enter(7); // its third wave's snipers peek through a 4 s countdown
        Go();
        SpounPosition s = null;
        // Kills each standing enemy it finds, freeing wave slots, until some point is both
        // activated and still under its activation timer.
        for (int i = 0; i < 3000 && s == null; i++, Host.Frame())
        {
            s = Points.FirstOrDefault(p => p.activationTimer && p.isActivated);
            SpounPosition e = Points.FirstOrDefault(p => p.isActivated && !p.activationTimer && p._health > 0 && !p.isHide);
            if (s == null && e != null) Host.Touch(e.gameObject);
        }
        // 3.6 s into the 4 s countdown, a tap on the not-yet-standing enemy still shows a damage
        // number in slot 0.
        Host.Wait(3.6f);
        Host.Touch(s.gameObject);
        Host.Frame();
        string bar = "EnemiesBar" + s.name.Substring(5);
        Assert.NotNull(Host.Find(bar + "/BarDamage 0"));
        Host.Wait(1); // stands up meanwhile
        Assert.False(s.activationTimer);
        // Once it has stood up, a second tap reuses slot 0 instead of opening slot 1, so the
        // earlier number freed its slot.
        Host.Touch(s.gameObject);
        Host.Frame();
        Assert.NotNull(Host.Find(bar + "/BarDamage 0"));
        Assert.Null(Host.Find(bar + "/BarDamage 1"));
    }

    [Fact]
    public void WavesKeepToTheLevelsLimitOfEnemiesAndBoxWavesGiveMedkits()
    {
        Enter(1);
        Go();
        int most = 0;
        // Over 600 frames, the count of points that are active or counting down reaches the
        // level's limit and never goes above it.
        for (int i = 0; i < 600; i++, Host.Frame())
            most = Math.Max(most, Points.Count(s => s.isActivated || s.activationTimer));
        Assert.Equal(2, most); // limit_enemy of level 1

        Enter(8);
        Go();
        SpounPosition box = null;
        // Level 8 puts a bonus box among the bonus points within 900 frames, and killing that box
        // gives one medkit item.
        for (int i = 0; i < 900 && box == null; i++, Host.Frame())
            box = EnemiesSpounController.Instance.spouwnBonus.FirstOrDefault(s => s.isBonus);
        Assert.NotNull(box);
        Kill(box);
        Assert.Equal(1, UiController.Instance.MedKitItem);
    }

    [Fact]
    public void Job18_ReloadTheRingJudgesThePetalForGreenOrangeAndWhite()
    {
        Enter(1);
        Go();
        Play.Click("Hud/Reload");
        // Reloading with a full clip only shows this message.
        Assert.Equal("Clip is full", Effect);
        var ring = PlayerController.Instance.ReloadGame;
        // Traced through both arrays: state 3 scores 50 with "Perfect reload", state 2 scores 25
        // with "Reloaded", and state 1 scores -100 with "Reload failed".
        int[] score = { 50, -100, 25 }; // by state % 3
        foreach (int state in new[] { 3, 2, 1 })
        {
            // One background shot first removes a round, so this reload is not refused as "Clip is
            // full".
            Tap(Play.Find("Background"));
            UiController.Instance.killsAll = 500;
            Play.Click("Hud/Reload");
            Assert.True(ring.gameObject.activeSelf);
            int before = UiController.Instance.reloadAll;
            bool judged = false;
            for (int i = 0; i < 60 && !judged; i++, Host.Frame())
            {
                // The lit petal is the one whose sprite name ends in _effect. The ring has 24
                // petals, so the next index wraps from 23 to 0.
                int lit = ring.petals.FindIndex(p => p.spriteName.EndsWith("_effect"));
                if (lit >= 0 && ring.petalsState[lit] == state && ring.petalsState[(lit + 1) % 24] != state) // the lit petal counts, not the next
                {
                    Play.Click("Hud/Reload");
                    judged = true;
                }
            }
            Assert.True(judged, "no petal " + state);
            Assert.Equal(score[state % 3] , UiController.Instance.reloadAll - before);
            Assert.Equal(new[] { "", "Reload failed", "Reloaded", "Perfect reload" }[state], Effect);
            // Only a perfect reload sets the advance-reload flag.
            Assert.Equal(state == 3, PlayerController.Instance.isAdvanceReload);
            // After a failed reload the ring stays up longer, so the test waits 4 s before
            // checking that the ring is closed and the clip holds 8.
            Host.Wait(state == 1 ? 4 : 0.5f);
            Assert.False(ring.gameObject.activeSelf);
            Assert.Equal(8, PlayerController.Instance.Ammo);
        }

        // An empty clip starts the reload by itself.
        for (int i = 0; i < 8; i++) Tap(Play.Find("Background"));
        Assert.True(PlayerController.Instance.isReloaded && ring.gameObject.activeSelf);
    }

    [Fact]
    public void Job19_SkillsNeedTheirUnlockAndCooldownOrTheFreeBonusAndTheMedkitHeals()
    {
        Enter(1);
        Go();
        // Without the unlocks, Angry is refused and not applied.
        Play.Click("Angry");
        Assert.Equal("Skill is not ready", Effect);
        Assert.False(PlayerController.Instance.IsAngry);

        Enter(1, p => p.AngryOpen = p.ImmortalOpen = p.AirStrikeOpen = true);
        Go();
        // With the skills unlocked, Angry is still refused after 44 s but works after 45.5 s, so
        // its first use is gated between those two times.
        Host.Wait(44);
        Play.Click("Angry");
        Assert.False(PlayerController.Instance.IsAngry);
        Host.Wait(1.5f);
        Play.Click("Angry");
        Assert.True(PlayerController.Instance.IsAngry);
        // After 15 s at least one live enemy remains for the air strike, and every target it marks
        // is dead 2.1 s later.
        Host.Wait(15);
        Assert.Contains(Points, s => s.isActivated && s._health > 0);
        Play.Click("AirStrike");
        Assert.True(LevelLogic.Instance.AirTargets.Count > 0);
        SpounPosition[] targets = LevelLogic.Instance.AirTargets.Cast<SpounPosition>().ToArray();
        Host.Wait(2.1f);
        Assert.All(targets, t => Assert.True(t._health <= 0));
        Play.Click("Immortal");
        Assert.True(PlayerController.Instance.IsImmortal);
        PlayerController.Instance.Health = 100;
        PlayerController.Instance.AdDamage(150, true);
        Assert.Equal(50, PlayerController.Instance.Health); // a hit of 150 is cut to 1 x 50

        // Bought in the shop (timers by GameBonusEnum), bonus 0 (add 4) gives each skill one free
        // use and bonus 2 two medkits; an expired bonus is cleared when the level starts.
        Enter(1, p =>
        {
            // Bonus 0 and bonus 2 run for two more hours, while bonus 1 ended an hour ago.
            // Starting the level therefore clears GameBonus2Activate, the flag that pairs with the
            // Bonus1 timer.
            p.GameBonus1Activate = p.GameBonus2Activate = p.GameBonus3Activate = true;
            p.GameBonusTimers[(int)GameBonusEnum.Bonus0] = p.GameBonusTimers[(int)GameBonusEnum.Bonus2] = DateTime.UtcNow.AddHours(2);
            p.GameBonusTimers[(int)GameBonusEnum.Bonus1] = DateTime.UtcNow.AddHours(-1);
        });
        Go();
        Assert.False(PlayerInfo.Instance.GameBonus2Activate);
        Play.Click("Angry");
        Assert.True(PlayerController.Instance.IsAngry);
        Host.Wait(1.5f);
        Play.Click("Immortal");
        Assert.True(PlayerController.Instance.IsImmortal);
        Host.Wait(1.5f);
        // The free use is spent once: a second Angry press 3 s after the first is refused.
        Play.Click("Angry");
        Assert.Equal("Skill is not ready", Effect);

        // The bonus gives two medkits. One medkit heals 30, taking health from 40 to 70, and on
        // the next frame the count label shows 1 and the heal number shows +30.
        Assert.Equal("2", Play.Text("Hud/MedKit/Count"));
        PlayerController.Instance.Health = 40;
        Play.Click("Hud/MedKit");
        Assert.Equal(70, PlayerController.Instance.Health);
        Host.Frame();
        Assert.Equal("1", Play.Text("Hud/MedKit/Count"));
        Assert.Equal("+30", Play.Text("Hud/Effects/Heal0"));
    }

    [Fact]
    public void Job20_PauseResumesByButtonOrEscapeOpensOptionsRestartsForEnergyAndLeaves()
    {
        Enter(1);
        Go();
        Play.Click("Hud/Pause");
        // Pausing stops time entirely, and the restart button shows an energy cost of 1.
        Assert.True(LevelLogic.Instance.isPause && Time.timeScale == 0);
        Assert.Equal("1", Play.Text("PauseMenu/Restart/Sprite/Label"));
        Play.Click("PauseMenu/Resume");
        Assert.False(LevelLogic.Instance.isPause);
        Assert.Equal(1, Time.timeScale);
        // Escape opens the pause menu. After Options is opened and closed, a second Escape closes
        // the menu and resumes play.
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.True(Play.Find("PauseMenu").activeSelf && Time.timeScale == 0);
        Play.Click("PauseMenu/OptionsButton");
        Play.Click("Options/SoundOff");
        Assert.False(PlayerInfo.Instance.PlaySound);
        Play.Click("Options/CloseButton");
        Assert.Null(Host.Find("Options"));
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.Null(Host.Find("PauseMenu"));
        Assert.False(LevelLogic.Instance.isPause);

        int energy = PlayerInfo.Instance.Energy;
        LevelLogic before = LevelLogic.Instance;
        Play.Click("Hud/Pause");
        // Restarting charges one energy and builds a new LevelLogic, with timeScale back at 1 even
        // though the pause had set it to 0.
        Play.Click("PauseMenu/Restart");
        Assert.Equal(energy - 1, PlayerInfo.Instance.Energy);
        Assert.NotSame(before, LevelLogic.Instance);
        Assert.Equal(1, Time.timeScale);

        Host.Frame();
        Play.Click("Hud/Pause");
        // Going to the main menu loads scene 1 and sets MainMenuNeedOpenLevel.
        Play.Click("PauseMenu/MainMenu");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(PlayerInfo.Instance.MainMenuNeedOpenLevel);

        Enter(999);
        Play.Click("Hud/Pause");
        Assert.Equal("1", Play.Text("PauseMenu/Restart/Sprite/Label")); // the tutorial's restart costs entry 30
    }

    [Fact]
    public void Job21_AWinPaysTheFirstClearRewardCountsUpSavesAndOpensTheNextLevel()
    {
        Enter(1);
        Go();
        Win();
        PlayerInfo p = PlayerInfo.Instance;
        // The total is the kill score plus 100 times ReturnPersentHealth, cut to an int: a score
        // of 400 with a return of 0.75 shows 475.
        int score = UiController.Instance.Score + (int)(100 * PlayerController.Instance.ReturnPersentHealth());
        Assert.Equal(score.ToString(), Play.Text("Win/AllScores/Label"));
        Assert.Equal(UiController.Instance.killsAll.ToString(), Play.Text("Win/Kills"));
        // A first clear pays 50 on top of the money picked up during the level.
        Assert.Equal(50 + UiController.Instance.Money, p.Money);
        Assert.Equal((50 + UiController.Instance.Money).ToString(), Play.Text("Win/Result/Revard1LAbel"));
        Assert.Equal(score, p.LevelBestScore[1]);
        Assert.Contains(1, p.LevelPass);
        Assert.Equal(2, p.CurrLevel);
        Assert.True(Play.Find("Win/BestResult").activeSelf);
        int money = p.Money;

        Play.Click("Win/MainMenu");
        Assert.Equal(1, Application.loadedLevel);
        Play.Click("Play");
        Play.Click("Level2");
        Assert.NotNull(Host.Find("Ready"));
        // After the restart, money and the passed level read back unchanged, which shows the win
        // was saved.
        Play.Restart();
        Assert.Equal(money, PlayerInfo.Instance.Money);
        Assert.Contains(1, PlayerInfo.Instance.LevelPass);
    }

    [Fact]
    public void AReplayedLevelPaysOnlyWhatWasPickedUpAndLevelWinsUnlockTheirRewards()
    {
        // The stored best score is set higher than this run can reach, so no best-result badge
        // shows and only the picked-up money is paid.
        Enter(1, p => p.LevelBestScore[1] = 100000);
        Go();
        Win();
        Assert.Equal(UiController.Instance.Money, PlayerInfo.Instance.Money);
        Assert.Null(Host.Find("Win/BestResult"));
        int energy = PlayerInfo.Instance.Energy;
        Play.Click("Win/Restart");
        Assert.Equal(energy - 1, PlayerInfo.Instance.Energy); // paid once
        // The win still advanced CurrLevel to 2, and restarting the level did not undo that.
        Assert.Equal(2, PlayerInfo.Instance.CurrLevel);

        Enter(2);
        Go();
        Win();
        // Winning level 2 unlocks medkits; winning level 4 unlocks the immortal skill, whose
        // sprite the win panel shows.
        Assert.True(PlayerInfo.Instance.MedKitOpen);
        Assert.Equal("50", Play.Text("Win/Combo")); // five kills, each within 10 s of the last
        Enter(4);
        Go();
        Win();
        Assert.True(PlayerInfo.Instance.ImmortalOpen);
        Assert.Equal("invulnerability_enabled", Play.Find("Win/BonusObj/BonusSprite").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void Job22_DeathOffersTheLastChanceForDiamondsAndASecondDeathLoses()
    {
        Enter(1, p => p.RealMoney = 300);
        Go();
        // Dying with diamonds pauses the level and opens a 10 s last chance. Reanimating costs 200
        // diamonds, taking 300 down to 100, and restores full health.
        Die();
        Assert.True(LevelLogic.Instance.isPause);
        Assert.Equal("10", Play.Text("LastChance/LastChanceTimerLable"));
        Play.Click("LastChance/Reanimate");
        Assert.Equal(100, PlayerInfo.Instance.RealMoney);
        Assert.Equal(100, PlayerController.Instance.Health);
        Assert.Null(Host.Find("LastChance"));
        // Play resumes 1.6 s later. A second death skips the offer and goes straight to Defeat
        // with one of four hints, spends no more diamonds and marks no level passed.
        Host.Wait(1.6f);
        Assert.False(LevelLogic.Instance.isPause);
        Die();
        Assert.Null(Host.Find("LastChance"));
        Host.Frame();
        Assert.Equal("Defeat", Play.Text("Win/Victory"));
        Assert.Contains(Play.Text("Win/HintLabel"), Enumerable.Range(1, 4).Select(i => LocalizationUI.Request("hint" + i)));
        Assert.Equal(100, PlayerInfo.Instance.RealMoney);
        Assert.DoesNotContain(1, PlayerInfo.Instance.LevelPass);
    }

    [Fact]
    public void WithoutDiamondsTheLastChanceOnlyAlertsAndRunsOutAfterTenSeconds()
    {
        Enter(1);
        Go();
        Die();
        // Without enough diamonds, Reanimate only raises the alert and health stays 0. When the 10
        // s timer runs out, the defeat screen replaces the offer.
        Play.Click("LastChance/Reanimate");
        Assert.Equal("Not enough diamonds", Play.Text("Alert/Alert1/Label"));
        Assert.Equal(0, PlayerController.Instance.Health);
        Host.Wait(10.5f);
        Assert.Equal("Defeat", Play.Text("Win/Victory"));
        Assert.Null(Host.Find("LastChance"));
    }

    [Fact]
    public void Job23_ANewPlayersFirstReadyIsTheTutorialWhoseWinIsStoredAsLevel31()
    {
        // This player has not done the tutorial, so Ready on level 1 starts it with CurrLevel 999,
        // followed by three intro pages.
        Play.Fresh();
        Play.ToMenu();
        Play.Click("Play");
        Play.Click("SceneSelecter");
        Play.Click("Level1");
        Play.Click("Ready");
        Host.Wait(0.1f);
        Assert.Equal(999, PlayerInfo.Instance.CurrLevel);
        Assert.Equal(LocalizationUI.Request("help_level_20"), Play.Text("Tutorial/Tutorial1"));
        Play.Click("Tutorial1/Next");
        Play.Click("Tutorial2/Next");
        Play.Click("Tutorial3/Next");
        Go();
        Host.Wait(4);
        // Each tutorial step freezes time until the player acts: first enemy 8, then the App
        // button and enemy 9, then the hiding enemy at point 4 before the last kill.
        Assert.True(Play.Find("Tutorial/FirstEnemieStep").activeSelf && Time.timeScale == 0);
        Assert.True(Points[8].isActivated);
        Tap(Points[8].gameObject); // one tap kills a tutorial enemy
        Assert.Equal(1, LevelLogic.Instance.KillCurr);
        Host.Wait(6);
        Assert.True(Play.Find("Tutorial/FirsAngryStep").activeSelf && Points[9].isActivated);
        Play.Click("Hud/App");
        Host.Wait(2.5f);
        Assert.True(Play.Find("Tutorial/FirstInveruable").activeSelf);
        Tap(Points[9].gameObject);
        Assert.Equal(2, LevelLogic.Instance.KillCurr);
        Host.Wait(5);
        Assert.True(Play.Find("Tutorial/FirstHide").activeSelf && Points[4].isActivated);
        Kill(Points[4]);
        PlayerController.Instance.AdDamage(500, true);
        Assert.Equal(100, PlayerController.Instance.Health); // no death in the tutorial
        Kill(Enemy());
        Host.Wait(3);
        Assert.Equal("Victory", Play.Text("Win/Victory"));
        // The tutorial win is stored as level 31, both passed and current, and the tutorial is
        // marked complete.
        Assert.Contains(31, PlayerInfo.Instance.LevelPass);
        Assert.Equal(31, PlayerInfo.Instance.CurrLevel);
        Assert.True(PlayerInfo.Instance.TutorialLocationComplet);
    }

    [Fact]
    public void Job25_ASignedInPlayersKillsAndBestScoreReachTheAchievementsAndLeaderboard()
    {
        Enter(1, p =>
        {
            ((UnityEngine.SocialPlatforms.Impl.LocalUser)Social.localUser).SetAuthenticated(true);
            p.AllKill = 49;
            p.LevelPass.AddRange(new[] { 2, 3, 4, 5, 6 });
        });
        Go();
        Win();
        var reports = ((PlayGamesPlatform)Social.Active).Reports;
        Assert.Contains("ACHIEVEMENT_ID_KILL_1: 100", reports);
        Assert.Contains("ACHIEVEMENT_LOCATION_1_ID: 100", reports);
        Assert.Contains("LEADERBOARD_ID: " + PlayerInfo.Instance.AllScore, reports);

        // Location 3 is levels 13 to 18: its first level won last completes it too.
        Enter(13, p =>
        {
            ((UnityEngine.SocialPlatforms.Impl.LocalUser)Social.localUser).SetAuthenticated(true);
            p.LevelPass.AddRange(new[] { 14, 15, 16, 17, 18 });
        });
        Go();
        // Setting KillCurr one short of NeedToKill lets a single kill finish level 13.
        LevelLogic.Instance.KillCurr = LevelLogic.Instance.NeedToKill - 1;
        Win();
        Assert.Contains("ACHIEVEMENT_LOCATION_3_ID: 100", ((PlayGamesPlatform)Social.Active).Reports);
    }

    [Fact]
    public void ArmourTakesHalfAHitItsOverflowCostsDoubleAndACritDoublesTheRoll()
    {
        Enter(10);
        Go();
        SpounPosition s = Enemy(); // Enemies3: life 60, armour 10
        // Half of 30, which is 15, goes at armour 10. The 5 beyond the armour costs double, so
        // health falls by 10 to 50, and the damage number shows 15 + 10 = 25.
        s.Damage(30);
        Assert.Equal(50, s._health);
        Host.Frame();
        Assert.Equal("25", Play.Text("EnemiesBar" + s.name.Substring(5) + "/BarDamage 0"));

        // Forcing the crit chance to 100 makes the next tap a crit. Doubling the 12 to 32 roll
        // removes 24 to 64 health.
        PlayerWeaponConfig.Weapon[WeaponType.Weapon1].critChance[0] = 100;
        Tap(s.gameObject);
        Assert.True(Play.Find("Hud/Effects/Crit").activeSelf);
        Assert.InRange(50 - s._health, 24, 64);

        // The player's armour alike: a shot through its last point carries the overflow into
        // health, and when that empties it the player dies: the last chance shows.
        PlayerController player = PlayerController.Instance;
        // One armour point and one health point: the next hit breaks through the armour, and its
        // overflow empties health.
        player.Armor = 1;
        player.Health = 1;
        for (int i = 0; i < 900 && player.Health > 0; i++) Host.Frame();
        Host.Frame();
        Assert.Equal(0, player.Health);
        Assert.Equal("10", Play.Text("LastChance/LastChanceTimerLable"));
    }
}
