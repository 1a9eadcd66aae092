// Scene 1, the main menu: the headquarters screen (Base) with Play and Options, the map of five
// locations (LevelSelecter) and the locations with six level markers each, the top and bottom
// bars (InfoController), the shop, the skill shop, the bank, options with the dev switches, and
// the shared popups, all inactive until opened. Fields the code reads are wired; the rest are the
// serializer's blank placeholders. The three OnClick wirings stand for the scene's inspector
// wiring of buttons no script registers (NGUI UIButton.onClick): Play and Options on the
// headquarters and the dev popup lists' onChange.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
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

        // The map: a card per location, its button (SceneSelecter opens the first) and progress.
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
            selecter.Items.Add(Button(k == 0 ? "SceneSelecter" : "Item" + k, card.transform));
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
}
