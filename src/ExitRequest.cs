/*
 * Asks whether to quit. No hides the prompt, and Yes quits at once when offline or when DevShowAds
 * is off. Otherwise Yes shows a Chartboost interstitial and quits when it closes or fails to load.
 */
using UnityEngine;

public class ExitRequest: MonoBehaviour
{
	public UIEventListener Yes;
	public UIEventListener No;
	// Use this for initialization
	void Start () {
		Yes.onClick += ExitClick;
		No.onClick += NoClick;
	}

	void FailLoadInterstitial (ChartboostSDK.CBLocation arg1, ChartboostSDK.CBImpressionError arg2) {
		UnityEngine.Application.Quit ();	
	}

	void CloseInterstitial (ChartboostSDK.CBLocation obj)
	{
		UnityEngine.Application.Quit ();
	}

	void NoClick (GameObject go) {
		Debug.Log ("NO");
		this.gameObject.SetActive (false);
	}

	void ExitClick (GameObject go) {
		if (PlayerInfo.Instance.CheckForInternetConnection ()) {
			if (PlayerInfo.Instance.DevShowAds) {
				Debug.Log ("YES");
				// The quit handlers are attached only here, at the moment an interstitial is
				// requested.
				ChartboostSDK.Chartboost.didCloseInterstitial += CloseInterstitial;
				ChartboostSDK.Chartboost.didFailToLoadInterstitial += FailLoadInterstitial;
				ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
			} else {
				UnityEngine.Application.Quit ();		
			}
		} else {
			UnityEngine.Application.Quit ();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
