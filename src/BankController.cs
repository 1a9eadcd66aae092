/*
 * Runs the bank screen: four paid packs bought through IAP, and a free-diamond button that pays
 * more on each use and then locks for a longer wait. BuyPack credits a pack's reward only when the
 * store reports success, then turns ads off. A free click raises PlayerInfo.FreeDiamondCount,
 * stores the unlock time in PlayerPrefs under "FreeTime" through SaveTime, and pays out in
 * ShowAds. ChacCabUseFreeButton compares that stored time with now to pick the ready or locked
 * look, and Update counts the lock down and re-checks when it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BankController : MonoBehaviour {

    public GameObject DeactivateAdsInfo;
    public UIEventListener Item1;
    public UIEventListener Item2;
    public UIEventListener Item3;
    public UIEventListener Item4;
    public UIEventListener Item5;
    public UILabel FreeLabel;
    public UISprite FreeSprite;
    private double TimetoTimer; // сколько секунд осталось до бесплатных алмазов
    public GameObject Tutorial;
    /// <summary>
    /// True while the free button is locked; Update then writes the countdown into FreeLabel
    /// instead of the FREE text.
    /// </summary>
    private bool needShowTimer;
    public UILabel FreeText;
    public GameObject AllertButton;
    public GameObject AllertButtonLocation;

    private string FreeButtonText = "FREE";
    private int[] steep1Diamond = new int[] { 5, 10, 15, 20, 25, 50 }; // награда за каждый шаг
    private int[] steep1Time = new int[] { 0, 300, 420, 600, 720, 1200 }; // ожидание после каждого шага, секунды
    /// <summary>
    /// Index i is the SKU bought by Item(i+1), so BuyPack(0) buys "pack_1".
    /// </summary>
    private string[] androidSkus = new string[] { "pack_1", "pack_2", "pack_3", "pack_4" };

    void Awake () {
        string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        IAP.init(publicKey);

        string[] iosProductIds = new string[] { "pack_1", "pack_2", "pack_3", "pack_4" };
        IAP.requestProductData(iosProductIds, androidSkus, productList =>
        {
            Debug.Log("Product list received");
            Prime31.Utils.logObject(productList);
        });
    }

	// Use this for initialization
	void Start () {
        FreeButton();

        // Rewards run only from the purchase callback; Item4 gives 500 RealMoney plus 5000 Money
        // and AllMOney, the others add the same amount to RealMoney and AllMOney.
        Item1.onClick += go => BuyPack(0, () =>
        {
            PlayerInfo.Instance.RealMoney += 1000;
            PlayerInfo.Instance.AllMOney += 1000;
        });
        Item2.onClick += go => BuyPack(1, () =>
        {
            PlayerInfo.Instance.RealMoney += 2500;
            PlayerInfo.Instance.AllMOney += 2500;
        });
        Item3.onClick += go => BuyPack(2, () =>
        {
            PlayerInfo.Instance.RealMoney += 7500;
            PlayerInfo.Instance.AllMOney += 7500;
        });
        Item4.onClick += go => BuyPack(3, () =>
        {
            PlayerInfo.Instance.RealMoney += 500;
            PlayerInfo.Instance.Money += 5000;
            PlayerInfo.Instance.AllMOney += 5000;
        });
        Item5.onClick += FreeButtonClick;

        // The flag is set before showing, so the tutorial appears only on the first Start.
        if (!PlayerInfo.Instance.TutorialBankComplet)
        {
            PlayerInfo.Instance.TutorialBankComplet = true;
            Tutorial.SetActive(true);
        }
	}

    private void BuyPack(int index, System.Action reward)
    {
        AudioManager.Instance.PlaySound(14);
        string sku = androidSkus[index];
        // The reward and the ad switch-off run only when didSucceed is true; a failure only logs
        // the error.
        IAP.purchaseConsumableProduct(sku, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + sku + " result: " + didSucceed);
            if (didSucceed)
            {
                reward();
                // после любой покупки реклама отключается
                PlayerInfo.Instance.DevShowAds = false;
                DeactivateAdsInfo.SetActive(false);
            }
            else
            {
                Debug.Log("purchase error: " + error);
            }
        });
    }

    void OnDisable()
    {
        Tutorial.SetActive(false);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            // Regaining focus re-checks the stored time, so time spent outside the app counts; if
            // the lock still runs, Update replaces the FREE text next frame.
            StartCoroutine("ChacCabUseFreeButton");
            FreeLabel.text = FreeButtonText;
            DeactivateAdsInfo.SetActive(PlayerInfo.Instance.DevShowAds);
            FreeButton();
        }
    }

    void OnEnable()
    {
        StartCoroutine("ChacCabUseFreeButton");
        if (!needShowTimer)
        {
            FreeLabel.text = FreeButtonText;
        }
        DeactivateAdsInfo.SetActive(PlayerInfo.Instance.DevShowAds);
        FreeButton();
    }

    void FreeButtonClick(GameObject go)
    {
        if (PlayerInfo.Instance.CheckForInternetConnection())
        {
            // A locked button ignores clicks. SaveTime runs to its first yield at once, so the
            // lock is stored before the payout. With no connection a popup shows and the bank
            // closes instead.
            if (!needShowTimer)
            {
                PlayerInfo.Instance.FreeDiamondCount++;
                StartCoroutine("SaveTime");
                ShowAds();
            }
        }
        else
        {
            InfoController.Instance.ShowInformationPopup(14);
            gameObject.SetActive(false);
        }
        Tutorial.SetActive(false);
    }

    void ShowAds()
    {
        AdMobController.Instance.LoadOlweys(false);

        // The count was already raised, so step is count-1 kept within 0..5: count 1 pays
        // steep1Diamond[0]=5, count 7 pays steep1Diamond[5]=50.
        int step = 0;
        try
        {
            step = PlayerInfo.Instance.FreeDiamondCount - 1;
        }
        catch
        {
            step = 0;
        }
        if (step < 0)
        {
            step = 0;
        }
        if (step > 5)
        {
            step = 5;
        }

        int diamonds = steep1Diamond[step];
        mainMenuController.Instance.ShowBounusBuyPopub(LocalizationUI.Request("bank_free_money" + (step + 1)), true, 2);

        AllertButton.SetActive(false);
        AllertButtonLocation.SetActive(false);
        PlayerInfo.Instance.RealMoney += diamonds;
    }

    void FreeButton()
    {
        StartCoroutine("ChacCabUseFreeButton");
    }

    private double CurrentSeconds()
    {
        // Seconds from DateTime tick zero to now; only the difference to the value stored in
        // "FreeTime" is used.
        System.TimeSpan span = System.DateTime.Now.ToUniversalTime() - new System.DateTime(0L).ToUniversalTime();
        return span.TotalSeconds;
    }

    private int CurrentFreeCount()
    {
        try
        {
            return PlayerInfo.Instance.FreeDiamondCount;
        }
        catch
        {
            return 0;
        }
    }

    private string DiamondText(int freeCount)
    {
        // Returns what the next click pays: after n clicks ShowAds will use steep1Diamond[n],
        // capped at index 5, so a count of 0 shows 5 and 3 shows 20.
        if (freeCount >= 0 && freeCount < 5)
        {
            return steep1Diamond[freeCount].ToString();
        }
        return steep1Diamond[5].ToString();
    }

    IEnumerator ChacCabUseFreeButton()
    {
        double currTime = CurrentSeconds();
        double saveTime;
        try
        {
            // If the stored value fails to parse, saveTime is 0 and value falls far below -86400,
            // so the count resets and the button is ready.
            saveTime = double.Parse(PlayerPrefs.GetString("FreeTime"));
        }
        catch
        {
            saveTime = 0d;
        }

        double value = saveTime - currTime;
        Debug.LogError(value + " / " + saveTime + "/" + currTime);

        // через сутки счётчик бесплатных алмазов сбрасывается
        if (value <= -86400d)
        {
            PlayerInfo.Instance.FreeDiamondCount = 0;
        }

        // value is seconds left until unlock. Below 1.5 counts as ready, so when Update shows
        // 0:00:00 with under a second left, this re-check unlocks.
        if (value < 1.5)
        {
            Debug.LogError("check1");
            FreeSprite.spriteName = "level_button_onclick";
            FreeLabel.text = FreeButtonText;
            needShowTimer = false;
            FreeText.text = DiamondText(PlayerInfo.Instance.FreeDiamondCount);
        }
        else
        {
            Debug.LogError("check2");
            TimetoTimer = value;
            FreeSprite.spriteName = "grey_button";
            needShowTimer = true;
            FreeText.text = DiamondText(CurrentFreeCount());
        }
        yield return null;
    }

    IEnumerator SaveTime()
    {
        double currTime = CurrentSeconds();
        int freecount = CurrentFreeCount();
        if (freecount > 5)
        {
            freecount = 5;
        }

        // freecount is the raised count capped at 5: the first click locks for steep1Time[1]=300
        // s, the sixth and later for 1200 s.
        double time = currTime + steep1Time[freecount];
        PlayerPrefs.SetString("FreeTime", time.ToString());

        TimetoTimer = time - currTime;
        FreeSprite.spriteName = "grey_button";
        needShowTimer = true;
        FreeText.text = DiamondText(freecount);
        yield return null;
    }

	// Update is called once per frame
	void Update () {
        if (needShowTimer)
        {
            TimetoTimer -= Time.deltaTime;

            // The remaining time is cut to whole seconds and shown as h:mm:ss, e.g. 725.4 s shows
            // 0:12:05; hours get no padding.
            int totalSeconds = (int)TimetoTimer;
            int hours = totalSeconds / 3600;
            int minutes = totalSeconds / 60 % 60;
            int seconds = totalSeconds % 60;

            string minutesText = (minutes < 10 ? "0" : "") + minutes;
            string secondsText = (seconds < 10 ? "0" : "") + seconds;
            FreeLabel.text = hours + ":" + minutesText + ":" + secondsText;

            // This holds once under a second remains; FreeButton then finds the stored time less
            // than 1.5 s away and clears needShowTimer.
            if (hours <= 0 && minutes <= 0 && seconds <= 0)
            {
                FreeButton();
            }
        }
	}
}
