/*
 * Drives one location screen of level buttons and its mission-info panel, plus the fuel-paid,
 * timed search attached to bonus levels (LocationConfig type 2). Level numbers come from the
 * button names, and the chosen one is kept both in currLevel and in the shared
 * PlayerInfo.Instance.CurrLevel. The tap and launch handlers act only when CurrLevel falls in this
 * LocationNumber's block of six levels. LevelInfo fills the panel and, for bonus levels, hands off
 * to BonusLevelInfo (play the level) or BonusSearchInfo (start or collect a search);
 * _bonusIsLoadLevel tells LaunchLevel which of the two the button means. A search deducts fuel,
 * stores its finish time in PlayerInfo, is counted down in Update, and on collection spawns the
 * Bonus prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using ChartboostSDK;

public class LocationController : MonoBehaviour {

	/// <summary>
	/// 1-based index of this location, compared with the location derived from CurrLevel: levels
	/// 1–6 give 1, 7–12 give 2, and so on up to 25–30 giving 5.
	/// </summary>
	public int LocationNumber;
	
	/// <summary>
	/// Button listeners in on-screen order; OnEnable indexes them 0–5 by position within the
	/// location, and DeactivateBonusTimer needs at least five. Each GameObject name must parse as
	/// an int once its first five characters are dropped.
	/// </summary>
	public List<UIEventListener> Levels;
	public UIEventListener BackButton;
	
	public GameObject Base;
	public GameObject LocationSelecter;
	public GameObject readyButton;
	public UIEventListener LevelLaunch;
	
	
	public TweenPosition MissionInfo;
	
	
	public GameObject EnergyInfo;
	public UILabel EnergyInfoLabel;
	
	public UIEventListener TapToBonusLevel;
	public UIEventListener TapFromBonusLevel;
	
	/// <summary>
	/// Level number shown in the panel; ShowInformation and OnLevelClick set it before LevelInfo
	/// runs, because the bonus-tab check, the launch handlers and DeactivateBonusTimer all read it.
	/// </summary>
	private int currLevel;
	
	
	public GameObject Bonus;
	public GameObject Selecter;
	
	public List<List<int>> LevelClose;
	
	
	public UILabel levelName;
	public TweenPosition left;
	public TweenPosition right;
	
	
	
	private UILabel levelScoreNumbers;
	private UILabel levelRewardNumbers;
	
	private UILabel levelScore;
	private UILabel levelReward;
	private UILabel TimerLabel;
	private UILabel ClockLabel;
	private UILabel ButtonLabel;
	
	public GameObject Fuel;
	public GameObject Revard;
	
	public GameObject ButtonTweener;
	
	/// <summary>
	/// True while a bonus level's play view is shown, false while its search view is shown;
	/// CanActivateSearch branches on it.
	/// </summary>
	[SerializeField]
	private bool _bonusIsLoadLevel = true;
	
	
	/// <summary>
	/// Working copy of one bonus level's timer, loaded from PlayerInfo by BonusSearchInfo and set
	/// by ActivateBonusTimer. While needUpdateTimer is true, Update redraws the countdown every
	/// frame.
	/// </summary>
	private bool bonusTimerActive 					= false;
	private bool needUpdateTimer            		= false;
	private float timer                     		= 0;
	private float timerNeed                 		= 0;
	
	/// <summary>
	/// Local finish time of the running search; a default DateTime counts as already finished in
	/// IsTimerComplete.
	/// </summary>
	private DateTime timetoContinue;
	
	public UISprite LeftSprite;
	public UISprite RightSprite;
	
	
	public GameObject OkSprite;
	
	public GameObject TutorialStep1;
	public GameObject TutorialStep2;
	public GameObject TutorialStep3;
	
	public UIEventListener TutorialButton;
	
	public AlertBehaviour Alert;

    private bool isFirstClick;

	#region UnityCallbacks
	
	/// <summary>
	/// Caches the panel labels by fixed child paths under the parent's Panel/MissionInfo, so
	/// renaming those objects breaks lookup here. Then it subscribes the level, bonus-tab, launch
	/// and tutorial handlers. It also makes sure CurrLevel is never left at 0, because later code
	/// indexes LocationConfig.Locations[CurrLevel - 1].
	/// </summary>
	void Awake()
	{
		levelScore 			= transform.parent.FindChild("Panel").FindChild("MissionInfo").FindChild("BestSCORE").GetComponent<UILabel>();
		levelReward 		= transform.parent.FindChild("Panel").FindChild("MissionInfo").FindChild("Reward").GetComponent<UILabel>();
		TimerLabel 			= transform.parent.FindChild("Panel").FindChild("MissionInfo").FindChild("TimerLabel").GetComponent<UILabel>();
		ClockLabel 			= transform.parent.FindChild("Panel").FindChild("MissionInfo").FindChild("ClockLabel").GetComponent<UILabel>();
		ButtonLabel 		= transform.parent.FindChild("Panel").FindChild("MissionInfo").FindChild("Ready").FindChild("Label").GetComponent<UILabel>();
		
		
		levelScoreNumbers 	= transform.parent.FindChild("Panel").FindChild("MissionInfo").FindChild("Score Numbers").GetComponent<UILabel>();
		levelRewardNumbers 	= transform.parent.FindChild("Panel").FindChild("MissionInfo").FindChild("Reward Numbers").GetComponent<UILabel>();
		
		// onPress selects a level and onDoubleClick tries to launch it directly; both read the
		// level from the button name.
		foreach (UIEventListener one in Levels)
		{
			one.onPress += OnLevelClick;
			one.onDoubleClick += DoubleClickEvent;
		}
		
		
		
		TapToBonusLevel.onPress += TapToBonusLevelEvent;
		TapFromBonusLevel.onPress += TapFromBonusLevelEvent;
		
	
		MissionInfo.gameObject.SetActive(true);
		
		// If CurrLevel is 0 it becomes 1; if reading it throws, the catch also writes 1.
		try
		{
			if (PlayerInfo.Instance.CurrLevel == 0)
			{
				PlayerInfo.Instance.CurrLevel = 1;
			}
		}
		catch
		{
			PlayerInfo.Instance.CurrLevel = 1;
		}
		finally
		{
		}
		
		// The first tutorial step shows until LaunchLevel marks the level tutorial complete.
		if (!PlayerInfo.Instance.TutorialLevelComplet)
		{
			if (TutorialStep1)
			{
				TutorialStep1.SetActive(true);
			}
		}
		
		LevelLaunch.onPress += LaunchLevel;
		
		Fuel.SetActive(false);
		Revard.SetActive(false);
		
		
		if (TutorialButton)
		{
			// Tutorial button moves from step 1 to step 2; both step objects must be assigned when
			// the button is.
			TutorialButton.onClick += (go) => 
			{
				TutorialStep1.SetActive(false);
				TutorialStep2.SetActive(true);
			};
		}
		// Builds the initial selection right away. Unity also calls OnEnable after Awake on an
		// active object, so this setup runs a second time immediately afterwards.
		OnEnable();
		
	}
	
	
	/// <summary>
	/// Restores the selection each time the screen is shown. It converts the global CurrLevel into
	/// a 1–6 position within a location and selects that button if its level is unlocked, otherwise
	/// the first button. While the level tutorial is unfinished, it always starts from level 1.
	/// </summary>
	void OnEnable()
	{
        if (!PlayerInfo.Instance.TutorialLevelComplet)
        {
            PlayerInfo.Instance.CurrLevel = 1;
        }


        int currLevelTemp;

        // Example: CurrLevel 14 falls in 13–18, so 14 − 12 = 2 and Levels[1] is tried. Values 1–6,
        // 999 and anything above 30 pass through unchanged.
        if(PlayerInfo.Instance.CurrLevel > 6 && PlayerInfo.Instance.CurrLevel < 13)
        {
            currLevelTemp = PlayerInfo.Instance.CurrLevel - 6;
        }
        else if(PlayerInfo.Instance.CurrLevel > 12 && PlayerInfo.Instance.CurrLevel < 19)
        {
            currLevelTemp = PlayerInfo.Instance.CurrLevel - 12;
        }
        else if(PlayerInfo.Instance.CurrLevel > 18 && PlayerInfo.Instance.CurrLevel < 25)
        {
            currLevelTemp = PlayerInfo.Instance.CurrLevel - 18;
        }
        else if(PlayerInfo.Instance.CurrLevel > 24 && PlayerInfo.Instance.CurrLevel < 31)
        {
            currLevelTemp = PlayerInfo.Instance.CurrLevel - 24;
        }
        else
        {
            currLevelTemp = PlayerInfo.Instance.CurrLevel;
        }

        // 999 is handled as a special level: location 1 shows its first button, and other
        // locations fall back to position 1.
        if(currLevelTemp == 999 )
        {
            if (LocationNumber == 1)
            {
                Debug.LogError("start show information ");
                ShowInformation(Levels[0].gameObject);
                return;
            }
            else
                currLevelTemp = 1;
        }

        // Any out-of-range index or unparsable name drops to the catch, which selects the first
        // button.
        try
        {
            string lvlName = Levels[currLevelTemp - 1].gameObject.name;
            int level  = int.Parse(lvlName.Remove(0, 5));
            
            if (isLevelPassed(level))
            {
                ShowInformation(Levels[currLevelTemp - 1].gameObject);
            }
            else
            {
                ShowInformation(Levels[0].gameObject);
            }
        }
        catch
        {
            // The first button is the fallback both for a locked level and for a failed lookup.
            ShowInformation(Levels[0].gameObject);
        }
		
	}
	
	
	#endregion
	
	#region TapToBonusLevel
	
	
	/// <summary>
	/// Switches a bonus level's panel to its search view. This happens only on press-down, only for
	/// the location holding CurrLevel, and only once that level has a nonzero best score, so the
	/// level must be played before it can be searched.
	/// </summary>
	private void TapFromBonusLevelEvent(GameObject go, bool state = true)
	{
		if (state)
		{
			
			int tempLevel   = PlayerInfo.Instance.CurrLevel;
			int CurrLoc     = 0;
			
			// Same level-to-location mapping as in the other handlers; anything at or below 6 (0
			// included) counts as location 1, and anything above 30 gives 0, which matches no
			// location.
			if (tempLevel <= 6)
			{
				CurrLoc = 1;
			}
			else if (tempLevel > 6 && tempLevel < 13)
			{
				CurrLoc = 2;
			}
			else if (tempLevel > 12 && tempLevel < 19)
			{
				CurrLoc = 3;
			}
			else if (tempLevel > 18 && tempLevel < 25)
			{
				CurrLoc = 4;
			}
			else if (tempLevel > 24 && tempLevel < 31)
			{
				CurrLoc = 5;
			}
			
			if (LocationNumber == CurrLoc)
			{
				if (PlayerInfo.Instance.LevelBestScore[currLevel] > 0)
				{
					AudioManager.Instance.PlaySound(25);

					// In NGUI the higher depth draws on top, so these two values bring the
					// right-hand (search) tab to the front; TapToBonusLevelEvent swaps them back.
					LeftSprite.depth 	= 0;
					RightSprite.depth 	= 1;
					_bonusIsLoadLevel = false;
					BonusSearchInfo(currLevel);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Switches a bonus level's panel back to its play view. The click sound plays even when this
	/// screen is not the current location.
	/// </summary>
	private void TapToBonusLevelEvent(GameObject go, bool state = true)
	{
		if (state)
		{
			AudioManager.Instance.PlaySound(25);
			
			int tempLevel   = PlayerInfo.Instance.CurrLevel;
			int CurrLoc     = 0;
			
			if (tempLevel <= 6)
			{
				CurrLoc = 1;
			}
			else if (tempLevel > 6 && tempLevel < 13)
			{
				CurrLoc = 2;
			}
			else if (tempLevel > 12 && tempLevel < 19)
			{
				CurrLoc = 3;
			}
			else if (tempLevel > 18 && tempLevel < 25)
			{
				CurrLoc = 4;
			}
			else if (tempLevel > 24 && tempLevel < 31)
			{
				CurrLoc = 5;
			}
			
			if (LocationNumber == CurrLoc)
			{
				LeftSprite.depth 	= 1;
				RightSprite.depth 	= 0;
				
				_bonusIsLoadLevel   = true;
				BonusLevelInfo(currLevel);
			}
		}
	}
	
	#endregion
	
	/// <summary>
	/// Double-click launch. It goes through LaunchLevelDoubleClick only if the level is unlocked,
	/// otherwise it shows a localized alert; a Chartboost interstitial is requested at the default
	/// location either way.
	/// </summary>
	private void DoubleClickEvent(GameObject go)
	{
		int level  = int.Parse(go.name.Remove(0, 5));
		Debug.Log("Location Selected " + level);
		if (isLevelPassed(level))
		{
			LaunchLevelDoubleClick(go);
		}
		else
		{
			Alert.ShowAlert(LocalizationUI.Request("Level_NotComplet"), false, 5);
		}

        Chartboost.showInterstitial(CBLocation.Default);
		
	}
	
	#region Level Informations
	
	/// <summary>
	/// Fills the mission panel for one level from LocationConfig (1-based, so level n reads
	/// Locations[n - 1]) and PlayerInfo.LevelBestScore (indexed by the level itself). Type 1 shows
	/// a normal level with energy cost and star reward. Type 2 shows the bonus tabs and picks play
	/// or search view from the best score. Other types only set the name and best score.
	/// </summary>
	private void LevelInfo(int level)
	{
        // 999 is mapped to 1 for every lookup below, including LevelBestScore.
        if (level == 999)
        {
            level = 1;
        }

		levelName.text 		= LocalizationUI.Request(LocationConfig.Locations[level - 1].Name);
		Revard.SetActive(false);
		Fuel.SetActive(false);
		int type 			= LocationConfig.Locations[level - 1].Type;
		
		string bestScore 	= PlayerInfo.Instance.LevelBestScore[level].ToString();
        levelScore.text 	= LocalizationUI.Request("BestScore");
		levelScoreNumbers.text 	= bestScore;
		
		
		
		string reward ;
		
		// Both branches read the same EasyPoint reward; only the check mark differs, shown once
		// the level has any best score.
		if (PlayerInfo.Instance.LevelBestScore[level] == 0)
		{
			reward = LocationConfig.Locations[level - 1].EasyPoint.ToString();
			OkSprite.SetActive(false);
		}
		else
		{
			reward = LocationConfig.Locations[level - 1].EasyPoint.ToString();
			OkSprite.SetActive(true);
		}
		
		
		// The button tweener appears only on location 1, in both the type 1 and the type 2 branch.
		if (type == 1)
		{
			
			if (LocationNumber == 1)
			{
				ButtonTweener.SetActive(true);
			}
			else
			{
				ButtonTweener.SetActive(false);
			}
			
			TapToBonusLevel.gameObject.SetActive(false);
			TapFromBonusLevel.gameObject.SetActive(false);
			
			needUpdateTimer = false;
			ButtonLabel.text = LocalizationUI.Request("Ready");
			Fuel.SetActive(true);
			FuelIconChange(level);
			TimerLabel.gameObject.SetActive(false);
			ClockLabel.gameObject.SetActive(false);
			EnergyInfo.SetActive(true);
			EnergyInfoLabel.text = LocationConfig.Locations[level - 1].EnergyNeed.ToString();
			Revard.SetActive(true);
			RewardIconChange(3);
			levelReward.text = LocalizationUI.Request("Reward");
			levelRewardNumbers.text = reward;
			ButtonLabel.text 	= LocalizationUI.Request("Ready");
			
		}
		else if (type == 2)
		{
			TapToBonusLevel.gameObject.SetActive(true);
			TapFromBonusLevel.gameObject.SetActive(true);
			
			int bestScoreValue = int.Parse(bestScore);
			
			if (LocationNumber == 1)
			{
				ButtonTweener.SetActive(true);
			}
			else
			{
				ButtonTweener.SetActive(false);
			}
			
			// Reads currLevel, not level; the callers set both to the same value before calling,
			// so the search tab turns grey until the bonus level has been scored.
			if (PlayerInfo.Instance.LevelBestScore[currLevel] == 0)
			{
				RightSprite.color = new Color(0.5f, 0.5f, 0.5f);
			}
			else
			{
				RightSprite.color = new Color(1f, 1f, 1f);
			}
			
			
			// An unplayed bonus level opens on its play view, and a scored one opens on its search
			// view. This matches the gate in TapFromBonusLevelEvent.
			if (bestScoreValue == 0)
			{
				LeftSprite.depth 	= 1;
				RightSprite.depth 	= 0;

				_bonusIsLoadLevel   = true;
				BonusLevelInfo(level);
			}
			else
			{
				LeftSprite.depth 	= 0;
				RightSprite.depth 	= 1;
				_bonusIsLoadLevel 	= false;
				BonusSearchInfo(level);
			}
			
		}
	}
	
	/// <summary>
	/// 1 = cash, 2 = diamond, 3 = star, each drawn 44 high; any other value leaves the current
	/// sprite and size.
	/// </summary>
	private void RewardIconChange(int iconType)
	{
		UISprite icon = Revard.GetComponent<UISprite>();
		
		
		if (iconType == 1)
		{
			icon.spriteName = "icon_cash";		
			icon.height = 44;
			icon.width = 60;		
		}
		else if (iconType == 2)
		{
			icon.spriteName = "icon_diamond";
			icon.height = 44;
			icon.width = 52;		
		}
		else if (iconType == 3)
		{
			icon.spriteName = "icon_star";
			icon.height = 44;
			icon.width = 46;	
		}	
	}
	
	/// <summary>
	/// 99 is used as a marker for the fuel icon in the search views. Any other value is a level
	/// number whose MoneyType chooses the icon: 1 gives cash, and every other value gives diamond.
	/// </summary>
	private void FuelIconChange(int level)
	{
		UISprite icon = Fuel.GetComponent<UISprite>();
		if (level == 99)
		{
			icon.spriteName = "icon_fuel";
			icon.height = 46;
			icon.width = 36;	
		}
		else
		{
			int moneyType = LocationConfig.Locations[level - 1].MoneyType;
			
			if (moneyType == 1)
			{
				icon.spriteName = "icon_cash";
				icon.height = 44;
				icon.width = 60;
			}
			else
			{
				icon.spriteName = "icon_diamond";
				icon.height = 44;
				icon.width = 52;
			} 
		}
		
		
	}
	
	
	/// <summary>
	/// Shows a bonus level's search view in one of three states, using BonusValue1 as the prize,
	/// BonusType for its icon and SearchNeedMoney as the fuel cost. The states are: search finished
	/// (button says Get), search running (countdown) and no search (button says Search).
	/// </summary>
	private void BonusSearchInfo(int level)
	{
		Debug.Log("Tap");
		OkSprite.SetActive(false);
		
		levelName.text 		= LocalizationUI.Request(LocationConfig.Locations[ level - 1].Name);
		int type 			= LocationConfig.Locations[level - 1].Type;
		
		EnergyInfo.SetActive(false);
		
		int bonusType 			= LocationConfig.Locations[level - 1].BonusType;
		string reward 			= LocationConfig.Locations[level - 1].BonusValue1.ToString();
		string FuelNeed 		= LocationConfig.Locations[level - 1].SearchNeedMoney.ToString();
		
		// Stops any countdown from an earlier view; only the running-search branch turns it back
		// on.
		needUpdateTimer = false;
		
		// Only levels 6, 12, 18, 24 and 30 have persisted timer slots; for any other level
		// bonusTimerActive and timetoContinue keep whatever they held before.
		if (level == 6)
		{
			bonusTimerActive 	= PlayerInfo.Instance.BonusLevel1TimerActive;
			timetoContinue 		= PlayerInfo.Instance.Bonus1Timer;
		}
		else if (level == 12)
		{
			bonusTimerActive 	= PlayerInfo.Instance.BonusLevel2TimerActive;
			timetoContinue 		= PlayerInfo.Instance.Bonus2Timer;
		}
		else if (level == 18)
		{
			bonusTimerActive 	= PlayerInfo.Instance.BonusLevel3TimerActive;
			timetoContinue 		= PlayerInfo.Instance.Bonus3Timer;
		}
		else if (level == 24)
		{
			bonusTimerActive 	= PlayerInfo.Instance.BonusLevel4TimerActive;
			timetoContinue 		= PlayerInfo.Instance.Bonus4Timer;
		}
		else if (level == 30)
		{
			bonusTimerActive 	= PlayerInfo.Instance.BonusLevel5TimerActive;
			timetoContinue 		= PlayerInfo.Instance.Bonus5Timer;
		}
		
		if (bonusTimerActive)
		{
			
			ButtonTweener.SetActive(false);
			
			// Finished search: the timer labels are shown and then hidden again further down, so
			// the panel ends with the prize, the fuel cost and an active Get button.
			if (IsTimerComplete())
			{
				Debug.Log("timerComplet");
				TimerLabel.gameObject.SetActive(true);
				ClockLabel.gameObject.SetActive(true);
				ButtonLabel.text 	= LocalizationUI.Request("Get");
				ButtonTweener.SetActive(true);
				
				levelScore.text 		= LocalizationUI.Request("BonusLevelSearch");
				levelScoreNumbers.text 	= reward;
				
				levelReward.text = LocalizationUI.Request("BonusLevelNeed");
				levelRewardNumbers.text = FuelNeed;
				
				Revard.SetActive(true);
				RewardIconChange(bonusType);
				Fuel.SetActive(true);
				FuelIconChange(99);
				
				
				LevelLaunch.gameObject.SetActive(true);
				TimerLabel.gameObject.SetActive(false);
				ClockLabel.gameObject.SetActive(false);
				
				
			}
			else
			{
				
				Revard.SetActive(true);
				RewardIconChange(bonusType);
				Fuel.SetActive(true);
				FuelIconChange(99);
				
				
				
				Debug.Log("TimerTick");
				// While the countdown runs the launch button stays hidden, and CompleteTimer
				// re-shows it; pressing launch therefore only reaches DeactivateBonusTimer once
				// the search has finished.
				LevelLaunch.gameObject.SetActive(false);
				TimerLabel.gameObject.SetActive(true);
				ClockLabel.gameObject.SetActive(true);
				
				
				
				levelScore.text = LocalizationUI.Request("BonusLevelSearch");
				levelScoreNumbers.text = reward;
				
				levelReward.text = LocalizationUI.Request("BonusLevelNeed");
				levelRewardNumbers.text = FuelNeed;

				// This text stays on ClockLabel only until the next Update, which overwrites it
				// because needUpdateTimer is set below.
				float need 				= 5;
				
				TimerLabel.text 		= LocalizationUI.Request("Timer");
				TimerLabel.gameObject.SetActive(false);
				
				ClockLabel.text = need.ToString();
				
				needUpdateTimer = true;
				
			}
		}
		else
		{
			
			
			Revard.SetActive(true);
			RewardIconChange(bonusType);
			Fuel.SetActive(true);
			FuelIconChange(99);
			
			
			Debug.Log("notStart");
			LevelLaunch.gameObject.SetActive(true);
			
			
			levelScore.text = LocalizationUI.Request("BonusLevelSearch");
			levelScoreNumbers.text = reward;
			
			levelReward.text = LocalizationUI.Request("BonusLevelNeed");
			levelRewardNumbers.text = FuelNeed;
			
			ButtonLabel.text 		= LocalizationUI.Request("Search");
			
			
			
			// The search tutorial's pointer stays on the Search button until CanActivateSearch
			// marks it complete.
			if (!PlayerInfo.Instance.TutorialSearchComplet)
			{
				TutorialStep3.SetActive(true);
			}
			
			TimerLabel.gameObject.SetActive(false);
			ClockLabel.gameObject.SetActive(false);
		}
		
		
	}
	
	
	/// <summary>
	/// Shows a bonus level's play view: unlock state, star reward (EasyPoint), fuel-type cost icon,
	/// best score and energy cost. When the level is locked, the Ready button and both tabs are
	/// hidden.
	/// </summary>
	private void BonusLevelInfo(int level)
	{
		levelName.text 		= LocalizationUI.Request(LocationConfig.Locations[ level - 1].Name);
		
		int type 			= LocationConfig.Locations[level - 1].Type;
		
		EnergyInfo.SetActive(false);
		
		LevelLaunch.gameObject.SetActive(true);
		
		// The check mark is only switched on here, never off; LevelInfo sets it before this runs.
		if (isLevelPassed(level))
		{
			readyButton.SetActive(true);
			if (PlayerInfo.Instance.LevelBestScore[level] > 0)
			{
				OkSprite.SetActive(true);
			}
			
		}
		else
		{
			readyButton.SetActive(false);
			TapToBonusLevel.gameObject.SetActive(false);
			TapFromBonusLevel.gameObject.SetActive(false);
		}
		
		
		string rewardText = LocalizationUI.Request("Reward");
		
		
		ButtonLabel.text 	= LocalizationUI.Request("Ready");
		Revard.SetActive(true);
		RewardIconChange(3);
		
		Fuel.SetActive(true);
		FuelIconChange(level);
		TimerLabel.gameObject.SetActive(false);
		ClockLabel.gameObject.SetActive(false);
		
		
		levelReward.text = rewardText;
		
		Debug.Log("Revard Value " + LocationConfig.Locations[level - 1].EasyPoint.ToString());
		levelRewardNumbers.text = LocationConfig.Locations[level - 1].EasyPoint.ToString();
		
		string bestScore 	= string.Empty;
		
		bestScore 			= PlayerInfo.Instance.LevelBestScore[level].ToString();
		levelScore.text 	= LocalizationUI.Request("BestScore");
		levelScoreNumbers.text 	= bestScore;
		
		EnergyInfo.SetActive(true);
		
		EnergyInfoLabel.text = LocationConfig.Locations[level - 1].EnergyNeed.ToString();
		
	}
	
	
	#endregion
	
	/// <summary>
	/// Compares against local DateTime.Now, so a change to the device clock moves the finish time;
	/// a timer reset to new DateTime() always reports complete.
	/// </summary>
	private bool IsTimerComplete()
	{
		DateTime CurrTimer = DateTime.Now;
		
		if (timetoContinue <= CurrTimer)
		{
			return true;
		}
		
		return false;
	}
	
	public void Activate()
	{
		MissionInfo.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Double-click path: it checks energy against CurrLevel's EnergyNeed and loads currLevel, with
	/// no bonus-view branching. CurrLevel 999 or above 30 maps to location 0, so in that case
	/// nothing happens.
	/// </summary>
	private void LaunchLevelDoubleClick(GameObject go)
	{
		
		int tempLevel   = PlayerInfo.Instance.CurrLevel;
		int CurrLoc     = 0;
		
		if (tempLevel <= 6)
		{
			CurrLoc = 1;
		}
		else if (tempLevel > 6 && tempLevel < 13)
		{
			CurrLoc = 2;
		}
		else if (tempLevel > 12 && tempLevel < 19)
		{
			CurrLoc = 3;
		}
		else if (tempLevel > 18 && tempLevel < 25)
		{
			CurrLoc = 4;
		}
		else if (tempLevel > 24 && tempLevel < 31)
		{
			CurrLoc = 5;
		}
		
		if (LocationNumber == CurrLoc)
		{
			Debug.Log("Currloc " + CurrLoc + "/LocationNumber " + LocationNumber);
			
			Debug.LogError(base.name);
			
			int templevel = PlayerInfo.Instance.CurrLevel;
			Debug.Log("Level" + templevel);
			int TypeS 	= LocationConfig.Locations[templevel - 1].Type;
			
			int playerEnergy = PlayerInfo.Instance.Energy;
			
			Debug.Log("Type" + TypeS);
			int energyRequired = LocationConfig.Locations[templevel - 1].EnergyNeed;
			if (playerEnergy >= energyRequired)
			{
				// Loads currLevel, which the onPress selection has set to the same level as
				// CurrLevel.
				mainMenuController.Instance.LoadLevel(currLevel);
			}
			else
			{
				mainMenuController.Instance.EnergyBuyPopup.SetActive(true);
			}
			
		}
		else
		{
			
			
			
		}
	}
	/// <summary>
	/// Handler for the launch button on press-down. It finishes the level tutorial on first use,
	/// then for the current location starts the level or opens the energy shop, or, for a bonus
	/// level, hands off to CanActivateSearch.
	/// </summary>
	private void LaunchLevel(GameObject go, bool state = true)
	{
		if (state)
		{
			if (!PlayerInfo.Instance.TutorialLevelComplet)
			{
				TutorialStep2.SetActive(false);
				PlayerInfo.Instance.TutorialLevelComplet = true;
			}
			
			int tempLevel   = PlayerInfo.Instance.CurrLevel;
			int CurrLoc     = 0;
			
			Debug.Log("Activelevel " + tempLevel);
			
			if (tempLevel <= 6)
			{
				CurrLoc = 1;
			}
			else if (tempLevel > 6 && tempLevel < 13)
			{
				CurrLoc = 2;
			}
			else if (tempLevel > 12 && tempLevel < 19)
			{
				CurrLoc = 3;
			}
			else if (tempLevel > 18 && tempLevel < 25)
			{
				CurrLoc = 4;
			}
			else if (tempLevel > 24 && tempLevel < 31)
			{
				CurrLoc = 5;
			}
            else
            {
                // Unlike the other handlers, out-of-range values map to location 1 here, so
                // CurrLevel 999 launches from location 1.
                CurrLoc = 1;
            }
			
			if (LocationNumber == CurrLoc)
			{
				AudioManager.Instance.PlaySound(14);
				Debug.Log("Currloc " + CurrLoc + "/LocationNumber " + LocationNumber);
				
				int templevel = PlayerInfo.Instance.CurrLevel;
                // 999 is loaded straight away, with no config lookup and no energy check.
                if (templevel == 999)
                {
                    mainMenuController.Instance.LoadLevel(currLevel);
                }
                else
                {
                    Debug.Log("Level" + templevel);
                    int TypeS = LocationConfig.Locations[templevel - 1].Type;

                    int playerEnergy = PlayerInfo.Instance.Energy;

                    Debug.Log("Type" + TypeS);
                    if (TypeS == 1)
                    {
                        int energy = PlayerInfo.Instance.Energy;
                        int EnergyRequire = LocationConfig.Locations[PlayerInfo.Instance.CurrLevel - 1].EnergyNeed;
                        Debug.Log(energy + "/" + EnergyRequire);
                        if (energy < EnergyRequire)
                        {
                            Debug.Log("energy");
                            mainMenuController.Instance.EnergyBuyPopup.SetActive(true);
                        }
                        else
                        {
                            mainMenuController.Instance.LoadLevel(currLevel);
                        }
                    }
                    else
                    {
                        // Every non-type-1 level goes this way; the current view
                        // (_bonusIsLoadLevel) decides between playing and searching.
                        CanActivateSearch(templevel, playerEnergy);
                    }

                }//конец проверки 999
				
			}
			else
			{
				
				
			}
		}
	}
	
	/// <summary>
	/// Runs the launch button for a bonus level. In play view it works like a normal level launch.
	/// In search view it needs an internet connection; then it either collects a running timer,
	/// starts a paid search, gives the tutorial one free search, or clears the slot and offers fuel
	/// for sale.
	/// </summary>
	private void CanActivateSearch(int level, int _energy)
	{
		int energyRequired = LocationConfig.Locations[level - 1].EnergyNeed;
		
		if (_bonusIsLoadLevel)
		{
			if (_energy >= energyRequired)
			{
				mainMenuController.Instance.LoadLevel(currLevel);	
			}
			else
			{
				mainMenuController.Instance.EnergyBuyPopup.SetActive(true);
			}
		}
		else
		{
			
			// Without a connection, info popup 14 is shown and nothing changes.
			if (PlayerInfo.Instance.CheckForInternetConnection())
			{
				if (bonusTimerActive)
				{
					DeactivateBonusTimer();
				}
				else
				{
					
					int fuel = PlayerInfo.Instance.Fuel;
					int need = LocationConfig.Locations[level - 1].SearchNeedMoney;
					
					Debug.Log("FUEL NEED " + need);
					Debug.Log("NEED " + fuel);
					
					if (fuel >= need)
					{
						
						if (TutorialStep3)
						{
							TutorialStep3.SetActive(false);
							PlayerInfo.Instance.TutorialSearchComplet = true;
						}
						// Fuel is deducted before the timer starts, and ActivateBonusTimer saves
						// PlayerInfo, so both changes are stored together. Example: fuel 10,
						// SearchNeedMoney 4 leaves 6.
						PlayerInfo.Instance.Fuel -= need;
						ActivateBonusTimer();
						
					}
					else
					{
						// The first search during the tutorial starts even without enough fuel,
						// and no fuel is deducted.
						if (!PlayerInfo.Instance.TutorialSearchComplet)
						{
							if (TutorialStep3)
							{
								TutorialStep3.SetActive(false);
							}
							PlayerInfo.Instance.TutorialSearchComplet = true;
							ActivateBonusTimer();
						}
						else
						{
							// Without fuel, the stored slot for this bonus level is reset
							// (inactive, default time) before the purchase popup opens.
							if (level == 6)
							{
								
								PlayerInfo.Instance.BonusLevel1TimerActive = false;
								PlayerInfo.Instance.Bonus1Timer = new DateTime();  
								
							}
							else if (level == 12)
							{
								PlayerInfo.Instance.BonusLevel2TimerActive = false;
								PlayerInfo.Instance.Bonus2Timer = new DateTime();  
								
							}
							else if (level == 18)
							{
								PlayerInfo.Instance.BonusLevel3TimerActive = false;
								PlayerInfo.Instance.Bonus3Timer = new DateTime();  
								
							}
							else if (level == 24)
							{
								PlayerInfo.Instance.BonusLevel4TimerActive = false;
								PlayerInfo.Instance.Bonus4Timer = new DateTime();  
								
							}
							else if (level == 30)
							{
								PlayerInfo.Instance.BonusLevel5TimerActive = false;
								PlayerInfo.Instance.Bonus5Timer = new DateTime();  
								
							}
							
							mainMenuController.Instance.ShowBounusBuyPopub(LocalizationUI.Request("Alert_Not_Fuel"), false, 3);
							Debug.Log("NOTFUEL");
						}
						
					}
				}
			}
			else
			{
				InfoController.Instance.ShowInformationPopup(14);
				
			}
			
			
			
		}
	}
	
	
	/// <summary>
	/// Starts a search countdown: it hides the launch button, computes and stores the finish time,
	/// shows it as hour:minute (minutes not zero-padded, e.g. 14:5) until Update takes over, and
	/// saves PlayerInfo.
	/// </summary>
	private void ActivateBonusTimer()
	{
		Debug.Log("Activate");
		bonusTimerActive = true;
		
		Debug.Log("TimerTick");
		LevelLaunch.gameObject.SetActive(false);
		TimerLabel.gameObject.SetActive(false);
		ClockLabel.gameObject.SetActive(true);
		
		SetDateToComplete();
		
		Debug.Log(timetoContinue);
		
		TimerLabel.text 		= LocalizationUI.Request("Timer");
		ClockLabel.text = timetoContinue.Hour.ToString() + ":" + timetoContinue.Minute.ToString();
		
		needUpdateTimer = true;
		
		PlayerInfo.Instance.Save();
	}
	
	
	/// <summary>
	/// Computes the finish time as now plus the level's SearchTime in minutes and writes it to the
	/// PlayerInfo slot of bonus level 6, 12, 18, 24 or 30. CurrLevel is read here, so it must
	/// already point at the bonus level being searched.
	/// </summary>
	private void SetDateToComplete()
	{
		
		int level 				= PlayerInfo.Instance.CurrLevel;
		
		// SearchTime is in minutes; the cast below drops any fractional part.
		float searchTime 		= LocationConfig.Locations[level - 1].SearchTime;                    
		DateTime currTime 	  	= DateTime.Now;
		
		Debug.Log("Timer " + currTime);
		
		currTime.AddMinutes(searchTime);
		int year       	= currTime.Year;                
		int month      	= currTime.Month;
		int day       	= currTime.Day;
		int hour       	= currTime.Hour;
		int minute     	= currTime.Minute;
		int second    	= currTime.Second;
		
		Debug.Log(year + "/" + month + "/" + day + "/" + hour + "/"  + minute + "/" + second);
		
		float searchTimeHours			= searchTime / 60;
		// Example: 22:50:15 with SearchTime 90 gives minute 140; the loop leaves 2 hours and 20
		// minutes, so hour becomes 24.
		minute = minute + (int ) searchTime;
		
		int hCount = 0;
		while (minute > 60)
		{
			hCount++;
			minute -= 60;
		}
		
		hour += hCount;
		
		// Building from midnight and then adding hours and minutes lets DateTime roll values like
		// hour 24 into the next day. The example gives the next day at 00:20:15; milliseconds are
		// dropped.
		DateTime completeTime 	  = new DateTime(year, month, day, 0, 0, second).AddHours(hour).AddMinutes(minute);
		
		Debug.Log("Timer Add " + completeTime);
		
		if (level == 6)
		{
			PlayerInfo.Instance.BonusLevel1TimerActive = true;
			PlayerInfo.Instance.Bonus1Timer = completeTime;     
		}
		else if (level == 12)
		{
			PlayerInfo.Instance.BonusLevel2TimerActive = true;
			PlayerInfo.Instance.Bonus2Timer = completeTime;  
		}
		else if (level == 18)
		{
			PlayerInfo.Instance.BonusLevel3TimerActive = true;
			PlayerInfo.Instance.Bonus3Timer = completeTime;  
		}
		else if (level == 24)
		{
			PlayerInfo.Instance.BonusLevel4TimerActive = true;
			PlayerInfo.Instance.Bonus4Timer = completeTime;  
		}
		else if (level == 30)
		{
			PlayerInfo.Instance.BonusLevel5TimerActive = true;
			PlayerInfo.Instance.Bonus5Timer = completeTime;  
		}
		
		timetoContinue = completeTime;
	}
	
	/// <summary>
	/// Collects a finished search: it resets the button to Search, clears the PlayerInfo slot
	/// selected by currLevel, and spawns the Bonus prefab.
	/// </summary>
	private void DeactivateBonusTimer()
	{
		Debug.Log("Get");
		ButtonLabel.text 	= LocalizationUI.Request("Search");
		if (currLevel == 6)
		{
			PlayerInfo.Instance.BonusLevel1TimerActive = false;
			PlayerInfo.Instance.Bonus1Timer = new DateTime();  
		}
		else if (currLevel == 12)
		{
			PlayerInfo.Instance.BonusLevel2TimerActive = false;
			PlayerInfo.Instance.Bonus2Timer = new DateTime();  
		}
		else if (currLevel == 18)
		{
			PlayerInfo.Instance.BonusLevel3TimerActive = false;
			PlayerInfo.Instance.Bonus3Timer = new DateTime();  
		}
		else if (currLevel == 24)
		{
			PlayerInfo.Instance.BonusLevel4TimerActive = false;
			PlayerInfo.Instance.Bonus4Timer = new DateTime();  
		}
		else if (currLevel == 30)
		{
			PlayerInfo.Instance.BonusLevel5TimerActive = false;
			PlayerInfo.Instance.Bonus5Timer = new DateTime();  
		}
		
		bonusTimerActive = false;
		
		// Spawns at the fifth level button's world position, so Levels needs at least five
		// entries.
		GameObject bonusObject 			= (GameObject) Instantiate(Bonus,  Levels[4].transform.position, transform.rotation);
		// Setting transform.parent keeps the world position, and Unity adjusts the local scale to
		// keep world scale, so the scale is forced back to 1 after parenting.
		bonusObject.transform.parent 	= this.transform;
		bonusObject.transform.localScale = new Vector3(1, 1, 1);
	}
	
	
	
	
	/// <summary>
	/// Starts the coroutine by its name string, so renaming ClosePopupChanges breaks this call
	/// without a compile error.
	/// </summary>
	private void BaseOpen(GameObject go)
	{
		StartCoroutine("ClosePopupChanges");
	}
	
	/// <summary>
	/// Waits until the end of the frame, then closes the info popup and swaps this screen for Base.
	/// </summary>
	private IEnumerator ClosePopupChanges()
	{

        yield return new WaitForEndOfFrame();
        InfoController.Instance.Close();
		
		// Deactivating this object stops later resumes of the coroutine, but the lines after it
		// still run in this step; nothing must yield after it.
		gameObject.SetActive(false);
		Base.SetActive(true);
		MissionInfo.gameObject.SetActive(false);
	}
	
	public void CloseElse()
	{
		
		gameObject.SetActive(false);
		MissionInfo.gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Same string-named coroutine start as BaseOpen; the name must match ShowCurtains.
	/// </summary>
	public void Close()
	{   
		
		StartCoroutine("ShowCurtains");
	}
	
	/// <summary>
	/// After the end of the frame, hides this screen and the mission panel and returns to the
	/// location selector.
	/// </summary>
	private IEnumerator ShowCurtains()
	{
        yield return new WaitForEndOfFrame();
		gameObject.SetActive(false);
		LocationSelecter.SetActive(true);
		MissionInfo.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// A level is unlocked when every entry of its CloseLevel list is in PlayerInfo.LevelPass; an
	/// empty list unlocks it. Example: CloseLevel {3, 4} with only 3 passed leaves notPassed = 1,
	/// so the result is false. Duplicate entries each need a match.
	/// </summary>
	private bool isLevelPassed(int level)
	{
        // 999 is always treated as unlocked and skips the config lookup, which would be out of
        // range.
        if (level == 999) return true;

		List<int> levels = PlayerInfo.Instance.LevelPass;
		List<int> CloseLevels = LocationConfig.Locations[level - 1].CloseLevel;
		int notPassed = CloseLevels.Count;
		
		foreach (int one in CloseLevels)
		{
			if (levels.Contains(one))
			{
				notPassed--;
			}
		}
		
		if (notPassed <= 0)
		{
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Selects a level from code (OnEnable) without sound or a bonus check. It sets the Ready
	/// button, currLevel, the panel contents, CurrLevel and the highlight, in that order.
	/// </summary>
	private void ShowInformation(GameObject go)
	{
		Debug.LogError("show information " + go.name);
		
		this.isFirstClick = true;
		int level 	 	= int.Parse(go.name.Remove(0, 5));
		
		if (isLevelPassed(level))
		{
			readyButton.SetActive(true);
		}
		else
		{
			readyButton.SetActive(false);

		}
		
		// Must happen before LevelInfo, whose bonus branch reads LevelBestScore[currLevel].
		currLevel = level;
		MissionInfo.gameObject.SetActive(true);
		
		// Clears the highlight on every button; each button needs a DeactivateSelector receiver,
		// since SendMessage by default logs an error when none exists.
		foreach (UIEventListener one in Levels)
		{
			one.gameObject.SendMessage("DeactivateSelector");
		}
		
		
		LevelInfo(level);
		
		// CurrLevel is written after LevelInfo has run, so the level handlers and SetDateToComplete
		// read the newly selected level.
		PlayerInfo.Instance.CurrLevel =level;
		
		go.SendMessage("ActivateSelector");
	}
	
	/// <summary>
	/// Player tap on a level button, acting on press-down only. It repeats ShowInformation's steps
	/// with a click sound, then asks InfoController to check for a bonus.
	/// </summary>
	private void OnLevelClick(GameObject go, bool state= false)
	{
        if (state)
        {
            AudioManager.Instance.PlaySound(25);
		int level 	 	= int.Parse(go.name.Remove(0, 5));
		
		if (isLevelPassed(level))
		{
			readyButton.SetActive(true);
		}
		else
		{
			readyButton.SetActive(false);

		}
		
		
		currLevel = level;
		MissionInfo.gameObject.SetActive(true);
		
		foreach (UIEventListener one in Levels)
		{
			one.gameObject.SendMessage("DeactivateSelector");
		}
		
		
		LevelInfo(level);

		PlayerInfo.Instance.CurrLevel =level;

		go.SendMessage("ActivateSelector");

        InfoController.Instance.ChecBonus();
        }
	}
	
	
	
	
	
	/// <summary>
	/// Called by Update when the finish time passes: it stops the countdown and turns the button
	/// into Get, which CanActivateSearch then collects.
	/// </summary>
	private void CompleteTimer()
	{
		needUpdateTimer = false;
		TimerLabel.gameObject.SetActive(false);
		ClockLabel.gameObject.SetActive(false);
		ButtonLabel.text 	= LocalizationUI.Request("Get");
		LevelLaunch.gameObject.SetActive(true);
	}
	/// <summary>
	/// Refreshes the countdown label every frame while a search runs.
	/// </summary>
	void Update() 
	{
		
		if (needUpdateTimer)
		{
			
			DateTime currT = DateTime.Now;
			
			
			// TimeSpan components are taken separately; hours are the total, so a search longer
			// than 24 hours shows them all. Reaching the target time ends the timer below.
			int minute 	= (timetoContinue - currT).Minutes;
			int sec 	= (timetoContinue - currT).Seconds;
			int hours 	= (int)(timetoContinue - currT).TotalHours;
			
			string secText = string.Empty;
			
			secText = sec.ToString();
			
			// Minutes and seconds are padded to two digits: 1 h 5 min 9 s remaining shows as
			// 1:05:09, and under an hour as 05:09, each after the localized Search... prefix.
			if (sec < 10)
			{
				secText = "0" + sec.ToString();
			}
			
			string minuteText = string.Empty;
			
			minuteText = minute.ToString();
			
			if (minute < 10)
			{
				minuteText = "0" + minute.ToString();
			}
			
			if( hours < 1)
			{
				ClockLabel.text 	= LocalizationUI.Request("Search...") + minuteText + ":" + secText;
			}
			else
			{
				ClockLabel.text 	= LocalizationUI.Request("Search...") + hours.ToString()  + ":" + minuteText + ":" + secText;	
			}
			
			// Completion is detected only while needUpdateTimer is set; a timer that ran out while
			// this screen was inactive is instead caught by IsTimerComplete when the level info is
			// rebuilt.
			if (timetoContinue <= currT)
				CompleteTimer();
			
		}
		
	}
}
