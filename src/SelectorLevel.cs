/*
 * Styles one level marker on a map. Start reads the level number from the object name and marks
 * the level open or locked by whether all its prerequisite levels have been passed. It gives
 * levels 6, 12 and 18 yellow bonus styling and sets an optional bonus icon chosen by
 * needShowBonus. Levels 6, 12, 18, 24 and 30 follow bonus timers 1 to 5 from PlayerInfo: ChecTimer
 * caches one, and Update waits for its end time and then shows BonusInfo. While idle, Update polls
 * ChecNewTimer and keeps the selector shown while isActivate is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectorLevel : MonoBehaviour
{

	/// <summary>
	/// Chooses the bonus icon (1 to 9) and the popup index for its info click. A value of 0 hides
	/// the icon and wires no click.
	/// </summary>
	public int needShowBonus=0;


	public UISprite selector;

	public GameObject BonusInfo;
	public UISprite LabelBack;

	public UISprite MainIcon;

	public UILabel Label;
	public UISprite Cursor;
	//BonusLevel
	public GameObject weaponBG;
	private UISprite WeaponBgSprite;
	public UISprite BonusSprite;
	public UIEventListener BonusClick;

	public int currLock;

	bool bonusTimerActive;
	DateTime timetoContinue;
	bool needUpdateTimer = false;

	/// <summary>
	/// Set by ActivateSelector and DeactivateSelector; while it is true, Update re-shows the
	/// selector every frame.
	/// </summary>
	[SerializeField]
	private bool isActivate;

	// Use this for initialization
	void Start ()
	{
		BonusInfo.SetActive (false);

		WeaponBgSprite = weaponBG.GetComponent<UISprite>();
		weaponBG.SetActive (false);
		selector.gameObject.SetActive (false);

		// Everything after the first five characters of the object name must parse as an integer,
		// so a suffix of 12 gives level 12. Any other suffix throws here.
		currLock = Int32.Parse (this.name.Remove (0, 5));
		BoxCollider box = this.GetComponent<BoxCollider> ();
		box.size = new Vector3 (120, 200, 0);
		box.center = new Vector3 (0, -30, 0);

		//если уровень пройден
		if (isLevelPassed (currLock)) {
			if (currLock == 6 || currLock == 12 || currLock == 18) {
				OpenBonusLevel ();
			} else {
				OpenLevel ();
			}
			// Timers are loaded here only for passed levels. Update's idle polling still calls
			// ChecTimer for locked ones once the cached default end time differs from
			// PlayerInfo's.
			if(currLock == 6 || currLock == 12 || currLock == 18|| currLock == 24 || currLock == 30)
			    ChecTimer();
		} else {
			if (currLock == 6 || currLock == 12 || currLock == 18) {
				CloseBonusLevel ();
			} else {
				CloseLevel ();
			}
		}

		// A value outside 1 to 9 leaves the sprite as set in the scene but still wires the click
		// with that value.
		if (needShowBonus == 0) {
			BonusSprite.gameObject.SetActive (false);
		} else {
			ChangeBonusIcon ();
			BonusClick.onPress += BonusInfoClick;
		}

	}

	/// <summary>
	/// NGUI reports both press and release; only the press (state true) opens the info popup.
	/// </summary>
	void BonusInfoClick(GameObject go, bool state)
	{
		if(state)
		{
			AudioManager.Instance.PlaySound(AudioTags.click);
			InfoController.Instance.ShowInformationPopup(needShowBonus);
		}
	}

	void ChangeBonusIcon(){
		if (needShowBonus == 1) {
			if(!PlayerInfo.Instance.MedKitOpen)
			    BonusSprite.spriteName = "healing_disabled";
			else
				BonusSprite.spriteName = "healing_enabled";

			BonusSprite.width = 122;
			BonusSprite.height = 124;
		}

		if (needShowBonus == 2) {
			BonusSprite.spriteName = "level_icon_info1";

			BonusSprite.width = 141;
			BonusSprite.height = 126;
		}

		if (needShowBonus == 3) {
			if(!PlayerInfo.Instance.ImmortalOpen)
			    BonusSprite.spriteName = "invulnerability_disabled";
			else
				BonusSprite.spriteName = "invulnerability_enabled";

			BonusSprite.width = 117;
			BonusSprite.height = 117;
		}
		
		if (needShowBonus == 4) {
			BonusSprite.spriteName = "level_icon_info2";

			BonusSprite.width = 122;
			BonusSprite.height = 119;
		}

		// Weapon bonuses 5, 8 and 9 show the weapon background. It is white when WeaponBuy at
		// index 1, 2 or 3 respectively is set, and grey otherwise.
		if (needShowBonus == 5) {
			weaponBG.SetActive (true);
			Debug.Log("Weapon" + needShowBonus);
			Debug.Log("Weapon player prefs is:" + PlayerInfo.Instance.WeaponBuy[3]);

			if(PlayerInfo.Instance.WeaponBuy[1])
			{
				WeaponBgSprite.color = new Color(1, 1, 1);
			}
			else
			{
				WeaponBgSprite.color = new Color(0.5f, 0.5f, 0.5f);
			}
			BonusSprite.spriteName = "item_weapon-2";

			BonusSprite.width = 90;
			BonusSprite.height = 85;
		}

		if (needShowBonus == 6) {
			if(!PlayerInfo.Instance.AngryOpen)
				BonusSprite.spriteName = "rage_enabled-копия";
			else
				BonusSprite.spriteName = "rage_enabled";

			BonusSprite.width = 118;
			BonusSprite.height = 134;
		}

		if (needShowBonus == 7) {
			if(!PlayerInfo.Instance.AirStrikeOpen)
			    BonusSprite.spriteName = "airstrike_disabled";
			else
				BonusSprite.spriteName = "airstrike_enabled-копия";

			BonusSprite.width = 117;
			BonusSprite.height = 121;
		}

		if (needShowBonus == 8) {
			weaponBG.SetActive (true);

			if(PlayerInfo.Instance.WeaponBuy[2])
			{
				WeaponBgSprite.color = new Color(1, 1, 1);
			}
			else
			{
				WeaponBgSprite.color = new Color(0.5f, 0.5f, 0.5f);
			}
			BonusSprite.spriteName = "item_weapon-3";

			BonusSprite.width = 90;
			BonusSprite.height = 85;
		}

		if (needShowBonus == 9) {
			if(PlayerInfo.Instance.WeaponBuy[3])
			{
				WeaponBgSprite.color = new Color(1, 1, 1);
			}
			else
			{
				WeaponBgSprite.color = new Color(0.5f, 0.5f, 0.5f);
			}
			weaponBG.SetActive (true);
			BonusSprite.spriteName = "item_weapon-4";

			BonusSprite.width = 90;
			BonusSprite.height = 85;
		}
	}

	void OpenLevel()
	{
		MainIcon.spriteName = "marker-level_available";
		selector.spriteName = "market-mini_green";
		LabelBack.spriteName = "label-label_green";
		// The cursor shows completed only if this level itself is in LevelPass. That is a
		// different test from the prerequisite check that opened the level.
		if (PlayerInfo.Instance.LevelPass.Contains (currLock)) {
			Cursor.spriteName = "icon_completed";
			Cursor.width = 36;
			Cursor.height = 38;
		} else {
			Cursor.spriteName = "icon_level";
			Cursor.width = 46;
			Cursor.height = 46;
		}
	}

	void OpenBonusLevel()
	{
		MainIcon.spriteName = "marker-spec_closed";
		selector.spriteName = "market-mini_yellow";
		LabelBack.spriteName = "label-label_yellow";
		if (PlayerInfo.Instance.LevelPass.Contains (currLock)) {
			Cursor.spriteName = "icon_completed";
			Cursor.width = 36;
			Cursor.height = 38;
		} else {
			Cursor.spriteName = "icon_level";
			Cursor.width = 46;
			Cursor.height = 46;
		}
	}
	
	void CloseBonusLevel()
	{
		MainIcon.spriteName = "marker-spec_closed";
		selector.spriteName = "market-mini_yellow";
		LabelBack.spriteName = "label-label_yellow";
		Cursor.spriteName = "icon_special";
		Cursor.width = 22;
		Cursor.height = 38;
	}

	void CloseLevel()
	{
		MainIcon.spriteName = "marker-level_closed";
		selector.spriteName = "marker-mini_red";
		LabelBack.spriteName = "label-label_red";
		Cursor.spriteName = "icon_level";
		Cursor.width = 46;
		Cursor.height = 46;
	}

	//внутренняя проверка пройден ли уровень
	bool isLevelPassed(int level)
	{
		// 999 skips the lookup and counts as passed; any other level must be 1 or more to index
		// LocationConfig.Locations. The result is true when every CloseLevel entry is in
		// LevelPass, or when that list is empty.
		if (level == 999) {return true;}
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

	void DeactivateSelector()
	{
		selector.gameObject.SetActive (false);
		isActivate = false;
	}

	void ActivateSelector()
	{
		selector.gameObject.SetActive (true);
		isActivate = true;
	}
	
	/// <summary>
	/// Stops the countdown. With the cached end time unchanged, ChecNewTimer stays true and
	/// BonusInfo stays shown until PlayerInfo holds a new end time.
	/// </summary>
	void CompleteTimer()
	{
		needUpdateTimer = false;
		BonusInfo.SetActive (true);
	}
	
	/// <summary>
	/// Returns true only for the five timer levels whose cached end time equals PlayerInfo's. Every
	/// other level gets false, so Update calls ChecTimer for it on every idle frame.
	/// </summary>
	public bool ChecNewTimer()
	{
		if (currLock == 6) {
			if(timetoContinue == PlayerInfo.Instance.Bonus1Timer)
				return true;
		}
		if (currLock == 12) {
			if(timetoContinue == PlayerInfo.Instance.Bonus2Timer)
				return true;
		}
		if (currLock == 18) {
			if(timetoContinue == PlayerInfo.Instance.Bonus3Timer)
				return true;
		}
		if (currLock == 24) {
			if(timetoContinue == PlayerInfo.Instance.Bonus4Timer)
				return true;
		}
		if (currLock == 30) {
			if(timetoContinue == PlayerInfo.Instance.Bonus5Timer)
				return true;
		}
		
		return false;
	}
	
	public void ChecTimer()
	{
		if (currLock == 6) {
			bonusTimerActive = PlayerInfo.Instance.BonusLevel1TimerActive;
			timetoContinue = PlayerInfo.Instance.Bonus1Timer;
		}
		if (currLock == 12) {
			bonusTimerActive = PlayerInfo.Instance.BonusLevel2TimerActive;
			timetoContinue = PlayerInfo.Instance.Bonus2Timer;
		}
		if (currLock == 18) {
			bonusTimerActive = PlayerInfo.Instance.BonusLevel3TimerActive;
			timetoContinue = PlayerInfo.Instance.Bonus3Timer;
		}
		if (currLock == 24) {
			bonusTimerActive = PlayerInfo.Instance.BonusLevel4TimerActive;
			timetoContinue = PlayerInfo.Instance.Bonus4Timer;
		}
		if (currLock == 30) {
			bonusTimerActive = PlayerInfo.Instance.BonusLevel5TimerActive;
			timetoContinue = PlayerInfo.Instance.Bonus5Timer;
		}
		
		// BonusInfo is hidden in both cases; only CompleteTimer shows it.
		if(bonusTimerActive)
		{
			needUpdateTimer = true;
			BonusInfo.SetActive(false);
		}
		else
		{
			needUpdateTimer = false;
			BonusInfo.SetActive (false);
		}
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
		if (needUpdateTimer) {
			DateTime dt = DateTime.Now;
			
			int mins = (timetoContinue-dt).Minutes;
			int secs = (timetoContinue-dt).Seconds;
			int hours = (timetoContinue-dt).Hours;
			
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
			
			// Once the end time is reached, the countdown ends.
			if (timetoContinue <= dt) {
				CompleteTimer();
			}			

		} else {
			if(!ChecNewTimer())
				ChecTimer();
		}

		// activeInHierarchy is also false when a parent is hidden; in that case SetActive(true)
		// only sets the selector's own flag.
		if (isActivate && !selector.gameObject.activeInHierarchy)
			selector.gameObject.SetActive (true);
	}
}
