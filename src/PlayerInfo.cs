/*
 * Keeps the whole player profile in one lazily created PlayerInfo: currencies, energy, purchases,
 * upgrade counts, tutorial and settings flags, and lifetime counters. It is stored as XML in the
 * PlayerPrefs string "Save". Instance restores it with XmlSerializer, or builds a new profile and
 * runs Start when that key is absent. The Fuel, Money, RealMoney and Energy setters save at once
 * while isNeedToSave is true, and the lifetime-counter setters report Google Play Games
 * achievements for a signed-in user. Energy refills over time: CheckEnergy adds points for elapsed
 * 600 s intervals, SaveTime re-bases NextEnergyTime, and CalculateNotificationTimer reschedules
 * the reminder.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Net;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;
using GooglePlayGames;

/// <summary>
/// XmlSerializer stores only public fields and public read-write properties, and Load rebuilds the
/// object through the implicit parameterless constructor.
/// </summary>
public class PlayerInfo
{
	/// <summary>
	/// Id shared by the cancel and send calls in CalculateNotificationTimer, so only one energy
	/// reminder is pending at a time.
	/// </summary>
	public const int NOTIFI_ENERGY = 10;

	private static PlayerInfo _instance;

	public bool DevBuild;
	public bool IsTutorialActivate;

	public int FreeDiamondCount;

	private int _fuel;
	public WeaponType PlayerWeapon;
	public bool[] WeaponBuying;

	/// <summary>
	/// These flags stop each cash achievement from being reported twice; being private, they are
	/// not in the XML and start false after every load.
	/// </summary>
	bool cashAchiv1;
	bool cashAchiv2;
	bool cashAchiv3;

	public int _allMOney;
	private int _money;
	public int _realMoney;

	public int LevelComplet;
	public int _energy;
	private int _currLevel;
	public int AllScore;

	bool isAllkill1;
	bool isAllkill2;
	bool isAllkill3;
	bool isAllkill4;
	bool isAllkill5;

	int _allKill;
	int _allUseMedkit;
	bool _allskill1;
	bool _allskill2;
	bool _allskill3;
	int _allUseSkill;
	bool _allHeadshot1;
	bool _allHeadshot2;
	bool _allHeadshot3;
	int _allHeadShot;

	public string Version = string.Empty;

	public bool IsFirstStart = true;

	public bool IsReturnToLocation = true;

	public int EnergyMax = 8;
	public List<int> LevelPass;

	public bool[] ArmorBuy;

	public ArmorType CurrArmor;

	public int[] LevelBestScore = new int[100];

	public List<PlayerBonusType> ActivatedBonus;

	public WeaponType currWeapon;

	public bool[] WeaponBuy;

	public bool isNeedToSave = true;

	public bool ImmortalOpen;

	public bool MedKitOpen;

	public bool AngryOpen;

	public bool AirStrikeOpen;

	public bool needShowAds;


	/// <summary>
	/// Private, so it is not serialized and always starts at 600.
	/// </summary>
	private double TimeToNextEnergy = 600;//10minute

	/// <summary>
	/// Counted in seconds from DateTime(0), the same scale SaveTime, CheckEnergy and
	/// CalculateNotificationTimer compute from the current UTC time; Start sets it to 0.
	/// </summary>
	public double NextEnergyTime;//time befor add next energy

	public bool isAutorization;




	public bool isDevVersion;

	public bool DevBar;
	public bool DevHealth;
	public bool DevUserInfo;
	public bool DevRespoun;
	public bool DevBarReload;
	public bool DevBarMoney;
	public bool DevHeadShot;
	public bool DevLevelProgress;
	public bool DevPauseShadow;

	/// <summary>
	/// CheckForInternetConnection replaces client on every call, and stream keeps the last response
	/// it opened.
	/// </summary>
	WebClient client = new WebClient();
	Stream stream;

	#region bonus

	public bool GameBonus1Activate;
    public bool GameBonus2Activate;
    public bool GameBonus3Activate;

	public DateTime[] GameBonusTimers= new DateTime[5] ;

	public DateTime Bonus1Timer;
	public DateTime Bonus2Timer;
    public DateTime Bonus3Timer;
    public DateTime Bonus4Timer;
    public DateTime Bonus5Timer;

	public int[] Weapons;
	public int[] Skills;

	#endregion bonus

	#region MainMenu

	public bool MainMenuNeedOpenLevel;
	public bool BonusLevel1TimerActive;
	public bool BonusLevel2TimerActive;
	public bool BonusLevel3TimerActive;
	public bool BonusLevel4TimerActive;
	public bool BonusLevel5TimerActive;

	#endregion

	#region setting

	public bool PlaySound = true;
	public bool PlayMusic = true;
	public bool PlayVibro = true;
	public bool ShowEnemieDamage = true;
	public bool ShowIndicator = true;
	public bool DevShowAds = true;

	#endregion

	#region tutorial

	public bool TutorialLocationComplet;
	public bool TutorialLevelComplet;
	public bool TutorialLevelCompletSecond;
	public bool TutorialBankComplet;
	public bool TutorialShopComplet;
	public bool TutorialSearchComplet;

	#endregion

	#region language

	public LanguageEnum Language;

	#endregion

	[XmlIgnore]
	public static PlayerInfo Instance
	{
		get
		{
			// Created only on first access. If the stored XML fails to deserialize, the error is
			// logged and _instance stays null, so this call returns null and the next access tries
			// loading again.
			if (_instance == null)
			{
				if (UnityEngine.PlayerPrefs.HasKey("Save"))
				{
					try
					{
						_instance = Load();
					}
					catch (System.Exception exc)
					{
						UnityEngine.Debug.Log("CANT_READ : " + exc);
					}
				}
				else
				{
					// Assigned before Start runs, because Start reads and writes through Instance
					// and would otherwise land in this branch again.
					_instance = new PlayerInfo();

					_instance.Start();
				}
			}

			return _instance;
		}
	}

	public int Fuel
	{
		get { return _fuel; }
		// Every assignment serializes the whole profile, so setting several of these properties in
		// a row writes the XML once per assignment; clearing isNeedToSave skips that.
		set 
		{ 
			_fuel = value;
			if (isNeedToSave)
			{
				Save();
			}
		}
	}

	public int AllMOney {
		get
		{
			return _allMOney;
		}
		// The else-if chain reports at most one achievement per assignment: jumping from 0 to
		// 30000 reports CASH_1 now, CASH_2 on the next assignment and CASH_3 on the one after.
		// Nothing happens while signed out, and this setter does not save.
		set{
			_allMOney = value;
			if(Social.localUser.authenticated){
				if(_allMOney>=5000&&!cashAchiv1){
					(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_CASH_1", 100.0f,(bool success) =>{
					});
					cashAchiv1 = true;
					}else if(_allMOney>=15000&&!cashAchiv2){
								(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_CASH_2", 100.0f,(bool success) =>{
					});
						cashAchiv2 = true;
					}else if(_allMOney>=30000&&!cashAchiv3){
								(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_CASH_3", 100.0f,(bool success) =>{
					});
						cashAchiv3 = true;
					}
			}
		}
	}

	public int Money
	{
		get { return _money; }
		set 
		{ 
			_money = value;
			if (isNeedToSave)
			{
				Save();
			}
		}
	}

	public int RealMoney
	{
		get { return _realMoney; }
		set 
		{ 
			_realMoney = value;
			if (isNeedToSave)
			{
				Save();
			}
		}
	}

	public int Energy
	{
		get { return _energy; }
		set {
			UnityEngine.Debug.Log("Energy Change");
			_energy = value;
			if (isNeedToSave)
			{
				Save();
			}
		}
	}

	public int CurrLevel
	{
		get { return _currLevel; }
		set { _currLevel = value;
		}
	}


	public int AllKill
	{
		get { return _allKill; }
		// Same one-report-per-assignment pattern as AllMOney, with thresholds of 50, 200, 500,
		// 1000 and 5000 kills.
		set {
			_allKill = value;
			if(Social.localUser.authenticated){
				if(_allKill>=50&&!isAllkill1){
					(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_KILL_1", 100.0f,(bool success) =>{
					});
					isAllkill1 = true;
				}else if(_allKill>=200&&!isAllkill2){
					(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_KILL_2", 100.0f,(bool success) =>{
					});
					isAllkill2 = true;
				}else if(_allKill>=500&&!isAllkill3){
					(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_KILL_3", 100.0f,(bool success) =>{
					});
					isAllkill3 = true;
				}else if(_allKill>=1000&&!isAllkill4){
					(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_KILL_4", 100.0f,(bool success) =>{
					});
					isAllkill4 = true;
				}else if(_allKill>=5000&&!isAllkill5){
					(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_KILL_5", 100.0f,(bool success) =>{
					});
					isAllkill5 = true;
				}

			}
		}
	}

	public int AllUseMedkit
	{
		get { return _allUseMedkit; }
		// With no guard flags, every assignment at 150 or more reports MEDKIT_2 only, and every
		// assignment from 50 to 149 reports MEDKIT_1, so the same achievement is sent again on
		// each change.
		set { _allUseMedkit = value; 
			if(Social.localUser.authenticated){
				if(_allUseMedkit>=150){
					(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_MEDKIT_2", 100.0f,(bool success) =>{
					});
				}else if(_allUseMedkit>=50){
					(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_MEDKIT_1", 100.0f,(bool success) =>{
					});
				}
			}
		}

	}


	public int AllUseSkill
	{
		get { return _allUseSkill; }
		// Thresholds 10, 50 and 150, one report per assignment, each guarded by its _allskill
		// flag.
		set { _allUseSkill = value; 
			if(Social.localUser.authenticated){
				if(_allUseSkill>=10&&!_allskill1){
						(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_SKILL_1",100.0f,(bool success) =>{
					});
						_allskill1 = true;
				}else if(_allUseSkill>=50&&!_allskill2){
						(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_SKILL_2",100.0f,(bool success) =>{
					});
						_allskill2 = true;
				}else if(_allUseSkill>=150&&!_allskill3){
						(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_SKILL_3",100.0f,(bool success) =>{
					});
						_allskill3 = true;
				}
			}
		}

	}

	public int AllHeadShot
	{
		get { return _allHeadShot; }
		// Thresholds 200, 500 and 1500, one report per assignment, each guarded by its
		// _allHeadshot flag.
		set { _allHeadShot = value;
			if(Social.localUser.authenticated){
				if(_allHeadShot>=200&&!_allHeadshot1){
					(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_HEADSHOT_1",100.0f,(bool success) =>{
					});
					_allHeadshot1 = true;
					}else if(_allHeadShot>=500&&!_allHeadshot2){
						(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_HEADSHOT_2",100.0f,(bool success) =>{
					});
						_allHeadshot2 = true;
					}else if(_allHeadShot>=1500&&!_allHeadshot3){
						(Social.Active as GooglePlayGames.PlayGamesPlatform).ReportProgress("ACHIEVEMENT_ID_HEADSHOT_3",100.0f,(bool success) =>{
					});
						_allHeadshot3 = true;
					}
			}
		}

	}

	/// <summary>
	/// lostTime is the remainder left by CheckEnergy, zero or negative unless it stopped at
	/// EnergyMax. The result is now
	/// + 600 - (600 + lostTime) = now - lostTime. For example, with lostTime = -200 the next point
	/// is due 200 s from now, so a partly elapsed interval carries over.
	/// </summary>
	public void SaveTime(double lostTime)
	{
		DateTime currentDateTime = System.DateTime.Now.ToUniversalTime();

		TimeSpan span = currentDateTime - new DateTime(0).ToUniversalTime();
		double curTime = span.TotalSeconds;

		UnityEngine.Debug.Log("Time Now "+curTime);

		double tick = TimeToNextEnergy + lostTime;
		curTime += TimeToNextEnergy - tick;

		UnityEngine.Debug.Log("Time Next " + curTime);
		NextEnergyTime = curTime;

		CalculateNotificationTimer ();
	}
	public void CalculateNotificationTimer()
	{
		if (EnergyMax != Energy) {
			UnityEngine.Debug.LogError ("NOT ENERGY");
			NotificationMAnager.CancelNotification (NOTIFI_ENERGY);
			double tickTime = Instance.NextEnergyTime;
			DateTime currDateTime = System.DateTime.Now.ToUniversalTime ();
			TimeSpan span = currDateTime - new DateTime (0).ToUniversalTime ();
			double curTime = span.TotalSeconds;

			// A negative timer means the next point is still in the future, and its absolute value
			// is the wait. If NextEnergyTime has already passed, the reminder cancelled above is
			// not replaced.
			double timer = curTime - tickTime;
			if (timer < 0) {
				timer *= -1;
				int removeEnergyCount = Instance.EnergyMax - Instance.Energy;
				long med = 60;
				// Adds 600 s for each missing point after the first, giving the time until energy
				// is full, then 3600 s more. Example: Energy 5 of 8 with the next point 200 s away
				// gives 200 + 2 × 600 + 3600 = 5000 s. med grows by 60 per missing point but only
				// reaches the log.
				while (removeEnergyCount > 1) {
					removeEnergyCount--;
					med += 60;
					timer += TimeToNextEnergy;
				}
				timer += 60*60;

				string msg = LocalizationUI.Request ("notification_maxEnergy_1");
				// The integer overload of Random.Range excludes its upper bound, so i is 1 or 2
				// and each message text is picked about half the time.
				var i = UnityEngine.Random.Range (1, 3);
				if (i == 2) {
					msg = LocalizationUI.Request ("notification_maxEnergy_2");
				}
				string title = LocalizationUI.Request ("notification_name");
				UnityEngine.Debug.LogError (med);
				NotificationMAnager.SendNotification (NOTIFI_ENERGY, (long)timer, title, msg, new UnityEngine.Color32 (0, 0, 0, 255), true, true, true, "app_icon", "notyfi_sound");
			}
		}
	}
	/// <summary>
	/// Adds one energy point for every 600 s elapsed since NextEnergyTime, then re-bases the timer
	/// from the leftover. The loop stops at EnergyMax, so a long absence only fills energy up.
	/// </summary>
	public void CheckEnergy()
	{
		if (Instance.Energy < Instance.EnergyMax) {
			double tickTime = Instance.NextEnergyTime;
			DateTime currDateTime = System.DateTime.Now.ToUniversalTime();
			TimeSpan span = currDateTime - new DateTime(0).ToUniversalTime();
			double curTime = span.TotalSeconds;

			double timer = curTime - tickTime;
			bool ischange = false;
			// Below the maximum the loop exits with timer at zero or below, which is the negative
			// remainder that SaveTime expects. For example, 1300 s overdue adds 3 points and leaves -500.
			while (timer > 0 && Instance.Energy < Instance.EnergyMax) {
				UnityEngine.Debug.Log ("addEnergy " + timer);
				timer -= TimeToNextEnergy;
				ischange = true;
				Instance.Energy++;
			}
			// SaveTime runs only when a point was added, so NextEnergyTime stays put until a full
			// interval has passed; each Energy++ also saves through the setter.
			if (ischange) {
				Instance.SaveTime (timer);
			}
		}
	}

	/// <summary>
	/// Returns true when the request opens without an exception, and false otherwise. The finally
	/// block disposes client and stream, and its own try swallows any error there, such as stream
	/// still being null after a failed first OpenRead.
	/// </summary>
	public bool CheckForInternetConnection(){
		try{
			
			client = new System.Net.WebClient();
			stream = client.OpenRead("http://www.google.com");
			return true;
		}
		catch(Exception){
			UnityEngine.Debug.Log("catch");
			return false;
		}finally{
			try{
				client.Dispose();
				stream.Dispose();
			}catch (Exception){}
		}
		
	}

	private static PlayerInfo Load()
	{
		// XmlSerializer applies field initializers, then sets each stored public member, which
		// runs property setters such as AllKill; Start is not called on this path.
		string content = UnityEngine.PlayerPrefs.GetString("Save");

		using (TextReader reader = new StringReader(content))
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(PlayerInfo));
			return (PlayerInfo)xmlSerializer.Deserialize(reader);
		}
	}

	public void Save()
	{
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(PlayerInfo));
		using (MemoryStream memorystream = new MemoryStream())
		{
			xmlSerializer.Serialize(memorystream, this);
			// Rewinds after serializing; without it, ReadToEnd would start at the end and read
			// nothing.
			memorystream.Position = 0;
			TextReader textReader = new StreamReader(memorystream);
			UnityEngine.PlayerPrefs.SetString("Save", textReader.ReadToEnd());
		}
	}

	/// <summary>
	/// A plain method, not a Unity callback, that Instance calls when it creates a new profile. The
	/// Money, RealMoney, Fuel and Energy setters save, so the fresh profile is written to "Save"
	/// during this reset. Slot 0 of WeaponBuy, WeaponBuying and ArmorBuy starts owned, and
	/// LevelPass starts with level 0.
	/// </summary>
	public void Start()
	{
		TutorialLocationComplet = false;
		TutorialLevelComplet = false;

		TutorialBankComplet = false;
		TutorialShopComplet = false;
		TutorialSearchComplet = false;
		TutorialLevelCompletSecond = false;

		FreeDiamondCount = 0;

		Instance.IsFirstStart = true;

		GameBonusTimers = new DateTime[5];

		Money = 0;

		RealMoney = 0;

		Fuel = 0;

		Energy = 8;

		EnergyMax = 8;

		// Its five slots cover the 0 to 4 range that ARmorTypeToInt returns.
		ArmorBuy = new bool[5];

		LevelBestScore = new int[100];

		// Four slots, the 0 to 3 range SkillTypeToInt returns; BuySkill adds one to a slot and
		// saves.
		Skills = new int[4];

		Language = LanguageEnum.EN;

		NextEnergyTime = 0;

		Weapons = new int[6];

		WeaponBuy = new bool[6];
		WeaponBuy[0] = true;

		WeaponBuying = new bool[5];

		WeaponBuying[0] = true;
		AllScore = 0;
		AllUseMedkit = 0;
		AllUseSkill = 0;
		AllMOney = 0;
		AllKill = 0;
		AllHeadShot = 0;

		PlayerWeapon = WeaponType.Weapon1;
		CurrArmor = ArmorType.Armor1;

		Bonus1Timer = new DateTime();
		BonusLevel1TimerActive = false;
		Bonus2Timer = new DateTime();
		BonusLevel2TimerActive = false;
		Bonus2Timer = new DateTime();
		BonusLevel2TimerActive = false;
		Bonus3Timer = new DateTime();
		BonusLevel3TimerActive = false;
		Bonus4Timer = new DateTime();
		BonusLevel4TimerActive = false;
		Bonus5Timer = new DateTime();
		BonusLevel5TimerActive = false;

		ImmortalOpen = false;
		MedKitOpen = false;

		AngryOpen = false;

		AirStrikeOpen = false;

		DevShowAds = true;

		PlaySound = true;
		PlayMusic = true;
		PlayVibro = true;
		ShowEnemieDamage = true;
		ShowIndicator = true;

		LevelPass = new List<int>();
		LevelPass.Add (0);
		ArmorBuy [0] = true;
		CurrArmor = ArmorType.Armor1;
		currWeapon = WeaponType.Weapon1;
		CurrLevel = 0;

		Instance.DevBar = true;
		Instance.DevUserInfo = false;
		Instance.DevRespoun = false;
		Instance.DevBarReload = false;
		Instance.DevBarMoney = false;
		Instance.DevHealth = false;
		Instance.DevHeadShot = false;
		Instance.DevLevelProgress = false;
		Instance.DevPauseShadow = false;


	}

	/// <summary>
	/// This increments Weapons, not an armour array: ShopController upgrades weapons through it.
	/// </summary>
	public void UpgradeArmor(int i){
		Weapons [i]++;
		Save();
	}

	public void BuyArmor(int i)
	{
		// i must be a valid index into ArmorBuy, which is 0 to 4 after Start.
		ArmorBuy[i] = true;
		Save();
	}
	public void BuyWeapon(int i)
	{
		WeaponBuy[i] = true;
		Save();
	}

	public void BuySkill(int i)
	{
		Skills[i]++;
		Save();
	}

	public void SaveLanguage(string lan){
		// Kept under its own "language" key outside the "Save" XML, so Save and Load never touch
		// it; the Language field inside the XML is stored separately.
		UnityEngine.PlayerPrefs.SetString("language", lan);
	}

	public string LoadLanguage(){
		return UnityEngine.PlayerPrefs.GetString("language");
	}

	void Update(){
	}
}
