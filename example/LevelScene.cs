// Scene 2, the level: the camera, a background that takes missed taps (MissShoot), twelve enemy
// spawn points and three box points (SpounPosition, each with the floating bar object its
// EnemiesHealthBar looks up by number), the player (PlayerController, PlayerHealthBar), the HUD
// (UiController, UiEfectController, ammo row, skill buttons, tagged bars and combo label), the
// reload ring, the start countdown, and the popups (pause, options, last chance, result screen,
// alert), inactive until opened. The tutorial panels are placed only for level 999.
using UnityEngine;

public static partial class Scenes
{
    static void Level()
    {
        Camera cam = Add<Camera>("Main Camera", null);
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.gameObject.AddComponent<CameraSizeChange>().camera = cam;
        cam.gameObject.AddComponent<CameraSound>();

        // Behind the spawn points: a tap that hits no enemy lands here.
        BoxCollider2D background = Add<BoxCollider2D>("Background", null);
        background.size = new Vector2(40, 30);
        background.transform.localPosition = new Vector3(0, 0, 10);
        background.gameObject.AddComponent<MissShoot>();

        Transform hud = Obj("Hud", null).transform;
        UiController ui = hud.gameObject.AddComponent<UiController>();
        ui.MoneyLabel = LvCounter("Money", hud);
        ui.ScoreLabel = LvCounter("Score", hud);
        ui.PlayerAmmo = Label("Ammo", hud);
        ui.PlayerLife = Label("Life", hud);
        ui.MedKit = Button("MedKit", hud);
        ui.MedKit.gameObject.AddComponent<UISprite>();
        ui.MedKitText = Label("Count", ui.MedKit.transform);
        ui.Reload = Button("Reload", hud);
        ui.Reload.gameObject.AddComponent<UISprite>();
        ui.App = Button("App", hud);
        ui.AppSprite = ui.App.gameObject.AddComponent<UISprite>();
        ui.PauseButton = Button("Pause", hud);
        ui.PauseButtonReturn = Button("Resume", hud, false);
        UILabel series = Label("Combo", hud);
        series.tag = "SeriesKIll";
        LvBar("PlayerHealthBar", "PlayerHealthBar", hud);
        LvBar("PlayerArmorBar", "PlayerArmorBar", hud);
        GameObject crosshair = Obj("Crosshair", hud, false);
        // The dev info label (shown by PlayerInfoButton when DevUserInfo is on) lists the weapon's stats.
        ui.PlayerInfoLabel = Label("PlayerInfoLabel", hud);
        ui.PlayerInfoLabel.gameObject.AddComponent<PlayerDevPArams>();

        UiEfectController effects = Add<UiEfectController>("Effects", hud);
        effects.Reload = Add<UISprite>("Reloading", effects.transform, false);
        effects.ReloadGameText = Add<UILabel>("ReloadText", effects.transform, false);
        effects.Headshoot = Add<UILabel>("Headshot", effects.transform, false);
        effects.TweenerCrit = Obj("Crit", effects.transform, false);
        effects.MedKit = new UILabel[3];
        for (int i = 0; i < 3; i++) effects.MedKit[i] = Add<UILabel>("Heal" + i, effects.transform, false);

        // Found by its tag while the player wakes, which then hides it until a reload.
        Add<ReloadGameBehaviour>("ReloadGame", hud).tag = "ReloadGame";

        LevelLogic logic = Add<LevelLogic>("LevelLogic", null);
        logic.SpounBonus = Add<BonusSpounController>("BonusSpoun", logic.transform);
        EnemiesSpounController spawner = Add<EnemiesSpounController>("Enemies", null);
        Transform bars = Obj("EnemiesBars", null).transform;
        spawner.spouwn = new SpounPosition[12];
        for (int i = 0; i < spawner.spouwn.Length; i++)
            spawner.spouwn[i] = LvSpawn("Spoun" + i, spawner.transform, bars, new Vector3(-6 + i % 4 * 4, -3 + i / 4 * 2.5f, 0), i + 1);
        spawner.spouwnBonus = new SpounPosition[3];
        for (int i = 0; i < spawner.spouwnBonus.Length; i++)
            spawner.spouwnBonus[i] = LvSpawn("SpounBox" + i, spawner.transform, bars, new Vector3(-4 + i * 4, 5, 0), 20 + i);

        PlayerController player = Add<PlayerController>("Player", null);
        player.gameObject.AddComponent<PlayerHealthBar>();
        player.Weapons = new GameObject[5];
        for (int i = 0; i < 5; i++) player.Weapons[i] = Obj("Weapon" + (i + 1), player.transform);
        player.Armors = new GameObject[6];
        for (int i = 0; i < 6; i++) player.Armors[i] = Obj(i < 5 ? "Armor" + (i + 1) : "ArmorImmortal", player.transform, i < 5);
        player.Explosive = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            player.Explosive[i] = Obj("Explosion" + i, player.transform, false);
            player.Explosive[i].AddComponent<Deactivated>().TimeToDeactivate = 1f;
        }

