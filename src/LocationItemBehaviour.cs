/*
 * Drives one location card. On start it works out which location it is from its object name and
 * shows the share of that location's levels found in PlayerInfo's passed list as a percentage. It
 * then locks or unlocks the card by whether every prerequisite level of StartLevel has been
 * passed. It also mirrors one of five bonus timers: ChecTimer caches the flag and end time, and
 * Update counts down into BonusTimer while a timer runs. When no timer runs, Update polls
 * ChecNewTimer so that a new end time in PlayerInfo is picked up.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class LocationItemBehaviour : MonoBehaviour
{
	UILabel percentLabel;

	int LocationNumber;

	public int location;

	public float levelComplet;
	public float LevelAll = 6;

	public int locationLevelStart;
	public int LocationLEvelEnd = 6;

	public List<int> passL;

	public UISprite progressFon;

	public GameObject Alert;

	public UILabel BonusTimer;

	public GameObject LockSprite;
	public UISprite IconSprite;
	public UISprite BackgroundSprite;

	bool bonusTimerActive;
	DateTime timetoContinue;
	bool needUpdateTimer = false;

	public int StartLevel;

	// Use this for initialization
	void Start ()
	{
		percentLabel = transform.FindChild ("Progres").GetComponent<UILabel> ();
		// The sixth character of the object name must be a digit, which is parsed and shifted by
		// one, so a digit 1 gives location 2. A shorter name or a non-digit character throws here,
		// before any UI is set.
		LocationNumber = Int32.Parse (name [5].ToString ()) + 1;

		location = LocationNumber;

		passL = PlayerInfo.Instance.LevelPass;
		// Only locations 1 and 2 get a range here; any other location keeps the inspector or
		// default values of locationLevelStart and LocationLEvelEnd.
		if (location == 1) {
			locationLevelStart = 0;
			LocationLEvelEnd = 6;
		
		}else if (location == 2) {
			locationLevelStart = 6;
			LocationLEvelEnd = 12;
		}

		// Counts passed levels in the range (start, end], so location 2 counts levels 7 to 12.
		// Every entry is counted, so a level number that appears twice in the list counts twice.
		foreach (int lvl in passL) {
			if (lvl <= LocationLEvelEnd && lvl > locationLevelStart) {
				levelComplet ++;
			}
		}

		// With 4 of 6 levels passed, result is 0.667 and the label shows 67. Repeated entries can
		// push the count past LevelAll, which the clamp below caps at 100.
		float result = levelComplet / LevelAll;
		int percentResult = (int)Mathf.Round(100 * result);

		if (percentResult >= 100) {
			percentResult = 100;
			progressFon.spriteName = "card_progress_completed";
		} else {
			progressFon.spriteName = "card_progress_process";
		}

		percentLabel.text = percentResult.ToString ();
		ChecTimer ();

		// StartLevel must be 1 or more, because isLevelPassed indexes LocationConfig.Locations
		// with it minus one.
		if (isLevelPassed (StartLevel)) {
			OpenLevel ();
		} else {
			CloseLevel ();
		}
	}
	void CloseLevel()
	{
		BackgroundSprite.spriteName = "card_bg_close";
		IconSprite.spriteName = "level"+ LocationNumber.ToString() + "_na";
		LockSprite.SetActive (true);
	}

	void OpenLevel()
	{
		BackgroundSprite.spriteName = "card_bg";
		IconSprite.spriteName = "level"+ LocationNumber.ToString();
		LockSprite.SetActive (false);
	}

	/// <summary>
	/// Returns true when every entry of the location's CloseLevel list appears in the passed list,
	/// and also when that list is empty. For example, a list of three with two passed leaves a
	/// count of one and returns false.
	/// </summary>
	bool isLevelPassed(int level)
	{
		List<int> passL = PlayerInfo.Instance.LevelPass;
		List<int> curList = LocationConfig.Locations[level-1].CloseLevel;

		int currentCount = curList.Count;

		foreach (int item in curList) {
			if(passL.Contains(item))
			{
				currentCount--;
			}
		}

		if (currentCount <= 0) {
			return true;
		} else {
			return false;
		}
	}
	/// <summary>
	/// Caches the timer flag and end time for this location. Locations outside 1 to 5 keep the
	/// previous values. Alert is hidden either way; only CompleteTimer shows it.
	/// </summary>
	public void ChecTimer()
	{
		if (location == 1) {
			bonusTimerActive = PlayerInfo.Instance.BonusLevel1TimerActive;
			timetoContinue = PlayerInfo.Instance.Bonus1Timer;
		}
		if (location == 2) {
			bonusTimerActive = PlayerInfo.Instance.BonusLevel2TimerActive;
			timetoContinue = PlayerInfo.Instance.Bonus2Timer;
		}
		if (location == 3) {
			bonusTimerActive = PlayerInfo.Instance.BonusLevel3TimerActive;
			timetoContinue = PlayerInfo.Instance.Bonus3Timer;
		}
		if (location == 4) {
			bonusTimerActive = PlayerInfo.Instance.BonusLevel4TimerActive;
			timetoContinue = PlayerInfo.Instance.Bonus4Timer;
		}
		if (location == 5) {
			bonusTimerActive = PlayerInfo.Instance.BonusLevel5TimerActive;
			timetoContinue = PlayerInfo.Instance.Bonus5Timer;
		}

		if(bonusTimerActive)
		{
			needUpdateTimer = true;
			Alert.SetActive(false);
		}
		else
		{
			needUpdateTimer = false;
			BonusTimer.text = string.Empty;
			Alert.SetActive (false);
		}
	}

	public bool ChecNewTimer()
	{
		if (location == 1) {
			if(timetoContinue == PlayerInfo.Instance.Bonus1Timer)
				return true;
		}
		if (location == 2) {
			if(timetoContinue == PlayerInfo.Instance.Bonus2Timer)
				return true;
		}
		if (location == 3) {
			if(timetoContinue == PlayerInfo.Instance.Bonus3Timer)
				return true;
		}
		if (location == 4) {
			if(timetoContinue == PlayerInfo.Instance.Bonus4Timer)
				return true;
		}
		if (location == 5) {
			if(timetoContinue == PlayerInfo.Instance.Bonus5Timer)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Clearing needUpdateTimer hands Update to its polling branch. Because the cached end time
	/// still equals PlayerInfo's, the alert stays shown until PlayerInfo holds a new end time.
	/// </summary>
	void CompleteTimer()
	{
		needUpdateTimer = false;
		BonusTimer.text = String.Empty;
		Alert.SetActive (true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (needUpdateTimer) {
			DateTime dt = DateTime.Now;
			
			int mins = (timetoContinue-dt).Minutes;
			int secs = (timetoContinue-dt).Seconds;
			int hours = (int)(timetoContinue-dt).TotalHours;
			
			string secText = String.Empty;
			secText = secs.ToString ();
			if (secs < 10) {
				secText = "0" + secs.ToString ();		
			}
			
			string minuteText = String.Empty;
			minuteText = mins.ToString ();
			
			if (mins < 10) {
				minuteText = "0" + mins.ToString ();		
			}         

			// Hours, days included, appear only from one hour up: 1h 5m 3s shows "1:05:03", 1d 2h
			// shows "26:00:00", and 4m 9s shows "04:09".
			if(hours < 1)
				BonusTimer.text = minuteText + ":" + secText;
			else
				BonusTimer.text = hours + ":" + minuteText + ":" + secText;

			// Once the end time is reached, CompleteTimer clears the label written just above and
			// shows the alert.
			if (timetoContinue <= dt) {
				CompleteTimer();
			}

		} else {
			// ChecNewTimer is true only while the cached end time matches PlayerInfo's value for
			// locations 1 to 5, so a new end time there triggers a reload, but a change to the
			// active flag alone is not seen. For other locations it returns false, so ChecTimer
			// runs on every idle frame.
			if(!ChecNewTimer())
				ChecTimer();
		}
	}
}
