/*
 * Shows the player's energy as "current/max" and greys the plus button when energy is full. While
 * energy is below max, it counts down to the next refill and credits refills from wall-clock time.
 * Refill times are seconds since DateTime(0) in UTC, read through PlayerInfo's NextEnergyTime and
 * written through SaveTime. Each frame, Update redraws the label and calls CompleteTimerNew, which
 * grants one energy per 600 seconds past the stored time. The plus button requests a rewarded
 * Chartboost video, and a failed interstitial load still grants two energy.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnetgyBehaviour : MonoBehaviour {

	/// <summary>
	/// Cached once in Awake; the label, the countdown branch and the refill loop compare against
	/// this copy, while the button colour checks read EnergyMax directly.
	/// </summary>
	private int MaxEnergy;

	public UIEventListener plusButton;
	public UILabel EnergyLabel;
	public UILabel EnergyTimer;

	private float timer;
	private DateTime timetoContinue;
	private UISprite plusButtonSprite;

	/// <summary>
	/// Cleared when a video is requested and set again one second later by TapHold, so clicks
	/// within that second request no second video.
	/// </summary>
	private bool canTap = true;



	void Awake() {
		plusButton.onClick += PlusButtonClick;


		//getting components
		plusButtonSprite = plusButton.gameObject.GetComponent<UISprite>();

		MaxEnergy = PlayerInfo.Instance.EnergyMax;
		//checking for max Energy
		if (PlayerInfo.Instance.EnergyMax == PlayerInfo.Instance.Energy) {
			plusButtonSprite.color = new Color(0.3f,0.3f,0.3f);
		} else {
			plusButtonSprite.color = new Color(1.0f,1.0f,1.0f);
		}
		Debug.Log(MaxEnergy+ " / " + PlayerInfo.Instance.EnergyMax);



		     nextEnergyTimer = PlayerInfo.Instance.NextEnergyTime;
		
		     // A stored time of zero or less is reset through SaveTime(0) and read back before the
		     // countdown is derived.
		     if (nextEnergyTimer <= 0) {
			    PlayerInfo.Instance.SaveTime (0);
			    nextEnergyTimer = PlayerInfo.Instance.NextEnergyTime;
		     }    
		
		     DateTime timerNow = DateTime.Now.ToUniversalTime();
		     TimeSpan sinceZero = timerNow - new System.DateTime(0).ToUniversalTime();
		
		     double currTime = sinceZero.TotalSeconds;
		
		     // TimeDif is seconds past the stored refill time, so TimerTime, its negation, is
		     // seconds still to wait; for example, now 1000 and stored 1300 give TimeDif -300 and
		     // TimerTime 300.
		     double TimeDif = currTime - nextEnergyTimer;
			TimerTime = TimeDif;
			TimerTime *= -1;

		FirstLaunch ();
	}
	void FirstLaunch () {
		int energy = PlayerInfo.Instance.Energy;
		EnergyLabel.text = energy.ToString () + "/" + MaxEnergy.ToString();
		EnergyTimer.text = string.Empty;
		if (PlayerInfo.Instance.EnergyMax <= PlayerInfo.Instance.Energy) {
			plusButtonSprite.color = new Color(0.3f,0.3f,0.3f);
		} else {
			plusButtonSprite.color = new Color(1.0f,1.0f,1.0f);
		}
		if (energy < MaxEnergy) {
			TimerTime -= Time.deltaTime;
			
			int min = (int)TimerTime/60;
			int sec = (int)TimerTime;
			
			string secLabel = string.Empty;
			string minLabel = string.Empty;
			
			while (min>= 60) {
				min -= 60;
			}
			while (sec >= 60) {
				sec -= 60;
			}
			
			CompleteTimerNew();
			
			if (min < 10) {
				minLabel = "0";
			}
			if (sec < 10 ) {
				secLabel = "0";
			}
			
			secLabel += sec;
			minLabel += min;
			
			
			EnergyTimer.text = minLabel + ":" + secLabel;
		}
	}

	void OnEnable () {
		// A disable stops TapHold before it resets canTap, so the tap hold is released here.
		canTap = true;
		// Added here and removed in OnDisable, so repeated enable cycles do not stack handlers on
		// these static events.
		ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += FailLoadVideo;
		ChartboostSDK.Chartboost.didFailToLoadInterstitial += FailLoadInterstitial;
	}

	/// <summary>
	/// Below max, energy rises by two and is clamped; for example, max 10 and energy 9 give 11,
	/// then 10. Popup 17 appears 0.3 seconds later through Invoke, which finds ShowMessage by its
	/// name.
	/// </summary>
	void FailLoadInterstitial (ChartboostSDK.CBLocation arg1, ChartboostSDK.CBImpressionError arg2) {
		AdMobController.Instance.LoadOlweys (false);
		if (PlayerInfo.Instance.Energy < PlayerInfo.Instance.EnergyMax) {
			PlayerInfo.Instance.Energy += 2;
			Invoke ("ShowMessage",0.3f);
			if (PlayerInfo.Instance.Energy > PlayerInfo.Instance.EnergyMax) {
				PlayerInfo.Instance.Energy = PlayerInfo.Instance.EnergyMax;
			}
		}
	}

	void OnDisable () {
		ChartboostSDK.Chartboost.didFailToLoadRewardedVideo -= FailLoadVideo;
		ChartboostSDK.Chartboost.didFailToLoadInterstitial -= FailLoadInterstitial;
	}
	/// <summary>
	/// A rewarded video that fails to load falls back to an interstitial, whose own load failure
	/// reaches FailLoadInterstitial.
	/// </summary>
	void FailLoadVideo (ChartboostSDK.CBLocation arg1, ChartboostSDK.CBImpressionError arg2) {
		ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
	}

	void ShowMessage () {
		InfoController.Instance.ShowInformationPopup (17);
	}


	IEnumerator TapHold() {
		yield return new WaitForSeconds (1.0f);
		canTap = true;
	}
	void PlusButtonClick (GameObject go) {
		if (PlayerInfo.Instance.Energy < PlayerInfo.Instance.EnergyMax) {
			if (PlayerInfo.Instance.CheckForInternetConnection ()) {
				if (canTap == true) {
					 ChartboostSDK.Chartboost.showRewardedVideo (ChartboostSDK.CBLocation.Default);
					 canTap = false;
					 StartCoroutine("TapHold");
				}
			} else {
				InfoController.Instance.ShowInformationPopup (13);
			}
		}
	}

	/// <summary>
	/// Adds _setTime to the minute field, carrying each whole 60 into the hour, and rebuilds the
	/// date with the same day and seconds; for example, 14:50:10 with 25 gives minute 75, then 15
	/// and hour 15.
	/// </summary>
	DateTime SetSomeTime(DateTime _time, int _setTime)
	{
		DateTime time1 = _time;
		UnityEngine.Debug.Log ("Timer " + time1);
		time1.AddMinutes (20);
		int year = time1.Year;
		int month = time1.Month;
		int day = time1.Day;
		int hours = time1.Hour;
		int min = time1.Minute;
		int sec = time1.Second;

		min += _setTime;
		int i = 0;
		while (min > 60) {
			min -= 60;
			i++;		
		}
		hours += i;
		DateTime returnTimer = new DateTime (year,month,day,hours,min,sec);
		UnityEngine.Debug.Log ("RETURN TIME :" + returnTimer);
		return returnTimer;
	}

	double nextEnergyTimer;
	void CompleteTimerNew () {
		if (PlayerInfo.Instance.Energy < MaxEnergy) {
			nextEnergyTimer = PlayerInfo.Instance.NextEnergyTime;
			plusButtonSprite.color = new Color(1.0f,1.0f,1.0f);
			DateTime timerNow = DateTime.Now.ToUniversalTime();
			TimeSpan sinceZero = timerNow - new System.DateTime(0).ToUniversalTime();
			
			double currTime = sinceZero.TotalSeconds;
			double TimeDif = currTime - nextEnergyTimer;
			TimerTime = TimeDif;
			TimerTime *= -1;

			bool refilled = false;
			
			// Each pass consumes 600 seconds and grants one energy while below MaxEnergy, so all
			// elapsed time is used even past the cap; for example, 1250 seconds past gives three
			// energy and leaves -550, always a value from just above -600 up to 0.
			while (TimeDif > 0) {
				TimeDif -= 600;
				refilled = true;
				if (PlayerInfo.Instance.Energy < MaxEnergy) {
					PlayerInfo.Instance.Energy++;
				}
			}
			// SaveTime gets the leftover only when a pass ran; the stored time is then read back
			// for the next frame.
			if (refilled == true) {
				Debug.Log(TimeDif);
				PlayerInfo.Instance.SaveTime (TimeDif);
			}
			nextEnergyTimer = PlayerInfo.Instance.NextEnergyTime;
		} else {
			plusButtonSprite.color = new Color(0.3f,0.3f,0.3f);
		}
	}

	double TimerTime;
	void Update () {
		int energy = PlayerInfo.Instance.Energy;
		EnergyLabel.text = energy.ToString () + "/" + MaxEnergy.ToString();
		EnergyTimer.text = string.Empty;	
		if (PlayerInfo.Instance.EnergyMax <= PlayerInfo.Instance.Energy) {
			plusButtonSprite.color = new Color(0.3f,0.3f,0.3f);

		} else {
			plusButtonSprite.color = new Color(1.0f,1.0f,1.0f);
		}
		if (energy < MaxEnergy) {
			TimerTime -= Time.deltaTime;

			// The int cast binds before the division, and the loops keep each part below 60; for
			// example, 125.7 gives min 2 and sec 125, then 65, then 5, drawn as "02:05".
			int min = (int)TimerTime/60;
			int sec = (int)TimerTime;

			string secLabel = string.Empty;
			string minLabel = string.Empty;

			while (min>= 60) {
				min -= 60;
			}
			while (sec >= 60) {
				sec -= 60;
			}
			// min and sec are taken before this call, so the label shows the decremented value
			// while TimerTime is reset from the wall clock.
			CompleteTimerNew();
			if (min < 10) {
				minLabel = "0";
			}
			if (sec < 10 ) {
				secLabel = "0";
			}

			secLabel += sec;
			minLabel += min;
			

			EnergyTimer.text = minLabel + ":" + secLabel;
		}
	}
}