        AmmoBehaviour ammo = Add<AmmoBehaviour>("AmmoRow", hud);
        ammo.Ammo = new UISprite[17];
        for (int i = 0; i < ammo.Ammo.Length; i++) ammo.Ammo[i] = Add<UISprite>("Round" + i, ammo.transform);

        foreach (SkillType type in new[] { SkillType.AirStrike, SkillType.Angry, SkillType.Immortal })
        {
            SkillButtonBehaviour skill = Add<SkillButtonBehaviour>(type.ToString(), hud);
            skill.Type = type;
            skill.EventListener = skill.gameObject.AddComponent<UIEventListener>();
            skill.FillSprite = skill.gameObject.AddComponent<UISprite>();
        }

        AlertBehaviour alert = Add<AlertBehaviour>("Alert", null);
        alert.AlertWindow1 = Obj("Alert1", alert.transform, false);
        alert.Label1 = Label("Label", alert.AlertWindow1.transform);
        alert.Close1 = Button("Close", alert.AlertWindow1.transform);

        GameObject tutorialStart = null;
        if (PlayerInfo.Instance.CurrLevel == 999) tutorialStart = LvTutorial();

        StartLevelClick start = Add<StartLevelClick>("Start", null);
        start.FirstClick = Button("Tap", start.transform);
        start.Crosshair = crosshair;
        start.Labels = new GameObject[6];
        start.Labels[0] = LvText("Label0", start.transform, "Level_TapToStart").gameObject;
        for (int i = 1; i < 6; i++) (start.Labels[i] = Label("Label" + i, start.transform, (5 - i).ToString()).gameObject).SetActive(false);
        if (tutorialStart != null) start.tutorial = tutorialStart;
        Label("Hint", start.transform).gameObject.AddComponent<LoadingHintController>();

        OptionsController options = Add<OptionsController>("Options", null, false);
        options.isLevel = true;
        LvText("Title", options.transform, "Options");
        options.EnButton = Button("EN", options.transform);
        options.RuButton = Button("RU", options.transform);

        PauseController pause = Add<PauseController>("PauseMenu", null, false);
        pause.RestartButton = Button("Restart", pause.transform);
        pause.MainMenuButton = Button("MainMenu", pause.transform);
        pause.OptionsButton = Button("OptionsButton", pause.transform);
        pause.ResumeButton = Button("Resume", pause.transform);
        pause.Alert = alert;
        pause.Options = options.gameObject;

        ReanimateController lastChance = Add<ReanimateController>("LastChance", null, false);
        Button("Reanimate", lastChance.transform);
        Button("Finish", lastChance.transform);
        lastChance.Alert = alert;

        UIWinController win = Add<UIWinController>("Win", null, false);
        win.restart = Button("Restart", win.transform);
        win.mainMenu = Button("MainMenu", win.transform);
        win.bestResult = Obj("BestResult", win.transform, false);
        win.FailResult = Obj("FailResult", win.transform, false);
        win.BonusObj = Obj("BonusObj", win.transform, false);
        win.BonusSprite = Add<UISprite>("BonusSprite", win.BonusObj.transform);
        win.Alert = alert;
        // The inspector wires its serialized status label to the title.
        Set(win, "statusLabel", Label("Victory", win.transform));

