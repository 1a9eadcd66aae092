/*
 * Keeps one persistent listener that adds energy when a Chartboost rewarded video completes. Only
 * the surviving instance subscribes, because a duplicate returns before reaching the subscription.
 */
using UnityEngine;

public class ChartboostEvents : MonoBehaviour {

    public static ChartboostEvents Instance;
	// Use this for initialization
	void Start () {

        if (Instance == null)
        {
            DontDestroyOnLoad(this);
            Instance = this;
           
        }
        else
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        ChartboostSDK.Chartboost.didCompleteRewardedVideo += CompleteRewardedVideo; 
	}

    /// <summary>
    /// Adds 2 energy only while below EnergyMax, then clamps: 9 of 10 becomes 11, then 10. The
    /// SDK's location and reward values are not read.
    /// </summary>
    private void CompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward)
    {
        if (PlayerInfo.Instance.Energy < PlayerInfo.Instance.EnergyMax)
        {
            PlayerInfo.Instance.Energy += 2;
            if (PlayerInfo.Instance.Energy > PlayerInfo.Instance.EnergyMax)
            {
                PlayerInfo.Instance.Energy = PlayerInfo.Instance.EnergyMax;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
