// The scenes Unity would load, built in code: each places the game's own components where their
// code expects them, wires the references between them and leaves the popups inactive until
// opened. Missing art stays a blank placeholder; nothing beyond what the code looks up.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Host.RegisterScene(0, Loading);
        Host.RegisterScene(1, Menu);
        Host.RegisterScene(2, Level);
    }

    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static UILabel Label(string name, Transform parent, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    static UIEventListener Button(string name, Transform parent, bool active = true)
    {
        return Add<UIEventListener>(name, parent, active);
    }

    /// <summary>Scene 0: the loading screen and the objects that live across scenes.</summary>
    static void Loading()
    {
        var root = Obj("Loading", null).transform;
        GameInfo info = root.gameObject.AddComponent<GameInfo>();
        info.Version = "1.0";
        info.Ui = Obj("Ui", root, false);
        info.Label = Label("Label", info.Ui.transform);
        info.LabelLoadingPersent = Label("LabelLoadingPersent", info.Ui.transform);
        info.LoadingSprite = Add<UISprite>("LoadingSprite", info.Ui.transform);
        info.Error = Obj("Error", root, false);
        info.errorClose = Button("errorClose", info.Error.transform);
        info.ErrorConnect = Obj("ErrorConnect", root, false);
        info.errorCloseConnect = Button("errorCloseConnect", info.ErrorConnect.transform);

        AudioManager audio = Add<AudioManager>("AudioManager", null);
        audio.Clips = new AudioClip[39];
        for (int i = 0; i < audio.Clips.Length; i++) audio.Clips[i] = new AudioClip { name = "clip" + i };
        Add<AdMobController>("AdMobController", null);
        Add<ChartboostEvents>("ChartboostEvents", null);
        Add<SaveBehaviour>("SaveBehaviour", null);
    }

    // Scene 1, the main menu: the headquarters screen (Base) with Play and Options, the map of five
    // locations (LevelSelecter) and the locations with six level markers each, the top and bottom
    // bars (InfoController), the shop, the skill shop, the bank, options with the dev switches, and
    // the shared popups, all inactive until opened. Fields the code reads are wired; the rest are the
    // serializer's blank placeholders. The three OnClick wirings stand for the scene's inspector
    // wiring of buttons no script registers (NGUI UIButton.onClick): Play and Options on the
    // headquarters and the dev popup lists' onChange.
    static void Menu()
    {
        Transform root = Obj("Menu", null).transform;
        mainMenuController main = Add<mainMenuController>("MainMenu", root);
        GameObject hq = Obj("Base", root);
        LevelSelecterController selecter = Add<LevelSelecterController>("LevelSelecter", root, false);
        Transform locations = Obj("Locations", root).transform;
        ShopController shop = Add<ShopController>("Shop", root, false);
        ShopSkillManager skill = Add<ShopSkillManager>("Skill", root, false);
        OptionsController options = Add<OptionsController>("Options", root, false);

        // The shared popups.
        main.Alert = Add<AlertBehaviour>("Alert", root);
        GameObject alert1 = main.Alert.AlertWindow1 = Obj("Alert1", main.Alert.transform, false);
        main.Alert.Label1 = Label("Label1", alert1.transform);
        main.Alert.Close1 = Button("Close1", alert1.transform);
        main.Alert.AlertWindow2 = Obj("Alert2", main.Alert.transform, false);
        main.Alert.Label2 = Label("Label2", main.Alert.AlertWindow2.transform);
        main.Alert.Close2 = Button("Close2", main.Alert.AlertWindow2.transform);
        main.EnergyBuyPopup = Add<EnergyBuyPopup>("EnergyBuyPopup", root, false).gameObject;
        Localized("Label", main.EnergyBuyPopup.transform, "EnergyBuy_Text");
        main.NotMoneyPopup = Add<NotMoneyPopup>("NotMoneyPopup", root, false);
        Localized("Label", main.NotMoneyPopup.transform, "NotMoney_Text");
        main.BonusPopup = Add<BonusPopuConfirm>("BonusPopuConfirm", root, false);

        // The bars, the bank, the information popup and the quit prompt.
        InfoController info = Add<InfoController>("Info", root);
        Transform it = info.transform;
        info.Money = Label("Money", it);
        info.Money.gameObject.AddComponent<MoneyAndStarBehaviour>();
        info.ShopObj = shop.gameObject;
        info.SkillObj = skill.gameObject;
        info.ExitRequest = Add<ExitRequest>("ExitRequest", it, false).gameObject;
        Localized("Label", info.ExitRequest.transform, "ExitRequest_Text");
        info.InfoEnergy = Obj("InfoEnergy", it, false);
        info.InfoMoney = Obj("InfoMoney", it, false);
        info.InfoPopup = info.InformationPopup = Obj("InformationPopup", it, false);
        info.InformationLabel = Label("InformationLabel", info.InformationPopup.transform);
        info.InformationClose = Button("InformationClose", info.InformationPopup.transform);
        info.InformationPopup.AddComponent<BaseController>().CloseButton = info.InformationClose;
        EnetgyBehaviour energy = Add<EnetgyBehaviour>("EnergyPopup", it, false);
        info.EnergyPopup = energy.gameObject;
        info.FreeButton = Free("FreeButton", it);
        info.FreeButtonLocation = Free("FreeButtonLocation", it);
        BankController bank = Add<BankController>("Bank", it, false);
        info.Bank = bank.gameObject;
        bank.Tutorial = Tutorial("TutorialBank", bank.transform);
        bank.AllertButton = info.FreeButton;
        bank.AllertButtonLocation = info.FreeButtonLocation;

        // The headquarters.
        UIEventListener play = Button("Play", hq.transform);
        Localized("Label", play.transform, "Ready");
        OnClick(play, () => { selecter.gameObject.SetActive(true); info.Show(selecter.gameObject); });
        UIEventListener optionsButton = Button("OptionsButton", hq.transform);
        Localized("Label", optionsButton.transform, "Options");
        OnClick(optionsButton, () => options.gameObject.SetActive(true));

        // The map: a card per location, its button (SceneSelecter opens the first, ItemN the Nth) and progress.
        selecter.Base = hq;
        selecter.Shop = shop.gameObject;
        selecter.Skill = skill.gameObject;
        selecter.Items = new System.Collections.Generic.List<UIEventListener>();
        selecter.LocationSelecter = new GameObject[5];
        for (int k = 0; k < 5; k++)
        {
            LocationItemBehaviour card = Add<LocationItemBehaviour>("Card_" + k, selecter.transform);
            card.StartLevel = k * 6 + 1;
            card.locationLevelStart = k * 6;
            card.LocationLEvelEnd = k * 6 + 6;
            selecter.Items.Add(Button(k == 0 ? "SceneSelecter" : "Item" + (k + 1), card.transform));
        }

        // The locations share one mission panel beside them and the bonus prefab.
        Transform mission = Add<TweenPosition>("MissionInfo", Obj("Panel", locations).transform, false).transform;
        info.MissionInfo = mission.gameObject;
        UIEventListener ready = Button("Ready", mission);
        Label("Label", ready.transform);
        UIEventListener tapTo = Button("TapToBonusLevel", mission), tapFrom = Button("TapFromBonusLevel", mission);
        GameObject energyInfo = Obj("EnergyInfo", mission);
        // The level whose win brings each unlock, by SelectorLevel's icon id (1 medkit ... 9 weapon 4).
        int[] bonusLevels = { 2, -1, 4, -1, 10, 11, 14, 19, 26 };
        var bonusPrefab = Add<BonusBehaviour>("Bonus", Obj("Prefabs", locations, false).transform);
        for (int k = 1; k <= 5; k++)
        {
            LocationController location = Add<LocationController>("Location" + k, locations, false);
            selecter.LocationSelecter[k - 1] = location.gameObject;
            location.LocationNumber = k;
            location.Base = hq;
            location.LocationSelecter = selecter.gameObject;
            location.MissionInfo = mission.GetComponent<TweenPosition>();
            location.readyButton = ready.gameObject;
            location.LevelLaunch = ready;
            location.TapToBonusLevel = tapTo;
            location.TapFromBonusLevel = tapFrom;
            location.LeftSprite = tapTo.GetComponent<UISprite>();
            location.RightSprite = tapFrom.GetComponent<UISprite>();
            location.EnergyInfo = energyInfo;
            location.EnergyInfoLabel = energyInfo.GetComponent<UILabel>();
            location.levelName = mission.FindChild("LevelName").GetComponent<UILabel>();
            location.Fuel = mission.FindChild("Fuel").gameObject;
            location.Revard = mission.FindChild("Revard").gameObject;
            location.OkSprite = mission.FindChild("OkSprite").gameObject;
            location.ButtonTweener = mission.FindChild("ButtonTweener").gameObject;
            location.Alert = main.Alert;
            location.Bonus = bonusPrefab.gameObject;
            location.Levels = new System.Collections.Generic.List<UIEventListener>();
            for (int n = (k - 1) * 6 + 1; n <= k * 6; n++)
            {
                UIEventListener level = Button("Level" + n, location.transform);
                SelectorLevel marker = level.gameObject.AddComponent<SelectorLevel>();
                marker.Label = Label("Label", level.transform, n.ToString());
                marker.needShowBonus = Array.IndexOf(bonusLevels, n) + 1;
                location.Levels.Add(level);
            }
            if (k == 1)
            {
                location.TutorialStep1 = Tutorial("TutorialStep1", location.transform);
                location.TutorialButton = Button("TutorialButton", location.TutorialStep1.transform);
                location.TutorialStep2 = Tutorial("TutorialStep2", location.transform);
                location.TutorialStep3 = Tutorial("TutorialStep3", location.transform);
            }
        }
        mission.FindChild("ButtonTweener").gameObject.AddComponent<ButtonEffectMAnager>();

        // The shop: weapons (a cell per weapon), armour rows, timed game bonuses and the player bonus.
        shop.weaponShop = Add<ShopWeaponController>("WeaponShop", shop.transform);
        Transform weapons = shop.weaponShop.transform;
        shop.weaponShop.WeaponCell = new UIEventListener[5];
        for (int i = 0; i < 5; i++)
        {
            UIEventListener cell = shop.weaponShop.WeaponCell[i] = Button("Cell_" + i, weapons);
            cell.gameObject.AddComponent<ShopWeaponScrollController>().Type = (WeaponType)i;
        }
        shop.weaponShop.UpgradeGrid = Add<ShopUpgradeParam>("UpgradeGrid", weapons);
        shop.weaponShop.UpgradeSelector = Add<ShopUpgradePopup>("UpgradeSelector", weapons, false).gameObject;
        shop.weaponShop.EquipButton = Button("EquipButton", weapons);
        shop.weaponShop.EquipText = Label("EquipText", shop.weaponShop.EquipButton.transform);
        shop.weaponShop.InfoObject = Add<ShopInfoPopup>("ShopInfoPopup", shop.transform, false).gameObject;
        shop.ArmorShop = Obj("ArmorShop", shop.transform, false);
        shop.ArmorScroll = Obj("ArmorScroll", shop.ArmorShop.transform);
        // The armour rows scroll by the arrows held down (SlideCursor over the scroll bar).
        SlideCursor slide = shop.ArmorShop.AddComponent<SlideCursor>();
        slide.LeftButton = Button("ArrowLeft", shop.ArmorShop.transform);
        slide.RightButton = Button("ArrowRight", shop.ArmorShop.transform);
        slide.Left = slide.LeftButton.GetComponent<UISprite>();
        slide.Right = slide.RightButton.GetComponent<UISprite>();
        slide.Scroll = Add<UIScrollBar>("ScrollBar", shop.ArmorShop.transform);
        slide.ScrollSpeed = 0.02f;
        shop.ArmorPopups = new ArmorController[5];
        for (int i = 0; i < 5; i++)
        {
            ArmorController armor = shop.ArmorPopups[i] = Add<ArmorController>("Armor" + (i + 1), shop.ArmorScroll.transform);
            armor.Type = (ArmorType)i;
            armor.BuyButton = Button("BuyButton", armor.transform);
            armor.EquipButton = Button("EquipButton", armor.transform, false);
            Label("Lock", armor.EquipButton.transform);
            armor.EquipButtonSprite = armor.EquipButton.GetComponent<UISprite>();
        }
        shop.BonusShop = Obj("BonusShop", shop.transform, false);
        for (int i = 0; i < 3; i++)
            Add<BonusButtonBehaviour>("Bonus" + i, shop.BonusShop.transform).BonusType = GameBonusEnum.Bonus0 + i;
        Add<BonusController>("PlayerBonus", shop.BonusShop.transform);

        // The skill shop: its rows sit two levels below the manager.
        Transform grid = Obj("Grid", skill.transform).transform;
        SkillType[] skills = { SkillType.AirStrike, SkillType.Angry, SkillType.Immortal, SkillType.Medkit };
        skill.items = skills.Select((type, id) =>
        {
            ShopSkillItem row = Add<ShopSkillItem>(type.ToString(), grid);
            row.Type = type;
            Set(row, "skillID", id);
            Add<ShopUpgradeParam>("SkillLevel", row.transform);
            return row;
        }).ToList();
        skill.SkillInfo = Obj("SkillInfo", skill.transform, false);
        skill.SkillInfoLabel = Label("SkillInfoLabel", skill.SkillInfo.transform);
        skill.InfoClose = Button("InfoClose", skill.SkillInfo.transform);

        // Options, with the difficulty list and the dev switches.
        Localized("Title", options.transform, "Options");
        options.EnButton = Button("EN", options.transform);
        options.RuButton = Button("RU", options.transform);
        options.EnSprite = options.EnButton.GetComponent<UISprite>();
        options.RuSprite = options.RuButton.GetComponent<UISprite>();
        UIPopupList hard = Add<UIPopupList>("HardLevel", options.transform);
        hard.items.AddRange(new[] { "Easy", "Normal", "Insane" });
        hard.gameObject.AddComponent<PopupHardLevel>();
        Transform dev = Obj("Dev", options.transform).transform;
        options.LevelsOpen = Button("LevelsOpen", dev);
        string[] devButtons = { "AddMoney", "AddDiamonds", "AddEnergy", "MinusEnergy", "AddFuel", "MinusFuel" };
        for (int i = 0; i < devButtons.Length; i++)
        {
            DevAddMoneyButton add = Add<DevAddMoneyButton>(devButtons[i], dev);
            add.isRealMoney = i == 1;
            add.isEnergy = i == 2;
            add.isEnergyMinus = i == 3;
            add.isAddFuel = i == 4;
            add.isMinusFuel = i == 5;
        }
        Add<DevAdsButton>("Ads", dev);
        for (int id = 1; id <= 9; id++)
        {
            TestBuildButton flag = Add<TestBuildButton>("Dev" + id, dev);
            flag.ID = id;
            flag.label = Label("label", flag.transform);
            flag.list = Add<UIPopupList>("list", flag.transform);
            flag.list.items.AddRange(new[] { "active", "not active" });
            EventDelegate.Add(flag.list.onChange, () => flag.ValueChange(UIPopupList.current.value));
        }
    }

    /// <summary>The scene's wiring of a button no script registers (NGUI UIButton.onClick).</summary>
    static void OnClick(UIEventListener button, Action action)
    {
        button.onClick += go => action();
    }

    static UILabel Localized(string name, Transform parent, string key)
    {
        UILabel label = Label(name, parent);
        label.gameObject.AddComponent<TextLocalization>().Text = key;
        return label;
    }

    /// <summary>A tutorial hint, hidden until its step comes; its text is the key of its name.</summary>
    static GameObject Tutorial(string name, Transform parent)
    {
        GameObject step = Obj(name, parent, false);
        Localized("Label", step.transform, name);
        return step;
    }

    /// <summary>A free-diamonds button (AllertButton) with its eight petals, hidden until offered.</summary>
    static GameObject Free(string name, Transform parent)
    {
        AllertButton free = Add<AllertButton>(name, parent, false);
        free.Button = free.gameObject.AddComponent<UIEventListener>();
        Set(free, "petals", Enumerable.Range(0, 8).Select(i => Add<UISprite>("Petal" + i, free.transform)).ToArray());
        return free.gameObject;
    }

    /// <summary>A private [SerializeField] value, as the scene file stores it.</summary>
    static void Set(object component, string field, object value)
    {
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }

    // Scene 2, the level: the camera, a background that takes missed taps (MissShoot), twelve enemy
    // spawn points and three box points (SpounPosition, each with the floating bar object its
    // EnemiesHealthBar looks up by number), the player (PlayerController, PlayerHealthBar), the HUD
    // (UiController, UiEfectController, ammo row, skill buttons, tagged bars and combo label), the
    // reload ring, the start countdown, and the popups (pause, options, last chance, result screen,
    // alert), inactive until opened. The tutorial panels are placed only for level 999.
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
        // The kill progress bar, empty until KillCurr sets it.
        (logic.LevelProgres = Add<UIProgressBar>("LevelProgres", logic.transform)).value = 0;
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

    // A spawn point: tap collider, the head (its OnClick wiring stands for the inspector's, as on
    // the menu's buttons: a tap there is SpounPosition's headshot), the models' holders, the
    // inactive box and the bar whose floating UI is "EnemiesBar" + the name past its
    // five-character prefix.
    static SpounPosition LvSpawn(string name, Transform parent, Transform bars, Vector3 position, int layer)
    {
        GameObject point = Obj(name, parent);
        point.transform.localPosition = position;
        point.AddComponent<BoxCollider2D>();
        SpounPosition spawn = point.AddComponent<SpounPosition>();
        spawn.Layer = layer;
        OnClick(Button("Head", point.transform), spawn.OnRaycastHitHeadshot); // the head's tap (a headshot)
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
