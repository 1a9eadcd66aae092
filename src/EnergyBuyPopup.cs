/*
 *  Скрипт, который отвечает за появление Попап, с предложением получить энергию.
 *  Вешается на объект с попапом.
*/


using UnityEngine;

public class EnergyBuyPopup : MonoBehaviour {

    public UIEventListener Close;
    public UIEventListener Buy;

    // Use this for initialization
    void Start () {
	    Close.onClick += CloseClick;
        Buy.onClick += BuyClick;
	}

    void OnEnable()
    {
        Debug.Log("Enable");
    }

    void OnDisable()
    {

    }

    void CloseClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    void BuyClick(GameObject go)
    {
        if (PlayerInfo.Instance.CheckForInternetConnection())
        {
            // The rewarded video is tried only with a connection. Offline, info popup 13 is shown
            // instead.
            ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);
        }
        else
        {
            InfoController.Instance.ShowInformationPopup(13);
        }
        Debug.Log("Charboost Show");

        // The popup closes in both cases, whether or not a video was requested.
        gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
	    
	}
}
