/*
 * Runs the end-of-level results panel. On a win it works out the level reward and score, banks
 * them into PlayerInfo once, unlocks bonuses and reports achievement and leaderboard progress. On
 * a loss it shows a defeat view with a random hint. Start looks up the child widgets and binds the
 * buttons, and on a loss it calls Activate itself. Activate runs ChangeState, which fills the
 * target totals and calls SavePoints; 0.7 s later Update starts counting the displayed numbers up
 * toward those totals while UIChange redraws the labels every frame. The buttons restart the level
 * for energy, open the main menu, or revive the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// The fields ending in All, plus allSores, are the target totals set by ChangeState. The matching
/// lower-case fields are the animated counters that CalculateScores moves toward them.
/// </summary>
public class UIWinController : MonoBehaviour {
	// Buttons ==============
	public UIEventListener restart;
	public UIEventListener mainMenu;
	public UIEventListener reanimateButton;
	
	private UILabel killsLabel;
	private UILabel bonusLabel;
	private UILabel reloadLabel;
	private UILabel comboLabel;
	private UILabel levelLabel;
	private UILabel allScoresLabel;
	private UILabel Revard1Label;
	private UILabel Revard2Label;
	private UILabel Revard3Label;
	private UISprite Revard1Sprite;
	private UISprite Revard2Sprite;
	private UISprite Revard3Sprite;
	private UILabel LastChanceTimerLabel;
	
	[SerializeField]
	private UILabel statusLabel;
	
	
	private UILabel SomeLable;
	private UILabel Some2Label;
	
	
	public GameObject bestResult;
	public GameObject FailResult;
	
	private GameObject reanimateObject;
	private GameObject defeatObject;
	
	private UILabel HintLabel;
	
	
	private UILabel ScoreText;
	
	public int allSores;
	/// <summary>
	/// Only LevelAll, the reward fields and allSores are filled on a win; on a loss only the four
	/// stat totals are copied from UiController.
	/// </summary>
	public int killsAll, bonusAll, reloadAll, comboAll, LevelAll, LevelRevardMoneyRealAll, LevelRevardMoneyAll, LevelRevardFuelAll;
	
	[SerializeField] 
	GameObject result;
	
	UISprite headSprite;
	
	int allScoresCurr, kills, bonus, reload, combo, level, levelRevardRealMoney, levelRevardMoney, levelRevardFuel;
	
	public AlertBehaviour Alert;
	
	/// <summary>
	/// Set by WaitAnimation; while true, Update advances the counters every frame.
	/// </summary>
	bool isCalculate;
	/// <summary>
	/// Seconds left on the last-chance countdown that Update runs while lastChanceCalculate is set.
	/// </summary>
	float lastChanceTimer = 10.0f;
	public bool lastChanceCalculate = false;
	/// <summary>
	/// Makes SavePoints bank rewards at most once per panel instance, even if ChangeState runs
	/// again.
	/// </summary>
	bool isSaved;
	
	/// <summary>
	/// Only ever raised, by ReanimateButtonClick, so every reanimateCount &gt;= 1 test here is
	/// true.
	/// </summary>
	int reanimateCount= 10;

	public bool isActivated = false;
	
	
	public UISprite BonusSprite;
	public GameObject BonusObj;
	
	UILabel EnergyLabel;
	
	void Start()
	{
		// Activate's catch may have run Start already; binding the buttons twice would pay a
		// restart twice.
		if(EnergyLabel){return;}
		EnergyLabel = transform.FindChild("Restart").FindChild("Sprite").FindChild("Label").GetComponent<UILabel>();
		PlayerController.Instance.ReloadGame.gameObject.SetActive(false);
		
		
		
		
		
		allScoresLabel = transform.FindChild("AllScores").FindChild("Label").GetComponent<UILabel>();
		killsLabel = 	transform.FindChild("Kills").			GetComponent<UILabel>();
		bonusLabel = 	transform.FindChild("Bonus").			GetComponent<UILabel>();
		reloadLabel = 	transform.FindChild("Reload").			GetComponent<UILabel>();
		comboLabel = 	transform.FindChild("Combo").			GetComponent<UILabel>();
		levelLabel = 	transform.FindChild("Level").			GetComponent<UILabel>();
		statusLabel = 	transform.FindChild("Victory").			GetComponent<UILabel>();
		SomeLable =	transform.FindChild("Result").FindChild("Revard1LAbel").GetComponent<UILabel>();
		Some2Label =	transform.FindChild("Result").FindChild("Revard2LAbel").GetComponent<UILabel>();
		Revard3Label =	transform.FindChild("Result").FindChild("Revard3LAbel").GetComponent<UILabel>();
		Revard1Sprite =	transform.FindChild("Result").FindChild("Revard1Icon").GetComponent<UISprite>();
		Revard2Sprite =	transform.FindChild("Result").FindChild("Revard2Icon").GetComponent<UISprite>();
		Revard3Sprite =	transform.FindChild("Result").FindChild("Revard3Icon").GetComponent<UISprite>();
		headSprite = transform.FindChild("head").GetComponent<UISprite>();
		HintLabel = transform.FindChild("HintLabel").GetComponent<UILabel>();
		
		
		result = transform.FindChild("Result").gameObject;
		reanimateObject = transform.FindChild("Reanimate").gameObject;
		defeatObject = transform.FindChild("Defeat").gameObject;
		
		reanimateButton =	transform.FindChild("Reanimate").FindChild("Reanimate").GetComponent<UIEventListener>();
		LastChanceTimerLabel = 	transform.FindChild("Reanimate").FindChild("LastChanceLabel").GetComponent<UILabel>();
		
		 Revard1Label =	transform.FindChild("Result").FindChild("Revard1LAbel").GetComponent<UILabel>();
		Revard2Label =	transform.FindChild("Result").FindChild("Revard2LAbel").GetComponent<UILabel>();
		
		reanimateButton.onClick += this.ReanimateButtonClick;
		restart.onClick 	+= this.RestartClick;
		mainMenu.onClick 	+= this.MainMenuClick;
		
		FailResult.SetActive(false);
		
		if(reanimateObject){reanimateObject.SetActive(false);}
		defeatObject.SetActive(false);
		
		if(!LevelLogic.Instance.isWin){
			
			Activate();
			
			defeatObject.SetActive(true);}
		
		PlayerInfo.Instance.isNeedToSave = false;
		
		// The Locations index is CurrLevel-1, so CurrLevel must be 1 or more and no larger than
		// the table length at this point.
		EnergyLabel.text = LocationConfig.Locations[PlayerInfo.Instance.CurrLevel-1].EnergyNeed.ToString();
		
	}
	
	public void Activate(){
		if(!isActivated){
			// 999 and 31 both mark the tutorial level: on finishing it, 999 is turned into 31
			// before ChangeState reads the level.
			if(PlayerInfo.Instance.CurrLevel == 999){
				PlayerInfo.Instance.TutorialLocationComplet = true;
				PlayerInfo.Instance.CurrLevel = 31;
			}
			Debug.Log("ACTIVATE");
			// ChangeState must run before the win branch below, because it fills the totals and
			// banks the rewards that the view then shows.
			ChangeState();
			UiEfectController.Instance.Reload.gameObject.SetActive(false);
			// Passed as a string so the coroutine is found by name; counting starts only after its
			// 0.7 s delay.
			StartCoroutine("WaitAnimation");
			if(LevelLogic.Instance.isWin){
			// Setting isActivated here, before the try, makes the nested Activate call in the
			// catch only log "Activate False", so ChangeState and SavePoints are not repeated.
			isActivated = true;
			FailResult.SetActive(false);
				PlayerController.Instance.anim.SetTrigger("Victory");
				
				if(defeatObject){defeatObject.SetActive(false);}
				
				lastChanceCalculate = false;
				try{
				headSprite.spriteName = "result_victory";
				}
				catch{
					Start();
					Activate();
				}
				try{
				statusLabel.text = LocalizationUI.Request("Victory");
				statusLabel.color = new Color(0.62f, 0.93f, 0.23f);
				}
				catch{
					Debug.Log("someError");
				}
			}
			else{
			// Left false on a loss so that a later Activate call, for example after a revive and a
			// second death, runs again.
			isActivated = false;
				// reanimateCount starts at 10 and only grows, so the branch with a hint is the one
				// taken.
				if(reanimateCount >= 1){
					// ChangeState has just shown defeatObject; it is hidden here, and Start shows
					// it again after its own call to Activate returns.
					defeatObject.SetActive(false);
					Debug.Log("PLAY DEAD ANIM");
					FailResult.SetActive(true);
					headSprite.spriteName = "result_defeat";
					result.SetActive(false);
				
					string hintstr = "hint";
					// The int overload of Random.Range excludes its upper bound, so the key is one
					// of hint1 to hint4.
					int randomNum = UnityEngine.Random.Range(1, 5);
					hintstr += randomNum.ToString();
			
					HintLabel.text = LocalizationUI.Request(hintstr);	
						
					}
				else{
					headSprite.spriteName = "result_defeat";
					FailResult.SetActive(true);
					result.SetActive(false);
				}
			
			
			}
		}
		else{
			Debug.Log("Activate False");
		}
	}
	
	
	
	IEnumerator WaitAnimation()
	{
		yield return new WaitForSeconds(0.7f);
		isCalculate = true;
	}
	
	
	/// <summary>
	/// Grants the one-time unlock tied to the level just won and, for most of them, shows its icon
	/// in BonusObj. Level 2 sets MedKitOpen without showing anything, and levels 19 and 26 only
	/// change BonusSprite. Each branch first checks that the unlock is not already owned.
	/// </summary>
	void OpenBonus(){
		int currLevel = PlayerInfo.Instance.CurrLevel;
		
		Debug.Log("LEVELBONUS " + currLevel);
		
		if(currLevel == 2){
			if(!PlayerInfo.Instance.MedKitOpen){		
				PlayerInfo.Instance.MedKitOpen = true;
			}
		}
		else if(currLevel == 4){
			if(!PlayerInfo.Instance.ImmortalOpen){		
				Debug.Log("LEVELBONUS NOT TRUE");
				PlayerInfo.Instance.ImmortalOpen = true;
				BonusObj.SetActive(true);
				BonusSprite.spriteName = "invulnerability_enabled";
				BonusSprite.width = 118;
				BonusSprite.height = 118;
			}
			else{
				Debug.Log("LEVELBONUS TRUE");
			}
		}
		else if(currLevel == 10){
			if(!PlayerInfo.Instance.WeaponBuy[1]){	
				BonusObj.SetActive(true);
				BonusSprite.spriteName = "item_weapon-2";
				BonusSprite.width = 101;
				BonusSprite.height = 108;
				PlayerInfo.Instance.BuyWeapon(1);
			}
		}
		else if(currLevel == 11){
			if(!PlayerInfo.Instance.AngryOpen){		
				PlayerInfo.Instance.AngryOpen = true;
				BonusObj.SetActive(true);
				BonusSprite.spriteName = "rage_enabled";
				BonusSprite.width = 118;
				BonusSprite.height = 134;
			}
		}
		else if(currLevel == 14){
			if(!PlayerInfo.Instance.AirStrikeOpen){		
				PlayerInfo.Instance.AirStrikeOpen = true;
				BonusObj.SetActive(true);
				BonusSprite.spriteName = "airstrike_enabled-копия";
				BonusSprite.width = 122;
				BonusSprite.height = 124;
			}
		}
		else if(currLevel == 19){
			if(!PlayerInfo.Instance.WeaponBuy[2]){	
				BonusSprite.spriteName = "item_weapon-3";
				BonusSprite.width = 101;
				BonusSprite.height = 108;
				PlayerInfo.Instance.BuyWeapon(2);
			}
		}		
		else if(currLevel == 26){
			if(!PlayerInfo.Instance.WeaponBuy[3]){	
				BonusSprite.spriteName = "item_weapon-4";
				BonusSprite.width = 101;
				BonusSprite.height = 108;
				PlayerInfo.Instance.BuyWeapon(3);
			}
		}
	}
	
	/// <summary>
	/// Works out which six-level location currlevel belongs to and reports that location's
	/// achievement at 100 once all six of its levels are in LevelPass. For example, 9 maps to the
	/// range 7–12 and location 2. Any value outside 7–30, such as 3, 31 or 999, falls back to
	/// location 1 with levels 1–6.
	/// </summary>
	private void CheckIfCompleteLocation(int currlevel){
		List<int> levels = PlayerInfo.Instance.LevelPass;
		
		int min = 0;
		int max = 0;
		int location = 0;
		if(currlevel > 6 && currlevel < 13){
			min = 6;
			max = 12;
			location = 2;
		}
		else if(currlevel > 12 && currlevel < 19){
			min = 12;
			max = 18;
			location = 3;
		}
		else if(currlevel > 18 && currlevel < 25){
			min = 18;
			max = 24;
			location = 4;
		}
		else if(currlevel > 24 && currlevel < 31){
			min = 24;
			max = 30;
			location = 5;
		}
		else{
			min = 0;
			max = 6;
			location = 1;
		}
		
		int passedCount = 0;
		
		foreach(int i in levels){
			// The range is open at min and closed at max, so a location's first level counts and
			// the previous location's last level does not.
			if(i <= max && i > min){
			passedCount++;}
		}
		
		// Counting LevelPass entries rather than distinct values assumes there are no duplicates.
		// SavePoints keeps that true by checking Contains before it adds a level.
		if(passedCount >= 6){
			Debug.LogError("Complet :" + location);
			
			// The report is sent on every win once a location is complete, not only the first
			// time.
			if(Social.localUser.authenticated)
				{
				if(location == 1){
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_LOCATION_1_ID", 100, (bool success) => {});
				}
				else if(location == 2){
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_LOCATION_2_ID", 100, (bool success) => {});
				}
				else if(location ==3){
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_LOCATION_3_ID", 100, (bool success) => {});
				}
				else if(location ==4){
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_LOCATION_4_ID", 100, (bool success) => {});
				}
				else if(location ==5){
					((PlayGamesPlatform)Social.Active).ReportProgress("ACHIEVEMENT_LOCATION_5_ID", 100, (bool success) => {});
				}
			}
			
			
			
			
		}
	}
	
	/// <summary>
	/// Banks a win into PlayerInfo: it records the level as passed, adds the reward currencies and
	/// fuel, grants the level's bonus, updates the best score, and saves. It then moves CurrLevel
	/// on, except at 6, 12, 18, 24 and 31, where it stays put.
	/// </summary>
	private void SavePoints()
	{
		if(!isSaved)
		{			
			int currentLevel = PlayerInfo.Instance.CurrLevel;
			
			// The level is recorded before CheckIfCompleteLocation so that the level just won counts
			// toward its location.
			if(!PlayerInfo.Instance.LevelPass.Contains(currentLevel))
			PlayerInfo.Instance.LevelPass.Add(currentLevel);
			
			CheckIfCompleteLocation(currentLevel);
			
			int level = PlayerInfo.Instance.CurrLevel;

			PlayerInfo.Instance.RealMoney += LevelRevardMoneyRealAll;
			PlayerInfo.Instance.Money 	+= LevelRevardMoneyAll;
			PlayerInfo.Instance.AllMOney  += LevelRevardMoneyAll;
			
			OpenBonus();
			
			// LevelBestScore is indexed by the level number itself, while LocationConfig.Locations
			// uses level - 1.
			if(PlayerInfo.Instance.LevelBestScore[level] < allSores)
			{
				// AllScore is kept as the sum of per-level bests: the old best is taken out and
				// the new one added. For example, AllScore 1000 with an old best of 300 and a new
				// score of 500 gives 700, then 1200.
				PlayerInfo.Instance.AllScore = PlayerInfo.Instance.AllScore - PlayerInfo.Instance.LevelBestScore[level];
				
				bestResult.SetActive(true);
				PlayerInfo.Instance.LevelBestScore[level] = allSores;
				
				Debug.Log("SAVE BEST RESULT" + allSores);
				
				PlayerInfo.Instance.AllScore += allSores;
				
				if(Social.localUser.authenticated)
					{
					((PlayGamesPlatform)Social.Active).ReportScore(PlayerInfo.Instance.AllScore, "LEADERBOARD_ID", (bool success) => {});
				}
				
			}
			
			PlayerInfo.Instance.Fuel += UiController.Instance.Fuel;
			
			// The save runs before the CurrLevel increment below.
			PlayerInfo.Instance.Save();
			isSaved = true;
			
			if(PlayerInfo.Instance.CurrLevel != 31 && PlayerInfo.Instance.CurrLevel != 6 && PlayerInfo.Instance.CurrLevel !=12 && PlayerInfo.Instance.CurrLevel !=18 && PlayerInfo.Instance.CurrLevel !=24){
				PlayerInfo.Instance.CurrLevel ++;	
			}
		}
	}
	
	/// <summary>
	/// On a win, computes the reward and score targets and banks them through SavePoints. On a
	/// loss, sets up the defeat view. Either way it may set needShowAds and it sets the status
	/// label.
	/// </summary>
	private void ChangeState()
	{	
		if(LevelLogic.Instance.isWin)
		{
			
			try{
				statusLabel.text = LocalizationUI.Request("Victory");
				statusLabel.color = new Color(0.62f, 0.93f, 0.23f);
			}
			catch{
				Debug.Log("someError");
			}
			
			
			
			if(reanimateObject){reanimateObject.SetActive(false);}
			if(defeatObject){defeatObject.SetActive(false);}
			
			int level = PlayerInfo.Instance.CurrLevel;
			
			Debug.LogError(level);
			
			int moneyLevel = LocationConfig.Locations[level - 1].EasyPoint;
			
			int currLevelRevard = PlayerInfo.Instance.CurrLevel;
			
			// This check must read LevelBestScore before SavePoints overwrites it; a best score of
			// 0 is treated as the first clear of the level.
			if(PlayerInfo.Instance.LevelBestScore[level] == 0){
			
				Debug.Log("SAVE Check3");
			
				if(currLevelRevard==1 ||
				   currLevelRevard==3 ||
						currLevelRevard==5 ||
						currLevelRevard==7 ||
						currLevelRevard==9 ||
						currLevelRevard==11 ||
						currLevelRevard==13 ||
						currLevelRevard==15 ||
						currLevelRevard==17 ||
						currLevelRevard==19 ||
						currLevelRevard==21 ||
						currLevelRevard==23 ||
						currLevelRevard==25 ||
						currLevelRevard==27)
				{
			
					PlayerInfo.Instance.needShowAds = true;
					
				
				}
			}
			else{
				if(PlayerInfo.Instance.CurrLevel != 31){
					Debug.Log("111");
				PlayerInfo.Instance.needShowAds = true;
				}
				// Repeat clears earn no base location money, only what was picked up during the
				// level.
				moneyLevel = 0;
				Debug.Log("SAVE Check2");
			}
			
			
			// Production Level Revard!
			
			LevelAll = LocationConfig.Locations[currLevelRevard - 1].Points;
			Debug.Log(LevelAll);
			Debug.Log(PlayerController.Instance.ReturnPersentHealth());
			// The level bonus scales with remaining health and the cast truncates the result. For
			// example, 1000 points at 0.75 health gives 750.
			LevelAll = (int)(LevelAll*PlayerController.Instance.ReturnPersentHealth());
			Debug.Log(LevelAll);
			// MoneyType 1 pays the base reward as ordinary money; any other type pays it as real
			// money.
			if(LocationConfig.Locations[level - 1].MoneyType == 1){
				LevelRevardMoneyRealAll = 0;
				LevelRevardMoneyAll = moneyLevel;
			}
			else{
				LevelRevardMoneyRealAll = moneyLevel;
				LevelRevardMoneyAll =0;
			}
			
			LevelRevardFuelAll = UiController.Instance.Fuel;
			
			// Money, real money and fuel picked up during the level are added on top of the base
			// reward.
			LevelRevardMoneyAll += UiController.Instance.Money;
			LevelRevardMoneyRealAll += UiController.Instance.RealMoney;
			
			killsAll = UiController.Instance.killsAll;
			bonusAll = UiController.Instance.bonusAll;
			reloadAll = UiController.Instance.reloadAll;
			comboAll = UiController.Instance.comboAll;

				// The final score combines the in-level score and the health-scaled level bonus.
				// This is the value SavePoints compares with the stored best.
				allSores = UiController.Instance.Score + LevelAll;
				Debug.Log("Score: " + UiController.Instance.Score + "/LevelRevard" + LevelAll);
			
			// Hidden by default; SavePoints turns it back on only when the best score is beaten.
			bestResult.SetActive(false);
			
			SavePoints();
		}
		else
		{
			if(PlayerInfo.Instance.CurrLevel != 31 && PlayerInfo.Instance.CurrLevel != 999){
			PlayerInfo.Instance.needShowAds = true;
			}
			
			if(reanimateCount>=1){
				defeatObject.SetActive(true);
				reanimateObject.SetActive(false);
				
				killsAll = UiController.Instance.killsAll;
				bonusAll = UiController.Instance.bonusAll;
				reloadAll = UiController.Instance.reloadAll;
				comboAll = UiController.Instance.comboAll;
				
			}
			else{
			Debug.Log("CHECK");
			lastChanceCalculate = true;
			reanimateObject.SetActive(false);
			}
			
			statusLabel.text = LocalizationUI.Request("Fail");
			statusLabel.color = new Color(1.0f, 0.45f,0.36f);
			bestResult.SetActive(false);
		}
	}
	
	/// <summary>
	/// Runs every frame. It fills up to three reward slots in fixed priority, real money, then
	/// cash, then fuel, and hides the slots left over. For example, no real money, 50 cash and 3
	/// fuel gives slot 1 cash 50, slot 2 fuel 3 and slot 3 hidden. The slots show the final totals,
	/// while the stat labels show the animated counters.
	/// </summary>
	void UIChange()
	{
		if(LevelRevardMoneyRealAll > 0)
		{
			Revard1Label.text = LevelRevardMoneyRealAll.ToString();
			
			Revard1Sprite.spriteName = "icon_diamond";
			Revard1Sprite.height = 44;
			Revard1Sprite.width = 52;
			
			if(LevelRevardMoneyAll > 0)
			{
				Revard2Label.text = LevelRevardMoneyAll.ToString();
				Revard2Sprite.spriteName = "icon_cash";
				Revard2Sprite.height = 44;
				Revard2Sprite.width = 60;
				Debug.Log("cash1");	
				
				if(LevelRevardFuelAll > 0)
				{
					Revard3Label.text = LevelRevardFuelAll.ToString();
				Revard3Sprite.spriteName = "icon_fuel";
				Revard3Sprite.height = 46;
				Revard3Sprite.width = 36;
				}
				else
				{
				// Hidden slots are never turned back on by this method, so they stay hidden for
				// the life of the panel.
				Revard3Label.gameObject.SetActive(false);
				Revard3Sprite.gameObject.SetActive(false);
				}
				
			}
			else
			{
			if(LevelRevardFuelAll > 0)
			{
				Revard2Label.text = LevelRevardFuelAll.ToString();
				Revard2Sprite.spriteName = "icon_fuel";
				Revard2Sprite.height =46;
				Revard2Sprite.width =36;
				
				Revard3Label.gameObject.SetActive(false);
				Revard3Sprite.gameObject.SetActive(false);
			}
			else
			{
				Revard3Label.gameObject.SetActive(false);
				Revard3Sprite.gameObject.SetActive(false);
				Revard2Label.gameObject.SetActive(false);
				Revard2Sprite.gameObject.SetActive(false);
			}
		}
		}
		else if(LevelRevardMoneyAll > 0)
		{
			Revard1Label.text = LevelRevardMoneyAll.ToString();
			Revard1Sprite.spriteName = "icon_cash";
			Revard1Sprite.height = 44;
			Revard1Sprite.width = 60;
			
			if(LevelRevardFuelAll > 0)
			{
				Revard2Label.text = LevelRevardFuelAll.ToString();
				Revard2Sprite.spriteName = "icon_fuel";
				Revard2Sprite.height =46;
				Revard2Sprite.width =36;
				Revard3Label.gameObject.SetActive(false);
				Revard3Sprite.gameObject.SetActive(false);
			}
			else
			{
			Revard3Label.gameObject.SetActive(false);
				Revard3Sprite.gameObject.SetActive(false);
				Revard2Label.gameObject.SetActive(false);
				Revard2Sprite.gameObject.SetActive(false);
			}
			
		}
		else if(LevelRevardFuelAll > 0)
		{
			Debug.Log("fuel only");
			Revard1Label.text = LevelRevardFuelAll.ToString();
			Revard1Sprite.spriteName = "icon_fuel";
			Revard1Sprite.height =46;
			Revard1Sprite.width =36;
			Revard3Label.gameObject.SetActive(false);
				Revard3Sprite.gameObject.SetActive(false);
				Revard2Label.gameObject.SetActive(false);
				Revard2Sprite.gameObject.SetActive(false);
		}
		else
		{
			Revard3Label.gameObject.SetActive(false);
				Revard3Sprite.gameObject.SetActive(false);
				Revard2Label.gameObject.SetActive(false);
				Revard2Sprite.gameObject.SetActive(false);
				Revard1Label.gameObject.SetActive(false);
				Revard1Sprite.gameObject.SetActive(false);
		}
		
		killsLabel.text = kills.ToString();
		bonusLabel.text = bonus.ToString();
		reloadLabel.text = reload.ToString();
		comboLabel.text = combo.ToString();
		levelLabel.text = level.ToString();	
		
		if(LevelLogic.Instance.isWin){
			allScoresLabel.text = allScoresCurr.ToString();
		}
		else{
			// On a loss allSores stays 0 and the total label is blanked.
			allScoresLabel.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Moves the display one step toward the targets. Only the first of kills, bonus, reload, combo
	/// and level that is still behind is raised, so these count up one after another. The reward
	/// counters and the total score each step on their own. Counters never overshoot, because each
	/// only rises while it is below its target.
	/// </summary>
	void CalculateScores()
	{
		if(killsAll > kills)
		{
			kills ++;
		}
		else if(bonusAll > bonus)
		{
			bonus ++;
		}
		else if(reloadAll > reload)
		{
			reload ++;
		}
		else if(comboAll > combo)
		{
			combo ++;
		}
		else if(LevelAll > level)
		{
			level ++;
		}
		
		if(LevelRevardMoneyAll > levelRevardMoney)
		{
			levelRevardMoney++;
		}
		if(LevelRevardMoneyRealAll > levelRevardRealMoney){
			levelRevardRealMoney ++;
		}
		if(LevelRevardFuelAll> levelRevardFuel){
			levelRevardFuel++;
		}
		
		if(allSores > allScoresCurr)
		{
			allScoresCurr ++;
		}
	}
	
	private void ReanimateButtonClick(GameObject go)
    {
		// Disabling the panel leaves isActivated as set by the loss branch, which is false, so the
		// next Activate call runs in full.
		PlayerController.Instance.Reanimate();
		base.gameObject.SetActive(false);
		reanimateCount ++;
		LevelLogic.Instance.IsOptionActive = false;
    }
	
	private void MainMenuClick(GameObject go)
    {
		// Turns the finished tutorial marker back into 999 before leaving the scene.
		if(PlayerInfo.Instance.CurrLevel == 31){
			PlayerInfo.Instance.CurrLevel = 999;
		}
		PlayerInfo.Instance.MainMenuNeedOpenLevel = true;
		Application.LoadLevel(1);
    }
	
	private void RestartClick(GameObject go)
    {
		
		// After a win, SavePoints has usually already advanced CurrLevel, so the energy cost read
		// here is for the advanced level. The tutorial values 31 and 999 both use entry 30.
		int currLevelEnergy = PlayerInfo.Instance.CurrLevel - 1;

		
		
		if(PlayerInfo.Instance.CurrLevel == 31){
			currLevelEnergy = 30;
		}
		if(PlayerInfo.Instance.CurrLevel == 999){
			currLevelEnergy = 30;
		}
		
		
		if(PlayerInfo.Instance.CurrLevel == 31|| PlayerInfo.Instance.CurrLevel == 999){
			PlayerInfo.Instance.CheckEnergy();
			
		}
		
		
	
		if(PlayerInfo.Instance.Energy>0){
			
			int energy = PlayerInfo.Instance.Energy;
		
			
			int locationNeed = 1;
			// An index outside the table throws, and the cost then falls back to 1.
			try{
				locationNeed = LocationConfig.Locations[currLevelEnergy].EnergyNeed;
				
			}
			catch{
				locationNeed = 1;
			}
			if(energy >= locationNeed){
				if(PlayerInfo.Instance.CurrLevel == 31){
				PlayerInfo.Instance.CurrLevel = 999;
			}
			
			// The int overload of Random.Range gives 1 to 3, so an ad shows on about one restart
			// in three, and never for the tutorial entry.
			int adRoll = UnityEngine.Random.Range(1,4);
			

				if(adRoll == 1 && currLevelEnergy != 30){
					AdMobController.Instance.ShowAds();
					
				}
				
            	// The timescale is reset to 1 before the scene reload, and the energy cost is
            	// taken before it.
            	Time.timeScale = 1;
				PlayerInfo.Instance.Energy-= locationNeed;
            	Application.LoadLevel(Application.loadedLevel);
			}
			else{
				Alert.ShowAlert(LocalizationUI.Request("LowEnergy"),false, 4);
			}
		}
		else{
			Alert.ShowAlert(LocalizationUI.Request("LowEnergy"),false, 4);
		}
    }
	
	void Update()
	{
		if(isCalculate){
			// 25 steps per frame. For example, killsAll 30 gives 25 kills in the first frame; the
			// second frame adds 5 more and then 20 bonus steps. The total score counter rises 25
			// per frame.
			for (int i = 0; i < 25 ; i++) 
			{
				CalculateScores ();
        	}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			PlayerInfo.Instance.MainMenuNeedOpenLevel = true;
			Application.LoadLevel(1);
		}
			
		UIChange();
		
		// The shown number is rounded, so the label reads 10 at the start and 0 for the last half
		// second. When the time runs out, the defeat view replaces the reanimate view.
		if(lastChanceCalculate){
			
			lastChanceTimer -= Time.deltaTime;
			int last = (int)Mathf.Round(lastChanceTimer);
			LastChanceTimerLabel.text = last.ToString();
			if(lastChanceTimer <= 0f){
				lastChanceCalculate = false;
				defeatObject.SetActive(true);
				reanimateObject.SetActive(false);
			}
		}
	}
}
