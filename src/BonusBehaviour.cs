using UnityEngine;
using System.Collections;

public class BonusBehaviour : MonoBehaviour {

    private UIEventListener button;

    int level; // текущий уровень 
    int moneyType; // тип бонуса, деньги или алмазы
    int money; // количество бонуса

	// Use this for initialization
	void Start () {
        AdMobController.Instance.LoadAds(true);
        button = GetComponent<UIEventListener>();

        button.onClick += ClickEvent;
        StartCoroutine(Timer());
	    // Добавлям в список, что бы убрать в случае окончания таймера в любом месте
        InfoController.Instance.Bonus.Add(this);

        
        // CurrLevel counts from 1 and Locations from 0, so level 1 reads entry 0.
        level = PlayerInfo.Instance.CurrLevel-1;
        moneyType = LocationConfig.Locations[level].BonusType;
        money = LocationConfig.Locations[level].BonusValue1;
	    // Устанавливаем нужные ресурсы для текущих бонусов
        UISprite spr = GetComponent<UISprite>();
        // BonusType 2 pays diamonds (RealMoney). Any other value pays Money and AllMOney.
        if (moneyType == 2)
        {
            spr.spriteName = "icon_diamond";
            spr.height = 44;
            spr.width = 52;
        }
        else
        {
            spr.spriteName = "icon_cash";
            spr.height = 44;
            spr.width = 60;
        }
	}

    IEnumerator Timer()
    {
        // An unclaimed bonus is collected automatically after 10 seconds.
        yield return new WaitForSeconds(10f);
        ClickEvent(gameObject);
    }

    public void Close()
    {
        ClickEvent(gameObject);
    }

    void ClickEvent(GameObject go)
    {


        if (moneyType == 2)
        {
            PlayerInfo.Instance.RealMoney += money;
        }
        else
        {
            PlayerInfo.Instance.Money += money;
			PlayerInfo.Instance.AllMOney += money;
        }

        InfoController.Instance.Bonus.Remove(this);
	    // Deactivating the object stops the Timer coroutine, so a clicked bonus is not paid again
	    // by the timer.
	    gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
