/*
 * Keeps one persistent instance that requests an interstitial ad at startup and, when asked, shows
 * the loaded ad and then requests the next one. Showing is gated on
 * PlayerInfo.Instance.DevShowAds, except in LoadOlweys. LoadAds and ShowAds can defer the show by
 * one second through the ShowWait coroutine, which is started by name on this component.
 * Exceptions from the ad calls in Start and LoadAds are logged rather than passed on.
 */
using UnityEngine;
using System.Collections;

public class AdMobController : MonoBehaviour {

    public static AdMobController Instance;

    [SerializeField]
    private string InterstitioalID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

    /// <summary>
    /// The first instance survives scene loads, and any later copy destroys its own GameObject.
    /// </summary>
    void Start()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
        // Requesting up front means an ad can already be loaded by the first display call.
        try
        {
            AdMobAndroid.requestInterstital(InterstitioalID);
        }
        catch
        {
            Debug.LogError("Interstitial not show");
        }
    }

    /// <summary>
    /// Waits one second of scaled time, then shows and re-requests only when DevShowAds is set;
    /// otherwise nothing is requested here.
    /// </summary>
    IEnumerator ShowWait()
    {
        yield return new WaitForSeconds(1f);
        if (PlayerInfo.Instance.DevShowAds)
        {
            AdMobAndroid.displayInterstital();
            AdMobAndroid.requestInterstital(InterstitioalID);
        }
    }

    private void isLoaded(string a_id)
    {
        if (PlayerInfo.Instance.DevShowAds)
        {
        }
    }

    /// <summary>
    /// Shows and re-requests at once without checking DevShowAds.
    /// </summary>
    public void LoadOlweys(bool needWait = true)
    {
        AdMobAndroid.displayInterstital();
        AdMobAndroid.requestInterstital(InterstitioalID);
    }

    /// <summary>
    /// With needWait, the show goes through ShowWait. Without it, the ad shows at once if
    /// DevShowAds is set, and a new one is requested either way.
    /// </summary>
    public void LoadAds(bool needWait=true)
    {
        try
        {
            if (needWait)
            {
                StartCoroutine("ShowWait");
            }
            else
            {
                if (PlayerInfo.Instance.DevShowAds)
                {
                    AdMobAndroid.displayInterstital();
                }
                AdMobAndroid.requestInterstital(InterstitioalID);
            }
        }
        catch
        {
            Debug.LogError("Interstitial nit show");
        }
    }

    public void ShowAds()
    {
        StartCoroutine("ShowWait");
    }

    IEnumerator AdsLate()
    {
        yield return null;
    }
}
