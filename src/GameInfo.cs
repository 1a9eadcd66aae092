/*
 * Drives the loading screen that fetches every game config, caches it and then opens scene 1.
 * Awake picks network or local mode, applies player and screen settings, and starts the two
 * localization loaders plus Active. After two seconds, Active shows the UI and starts the loader
 * chains: enemies then levels then AlmosDone, armor then box, weapon then reload, plus skill and
 * bonus, alongside a 30-second timer that shows the error panel. In network mode each loader
 * downloads its text, passes it to the matching config's Init and caches it in PlayerPrefs; in
 * local mode it reads that cache, seeding it from a bundled resource when empty. Flags set by the
 * loaders let AlmosDone either load scene 1 or, after a failed network pass, rerun Awake in local
 * mode.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameInfo : MonoBehaviour
{
    /// <summary>
    /// Copied into PlayerInfo by Awake; when false, Awake also forces the Dev toggles to their
    /// release values.
    /// </summary>
    public bool isDevVersion;
    public string Version;
    
    /// <summary>
    /// Remote sources, one per loader coroutine; each loader caches the downloaded body in
    /// PlayerPrefs under its own key, and local mode reads that key back.
    /// </summary>
    private string enemyConfigFromWeb = "http://files.example/SHOOTER_CONFIG/EnmiesConfog.json";
    private string levelConfigsFromWeb = "http://files.example/SHOOTER_CONFIG/LevelsConfig.json";
    private string armorConfigsFromWeb = "http://files.example/SHOOTER_CONFIG/Armor.json";
    private string skillConfigsFromWeb = "http://files.example/SHOOTER_CONFIG/Skills.json";
    private string weaponConfigsFromWeb = "http://files.example/SHOOTER_CONFIG/Weapon.json";
    private string EnLocalization = "http://files.example/SHOOTER_CONFIG/En.json";
    private string RuLocalization = "http://files.example/SHOOTER_CONFIG/Ru.json";
    private string boxConfigFromWeb = "http://files.example/SHOOTER_CONFIG/Box.json";
    private string bonusConfigFromWeb = "http://files.example/SHOOTER_CONFIG/Bonus.json";
    private string reloadConfigFromWeb = "http://files.example/SHOOTER_CONFIG/ReloadParam.json";

    /// <summary>
    /// enemyCheck, levelConfigCheck and weaponLoad are set only after the matching Init returns
    /// without throwing; AlmosDone reads them together with loadEn and loadRu to decide whether
    /// scene 1 loads.
    /// </summary>
    private bool enemyCheck;
    private bool levelConfigCheck;
    private bool level1Check;
    private bool weaponLoad;
    public UILabel Label;
    public UILabel LabelLoadingPersent;
    public UISprite LoadingSprite;
    public GameObject Error;
    public GameObject ErrorConnect;
    public UIEventListener errorClose;
    public UIEventListener errorCloseConnect;
    public string Localization;
    /// <summary>
    /// Chosen in Awake; when true, every loader reads the PlayerPrefs cache or a bundled Resources
    /// asset instead of the network.
    /// </summary>
    public bool LocalConfig;
    /// <summary>
    /// Set by AlmosDone after a failed network pass, so that its call to Awake takes the local
    /// branch without testing the connection again.
    /// </summary>
    public bool ErrorInternetLoad;
    public GameObject Ui;
    bool loadEn;
    bool loadRu;
        
    public string[] LoadingTextEn = new string[5]{
        "Prepear Resourses",
        "Read Config1",
        "Read Config2",
        "Almost Done",
        "Complet"
    };

    /// <summary>
    /// Keys that GetText passes to LocalizationUI.Request, one per loading stage, indexed 0 to 4.
    /// </summary>
    public string[] LoadingTextRu = new string[5]{
        "Loading_key_1",
        "Loading_key_2",
        "Loading_key_3",
        "Loading_key_4",
        "Loading_key_5"
    };

    /// <summary>
    /// Also re-entered from AlmosDone after a failed network load with ErrorInternetLoad set, so
    /// every step here must tolerate running a second time in the same scene instance.
    /// </summary>
    void Awake()
    {
        PlayerInfo.Instance.EnergyMax = 8;
        //для некоторых игроков перенесенных с первой версии игры
        if (!PlayerInfo.Instance.TutorialLevelComplet && PlayerInfo.Instance.LevelBestScore[1] > 0)
        {
            PlayerInfo.Instance.TutorialLocationComplet = true;
            PlayerInfo.Instance.TutorialBankComplet = true;
            PlayerInfo.Instance.TutorialShopComplet = true;
            PlayerInfo.Instance.TutorialSearchComplet = true;
            PlayerInfo.Instance.TutorialLevelCompletSecond = true;
        }


        // AutoRotation only turns among orientations whose autorotate flags are true, so these
        // flags must be set first to keep the game in either landscape direction.
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.orientation = ScreenOrientation.AutoRotation;



        // A rerun after a failed network pass goes local directly; otherwise having no connection
        // also selects local mode.
        if (ErrorInternetLoad)
        {
            LocalConfig = true;            
        }
        else if (!PlayerInfo.Instance.CheckForInternetConnection())
        {
            LocalConfig = true;
        }
        else
        {
            LocalConfig = false;
        }

        PlayerInfo.Instance.isDevVersion = isDevVersion;
        // Release values: DevBar is set true and each of the other listed Dev toggles is cleared.
        if (!isDevVersion)
        {
            PlayerInfo.Instance.DevBar = true;
            PlayerInfo.Instance.DevUserInfo = false;
            PlayerInfo.Instance.DevRespoun = false;

            PlayerInfo.Instance.DevBarReload = false;
            PlayerInfo.Instance.DevBarMoney = false;
            PlayerInfo.Instance.DevHealth = false;
            PlayerInfo.Instance.DevHeadShot = false;
            PlayerInfo.Instance.DevLevelProgress = false;
            PlayerInfo.Instance.DevPauseShadow = false;
        }
        PlayerInfo.Instance.Version = Version;
        PlayerInfo.Instance.MainMenuNeedOpenLevel = false;
        // The localization loaders start at once, while Active delays the rest by two seconds; all
        // of them branch on LocalConfig, so it must be set above before any starts.
        StartCoroutine(DownloadLocalizationConfigEn());
        StartCoroutine(DownloadLocalizationConfigRu());
        StartCoroutine(Active());

        for (int i = 0; i < 200; i++)
        {
            Debug.Log(UnityEngine.Random.Range(1, 10));
        }
    }

    IEnumerator Active()
    {
        // The two-second wait delays both showing Ui and starting the config loaders.
        yield return new WaitForSeconds(2);
        Ui.SetActive(true);
        StartCoroutine("StartRead");
        // ErrorConfig runs in parallel with the loader chains, and nothing in this class stops it
        // once started.
        StartCoroutine("ErrorConfig");
        // Four independent chains start together: armor then box, weapon then reload, skill, and
        // bonus; of these only the weapon chain sets a flag that AlmosDone checks.
        StartCoroutine(DownloadArmorConfig());
        StartCoroutine(DownloadWeaponConfig());
        StartCoroutine(DownloadSkillConfig());
        StartCoroutine(DownloadBonusConfig());        
    }

    void Start()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();
        // Both close buttons reload the current scene, which restarts loading from Awake on a
        // fresh instance.
        errorClose.onClick += (go) => { Application.LoadLevel(Application.loadedLevel); };
        errorCloseConnect.onClick += (go) => { Application.LoadLevel(Application.loadedLevel); };        
    }

    IEnumerator ErrorConfig()
    {
        // The Error panel appears 30 seconds after Active starts this, whether or not loading has
        // finished.
        yield return new WaitForSeconds(30);
        Error.SetActive(true);
    }


    IEnumerator StartRead()
    {
        // Stage 0 text at 10%; half a second later the enemy config starts the main chain that
        // ends in AlmosDone.
        Label.text = GetText(0);
        UpdateLoadingBar(10);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("DownloadEnemiesConfig");
    }

    IEnumerator AlmosDone()
    {
        // Reached only from DownloadLevelConfig, so enemy and level configs have already loaded;
        // the bar shows 100% and the final text before the flags are checked.
        Label.text = GetText(3);
        UpdateLoadingBar(100);
        yield return new WaitForSeconds(0.5f);
        Label.text = GetText(4);
        

        // Scene 1 loads only when all five flags are set; otherwise, after a network load, the
        // whole Awake sequence reruns in local mode, starting every coroutine again. A failed
        // local load stays here for the 30-second error panel.
        if (enemyCheck && levelConfigCheck && weaponLoad && loadEn && loadRu)
        {
            // The flags are read once at this point, so a weapon or localization load that
            // finishes later is counted as missing.
            Application.LoadLevel(1);
        }
        else
        {
            Label.text = "Config Error";
            if (!LocalConfig)
            {
                ErrorInternetLoad = true;
                Awake();
            }
        }
    }

    /// <summary>
    /// Started directly from Awake, so it runs during Active's two-second wait; loadEn is one of
    /// the five flags AlmosDone needs.
    /// </summary>
    IEnumerator DownloadLocalizationConfigEn()
    {
        if (!LocalConfig)
        {
            // A failed request leaves the cache and loadEn alone, so AlmosDone reruns the load
            // from the cache.
            WWW loadconfig = new WWW(EnLocalization);
            yield return loadconfig;
            if (!string.IsNullOrEmpty(loadconfig.error))
            {
                yield break;
            }
            // The text is cached whatever the player's language, so a later local pass has both
            // files; only the current language's text is handed to LocalizationUI.
            PlayerPrefs.SetString("LocalizationEN", loadconfig.text);
            if (PlayerInfo.Instance.Language == LanguageEnum.EN)
            {
                LocalizationUI.Localization = loadconfig.text;
            }
            loadEn = true;
        }
        else
        {
            // Local mode: the cached text is used when present; an empty cache is seeded from the
            // bundled En resource, and loadEn is set in both cases.
            string localStorage = PlayerPrefs.GetString("LocalizationEN");
            if (localStorage == string.Empty)
            {
                TextAsset file = (TextAsset)Resources.Load("En");
                PlayerPrefs.SetString("LocalizationEN", file.text);
                if (PlayerInfo.Instance.Language == LanguageEnum.EN)
                {
                    LocalizationUI.Localization = file.text;            
                }                 
            }
            else
            {
                if (PlayerInfo.Instance.Language == LanguageEnum.EN)
                {
                    LocalizationUI.Localization = localStorage;
                }
            }
            loadEn = true;
            yield return null;
        }
    }

    IEnumerator DownloadLocalizationConfigRu()
    {
        // Mirrors the English loader with the RU cache key, the Ru resource and loadRu.
        if (!LocalConfig)
        {
            WWW loadconfig = new WWW(RuLocalization);
            yield return loadconfig;
            if (!string.IsNullOrEmpty(loadconfig.error))
            {
                yield break;
            }
            PlayerPrefs.SetString("LocalizationRU", loadconfig.text);
            if (PlayerInfo.Instance.Language == LanguageEnum.RU)
            {
                LocalizationUI.Localization = loadconfig.text;
            }
            loadRu = true;
        }
        else
        {
            string localStorage = PlayerPrefs.GetString("LocalizationRU");
            if (localStorage == string.Empty)
            {
                TextAsset file = (TextAsset)Resources.Load("Ru");
                PlayerPrefs.SetString("LocalizationRU", file.text);
                if (PlayerInfo.Instance.Language == LanguageEnum.RU)
                {
                    LocalizationUI.Localization = file.text;
                }
            }
            else
            {
                if (PlayerInfo.Instance.Language == LanguageEnum.RU)
                {
                    LocalizationUI.Localization = localStorage;
                }
            }
            loadRu = true;
            yield return null;
        }
    }

    /// <summary>
    /// Started by the weapon chain only after weaponLoad is set; no flag records its result, so
    /// AlmosDone does not wait for it.
    /// </summary>
    IEnumerator DownloadReloadConfig()
    {
        if (!LocalConfig)
        {
            WWW loadconfig = new WWW(reloadConfigFromWeb);
            yield return loadconfig;
            ReloadConfig reloadConfig = new ReloadConfig();
            reloadConfig.Init(loadconfig.text);
            PlayerPrefs.SetString("ReloadConfig", loadconfig.text);
        }
        else
        {
            // As in the other local loaders, an empty cache is filled from the bundled resource,
            // so later local passes skip the resource.
            string localStorage = PlayerPrefs.GetString("ReloadConfig");
            if (localStorage == string.Empty)
            {
                TextAsset file = (TextAsset)Resources.Load("ReloadParam");
                localStorage = file.text;
                PlayerPrefs.SetString("ReloadConfig", file.text);
            }
            ReloadConfig reloadConfig = new ReloadConfig();
            reloadConfig.Init(localStorage);
        }
    }


    /// <summary>
    /// Started by Active and awaited by nothing; its result sets no flag.
    /// </summary>
    IEnumerator DownloadBonusConfig()
    {
        if (!LocalConfig)
        {
            WWW loadconfig = new WWW(bonusConfigFromWeb);
            yield return loadconfig;
            GameBonusConfig bonusConfig = new GameBonusConfig();
            bonusConfig.Init(loadconfig.text);
            PlayerPrefs.SetString("BonusConfig", loadconfig.text);
        }
        else
        {
            string localStorage = PlayerPrefs.GetString("BonusConfig");
            if (localStorage == string.Empty)
            {
                TextAsset file = (TextAsset)Resources.Load("Bonus");
                localStorage = file.text;
                PlayerPrefs.SetString("BonusConfig", file.text);
            }
            GameBonusConfig bonusConfig = new GameBonusConfig();
            bonusConfig.Init(localStorage);
        }
    }

    /// <summary>
    /// Started by DownloadArmorConfig only after armor Init returns, so box loading always follows
    /// armor.
    /// </summary>
    IEnumerator DownloadBoxConfig()
    {
        if (!LocalConfig)
        {
            WWW loadconfig = new WWW(boxConfigFromWeb);
            yield return loadconfig;
            // global:: resolves BoxConfig from the global namespace.
            global::BoxConfig boxConfig = new global::BoxConfig();
            boxConfig.Init(loadconfig.text);             
            PlayerPrefs.SetString("BoxConfig", loadconfig.text);
        }
        else
        {
            string localStorage = PlayerPrefs.GetString("BoxConfig");
            if (localStorage == string.Empty)
            {
                TextAsset file = (TextAsset)Resources.Load("Box");
                PlayerPrefs.SetString("BoxConfig", file.text);
                localStorage = file.text;
            }
            global::BoxConfig boxConfig = new global::BoxConfig();
            boxConfig.Init(localStorage);                         
        }
    }

    /// <summary>
    /// Runs before DownloadLevelConfig, which it starts by name only after Init succeeds; an
    /// exception in Init leaves enemyCheck false and the chain stops, leaving the 30-second error
    /// panel.
    /// </summary>
    IEnumerator DownloadEnemiesConfig()
    {
        // Stage 1 text at 33%.
        Label.text = GetText(1);
        UpdateLoadingBar(33);
        if (!LocalConfig)
        {
            WWW loadconfig = new WWW(enemyConfigFromWeb);
            yield return loadconfig;
            EnemieConfig enemyConfig = new EnemieConfig();
            enemyConfig.Init(loadconfig.text);
            // enemyCheck is set before caching and before the level loader starts, so if Init
            // throws, none of these three steps happens.
            enemyCheck = true;
            PlayerPrefs.SetString("enemiesConfig", loadconfig.text);
            StartCoroutine("DownloadLevelConfig");

        }
        else
        {
            // Local mode: when the cache is empty it is seeded from the bundled EnmiesConfog
            // resource after a 0.1-second wait.
            string localStorage = PlayerPrefs.GetString("enemiesConfig");
            if (localStorage == string.Empty)
            {
                TextAsset file = (TextAsset)Resources.Load("EnmiesConfog");
                yield return new WaitForSeconds(0.1f);
                PlayerPrefs.SetString("enemiesConfig", file.text);
                localStorage = file.text;
                
            }
            
            EnemieConfig enemyConfig = new EnemieConfig();
            enemyConfig.Init(localStorage);
            enemyCheck = true;
            StartCoroutine("DownloadLevelConfig");
        }
   }

    IEnumerator DownloadArmorConfig()
    {
        if (!LocalConfig)
        {
            WWW loadconfig = new WWW(armorConfigsFromWeb);
            yield return loadconfig;
            ArmorConfig armConf = new ArmorConfig();
            armConf.Init(loadconfig.text);
            PlayerPrefs.SetString("armorConfig", loadconfig.text);
            // Box loading starts here, after armor Init has returned.
            StartCoroutine(DownloadBoxConfig());            
        }
        else
        {
            string localStorage = PlayerPrefs.GetString("armorConfig");
            if (localStorage == string.Empty)
            {
                TextAsset file = (TextAsset)Resources.Load("Armor");
                yield return new WaitForSeconds(0.05f);
                PlayerPrefs.SetString("armorConfig", file.text);
                localStorage = file.text;
            }
            ArmorConfig armConf = new ArmorConfig();            
            armConf.Init(localStorage);
            StartCoroutine(DownloadBoxConfig());            
        }            
    }

    IEnumerator DownloadWeaponConfig()
    {
        if (!LocalConfig)
        {
            WWW loadconfig = new WWW(weaponConfigsFromWeb);
            yield return loadconfig;
            PlayerWeaponConfig weaponConf = new PlayerWeaponConfig();
            // As with enemy and level configs, Init runs before the text is cached, so text that
            // makes Init throw is not stored.
            weaponConf.Init(loadconfig.text);
            PlayerPrefs.SetString("PlayerWeaponConfig", loadconfig.text);
            weaponLoad = true;
            // Started by name after weaponLoad is set, so a failed weapon Init also skips the
            // reload config.
            StartCoroutine("DownloadReloadConfig");

        }
        else
        {
            string localStorage = PlayerPrefs.GetString("PlayerWeaponConfig");
            if (localStorage == string.Empty)
            {
                TextAsset file = (TextAsset)Resources.Load("Weapon");
                yield return new WaitForSeconds(0.05f);
                PlayerPrefs.SetString("PlayerWeaponConfig", file.text);
                localStorage = file.text;                
            }
            PlayerWeaponConfig weaponConf = new PlayerWeaponConfig();
            weaponConf.Init(localStorage);
            weaponLoad = true;
            StartCoroutine("DownloadReloadConfig");
        }
    }
    
    /// <summary>
    /// Runs in parallel and awaited by nothing.
    /// </summary>
    IEnumerator DownloadSkillConfig()
    {
        if (!LocalConfig)
        {
            WWW loadconfig = new WWW(skillConfigsFromWeb);
            yield return loadconfig;
            SkillConfig skillConfig = new SkillConfig();
            skillConfig.Init(loadconfig.text);
            // Both branches use the cache key skillConfigsFromWeb.
            PlayerPrefs.SetString("skillConfigsFromWeb", loadconfig.text);
        }
        else
        {
            string localStorage = PlayerPrefs.GetString("skillConfigsFromWeb");
            if (localStorage == string.Empty)
            {
                TextAsset file = (TextAsset)Resources.Load("Skills");
                yield return new WaitForSeconds(0.05f);
                PlayerPrefs.SetString("skillConfigsFromWeb", file.text);
                localStorage = file.text;
            }
            SkillConfig skillConfig = new SkillConfig();
            skillConfig.Init(localStorage);
        }
    }

    /// <summary>
    /// Stage 2 text at 85%; started only by DownloadEnemiesConfig after enemyCheck is set.
    /// </summary>
    IEnumerator DownloadLevelConfig()
    {
        Label.text = GetText(2);
        UpdateLoadingBar(85);
        if(!LocalConfig)
        {
            WWW loadconfig = new WWW(levelConfigsFromWeb);
            yield return loadconfig;
            // The same text feeds LevelController and LocationConfig; levelConfigCheck is set
            // between their Init calls, so if LocationConfig.Init throws, the flag stays set but
            // AlmosDone is never started.
            LevelController level = new LevelController();           
            level.Init(loadconfig.text);
            levelConfigCheck = true;
            LocationConfig loc = new LocationConfig();
            PlayerPrefs.SetString("levelConfig", loadconfig.text);
            loc.Init(loadconfig.text);
            StartCoroutine("AlmosDone");
        }
        else
        {
            string localStorage = PlayerPrefs.GetString("levelConfig");
            if (localStorage == string.Empty)
            {
                TextAsset file = (TextAsset)Resources.Load("LevelsConfig");
                yield return new WaitForSeconds(0.05f);
                PlayerPrefs.SetString("levelConfig", file.text);
                localStorage = file.text;
            }
            LevelController level = new LevelController();
            level.Init(localStorage);
            levelConfigCheck = true;
            LocationConfig loc = new LocationConfig();
            loc.Init(localStorage);
            StartCoroutine("AlmosDone");
        }
    }
    
    /// <summary>
    /// Looks up the i-th key of LoadingTextRu through LocalizationUI; i must lie between 0 and 4,
    /// or the array index throws.
    /// </summary>
    private string GetText(int i)
    {
        return LocalizationUI.Request(LoadingTextRu[i]);
    }

    /// <summary>
    /// percent is 0 to 100; for example 85 gives fillAmount 0.85.
    /// </summary>
    private void UpdateLoadingBar(int percent)
    {
        LabelLoadingPersent.text = percent.ToString();
        LoadingSprite.fillAmount = percent * 0.01f;
    }
}