        ui.Menu = options.gameObject;
        ui.PauseObj = pause.gameObject;
        ui.ReanimateObj = lastChance.gameObject;
        ui.WinObj = win.gameObject;
    }

    // A HUD counter: the label and the "Sprite" beside it whose scale tween plays when it grows.
    static UILabel LvCounter(string name, Transform hud)
    {
        Transform counter = Obj(name, hud).transform;
        Add<TweenScale>("Sprite", counter).enabled = false;
        return Label("Label", counter);
    }

    // A player bar (found by tag and, for health, by name) with its effect bar "Foreground".
    static void LvBar(string name, string tag, Transform hud)
    {
        UIProgressBar bar = Add<UIProgressBar>(name, hud);
        bar.tag = tag;
        bar.foregroundWidget = Add<UISprite>("Fill", bar.transform);
        UIProgressBar effect = Add<UIProgressBar>("Foreground", bar.transform);
        effect.foregroundWidget = Add<UISprite>("Fill", effect.transform);
    }

    // A spawn point: tap collider, the models' holders, the inactive box and the bar whose
    // floating UI is "EnemiesBar" + the name past its five-character prefix.
    static SpounPosition LvSpawn(string name, Transform parent, Transform bars, Vector3 position, int layer)
    {
        GameObject point = Obj(name, parent);
        point.transform.localPosition = position;
        point.AddComponent<BoxCollider2D>();
        SpounPosition spawn = point.AddComponent<SpounPosition>();
        spawn.Layer = layer;
        // The models sort their meshes by the point's Layer (EEnemieLayer; GrenaderLayer for the grenader).
        foreach (string model in new[] { "Soldier", "Gunner", "Sniper" }) Obj(model, point.transform).AddComponent<EEnemieLayer>();
        Obj("Greanader", point.transform).AddComponent<GrenaderLayer>();
        Obj("Bonus", point.transform, false).transform.localPosition = new Vector3(0, 0, 0.5f);
        spawn.ScoreText = Add<HitScore>("ScoreText", point.transform).gameObject;
        EnemiesHealthBar bar = Add<EnemiesHealthBar>("Bar", point.transform);
        bar.barLabel = bar.barLabelBack = Add<UILabel>("Label", bar.transform, false); // replaced in its Start
        Transform floating = Obj("EnemiesBar" + name.Remove(0, 5), bars).transform;
        floating.localPosition = position;
        // Its seven floating damage numbers (DamageBarBehaviour), hidden until a hit.
        for (int i = 0; i < 7; i++) Add<UILabel>("BarDamage " + i, floating, false).gameObject.AddComponent<DamageBarBehaviour>();
        return spawn;
    }

    static UILabel LvText(string name, Transform parent, string key)
    {
        UILabel label = Label(name, parent, LocalizationUI.Request(key)); // shown until its TextLocalization starts
        label.gameObject.AddComponent<TextLocalization>().Text = key;
        return label;
    }

    // The tutorial (level 999): three intro panels, the tap-to-start panel (returned; the start
    // tap hides it) and the step panels the level opens as its enemies come.
    static GameObject LvTutorial()
    {
        TutorialBehaviour tutorial = Add<TutorialBehaviour>("Tutorial", null);
        Transform t = tutorial.transform;
        tutorial.Tutorial1 = LvText("Tutorial1", t, "help_level_20").gameObject;
        tutorial.TutorialButton1 = Button("Next", tutorial.Tutorial1.transform);
        tutorial.Tutorial2 = LvText("Tutorial2", t, "help_level_23").gameObject;
        tutorial.TutorialButton2 = Button("Next", tutorial.Tutorial2.transform);
        tutorial.Tutorial3 = LvText("Tutorial3", t, "help_level_24").gameObject;
        tutorial.TutorialButton3 = Button("Next", tutorial.Tutorial3.transform);
        tutorial.TapToStart = LvText("TapToStart", t, "Level_TapToStart").gameObject;
        tutorial.FirstEnemieStep = LvText("FirstEnemieStep", t, "help_level_21").gameObject;
        tutorial.FirsAngryStep = LvText("FirsAngryStep", t, "help_level_25").gameObject;
        tutorial.FirstInveruable = LvText("FirstInveruable", t, "help_level_26").gameObject;
        tutorial.FirstHide = LvText("FirstHide", t, "help_level_27").gameObject;
        tutorial.ReloadStep = LvText("ReloadStep", t, "help_level_22").gameObject;
        tutorial.DownButton = Obj("DownButton", t);
        foreach (Transform step in t)
            if (step.gameObject != tutorial.Tutorial1) step.gameObject.SetActive(false);
        return tutorial.TapToStart;
    }
}
