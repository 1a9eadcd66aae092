/*
 * Runs the in-level HUD. Start hooks NGUI button press events to the pause, reload, medkit and App
 * handlers, and Update copies player, score and money values into labels every frame. The handlers
 * read and change shared singletons: PlayerController's animator and flags, LevelLogic's pause and
 * win state, and PlayerInfo's developer switches. For that reason most of them check
 * UseSomeAnimation or isPause before acting. Score is rebuilt each unpaused frame from four
 * counters, and TextCalculate plays a scale tween when the shown totals rise. LevelComplet chooses
 * between the win panel, one reanimation offer and the final panel.
 */
using UnityEngine;
using System.Collections;

public class UiController : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake so other components can reach the HUD through it; a second UiController would
	/// overwrite it.
	/// </summary>
	public static UiController Instance;

	public GameObject BossSpoun;

	public UILabel MoneyLabel;
	public UILabel ScoreLabel;

	private TweenScale moneyTweener;
	private TweenScale scoreTweener;

	public int Fuel;
	private int _score;
	/// <summary>
	/// Highest score already announced by scoreTweener; TextCalculate tweens only when Score goes
	/// above it.
	/// </summary>
	private int _scoreCurr;
	/// <summary>
	/// Update overwrites this on every unpaused frame with reloadAll + bonusAll + killsAll +
	/// comboAll, so writes from elsewhere last only until the next frame.
	/// </summary>
	public int Score;

	private int _money;
	/// <summary>
	/// Highest Money + RealMoney total already tweened. It never goes down, so after a spend a
	/// later gain tweens only once it passes this peak.
	/// </summary>
	private int _moneyCurr;
	public int Money
	{
		get 
		{
			return _money;
		}
		set 
		{
			_money = value;
		}
	}

	private int _realMoney;
	/// <summary>
	/// Counted toward the money tween check in TextCalculate, but MoneyLabel shows only Money.
	/// </summary>
	public int RealMoney
	{
		get
		{
			return _realMoney;
		}
		set
		{
			_realMoney = value;
		}
	}

	public UILabel NeedToKIll;
	public UILabel PlayerAmmo;
	public UILabel PlayerLife;
	/// <summary>
	/// Medkit stock shown in MedKitText. MedKitUse decrements it, and the medkit sprite switches
	/// between disabled and enabled when it reaches or leaves zero.
	/// </summary>
	public int MedKitItem;
	[SerializeField]
	private int _killsAll;
	public int killsAll
	{
		get
		{
			return _killsAll;
		}
		set
		{
			_killsAll = value;
		}
	}

	[SerializeField]
	private int _bonusAll;
	public int bonusAll
	{
		get { return _bonusAll; }
		set { _bonusAll = value; }
	}

	[SerializeField]
	private int _reloadAll;
	public int reloadAll
	{
		get { return _reloadAll; }
		set { _reloadAll = value; }
	}

	[SerializeField]
	private int _comboAll;
	public int comboAll
	{
		get { return _comboAll; }
		set { _comboAll = value; }
	}

	public bool AppState;
	public UISprite AppSprite;
	public UIEventListener menu;
	public UIEventListener restart;
	public UIEventListener mainMenu;
	public UIEventListener MedKit;
	public UIEventListener Reload;
	public UIEventListener App;
	public UIEventListener PauseButton;
	public UIEventListener PauseButtonReturn;

	private UISprite reloadSprite;
	public GameObject HeadShoot;

	public UIEventListener PlayerInfoButton;
	public UILabel PlayerInfoLabel;

	public UIEventListener ReloadConfig;

	public UILabel MedKitText;
	public UISprite MedKitSprite;

	public GameObject Menu;
	public GameObject WinObj;
	public GameObject ReanimateObj;
	public GameObject PauseObj;
	/// <summary>
	/// Set by WinTweenFinish so that Update calls it once rather than every paused frame.
	/// </summary>
	bool calculateWinStats;

	/// <summary>
	/// Set by the two download coroutines. Once both are true, Update reloads the current scene.
	/// </summary>
	bool levelConfigCheck;
	bool enemyConfigCheck;

	/// <summary>
	/// Number of reanimation offers made. From one onward a loss goes straight to the final panel,
	/// and any nonzero value blocks the Escape pause.
	/// </summary>
	int reanimateCount;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		AppState = false;
		AppSprite.transform.localScale = new Vector3(1f, 1f, 1f);
		// NGUI onPress fires with state true on press and false on release. PressButtonEffect is
		// subscribed next to the real handlers so it sees both edges.
		menu.onPress += MenuOpen;
		MedKit.onPress += MedKitUse;
		MedKit.onPress += PressButtonEffect;
		Reload.onPress += ReloadClick;
		Reload.onPress += PressButtonEffect;
		App.onPress += AppClick;
		PlayerInfoButton.onPress += PlayerInfoShow;
		PauseButton.onPress += PauseGame;
		PauseButtonReturn.onPress += PauseGameRetuern;
		PauseButton.onPress += PressButtonEffect;
		PauseButtonReturn.onPress += PressButtonEffect;

		MedKitSprite = MedKit.gameObject.GetComponent<UISprite>();

		// Expects a child named "Sprite" with a TweenScale under each label's parent; without one,
		// the GetComponent call on null throws.
		moneyTweener = MoneyLabel.transform.parent.FindChild("Sprite").GetComponent<TweenScale>();
		scoreTweener = ScoreLabel.transform.parent.FindChild("Sprite").GetComponent<TweenScale>();

		reloadSprite = Reload.GetComponent<UISprite>();

		if (!PlayerInfo.Instance.DevUserInfo)
		{
			PlayerInfoButton.gameObject.SetActive(false);
		}
		PlayerInfoLabel.gameObject.SetActive(false);

		MedKitText.text = MedKitItem.ToString();
		ScoreLabel.text = Score.ToString();
		MoneyLabel.text = Money.ToString();
		PlayerLife.text = PlayerController.Instance.Health.ToString();
		PlayerAmmo.text = PlayerController.Instance.Ammo.ToString();

		if (!PlayerInfo.Instance.DevUserInfo)
		{
			menu.gameObject.SetActive(false);
		}

		if (!PlayerInfo.Instance.DevLevelProgress)
		{
			NeedToKIll.gameObject.SetActive(false);
			NeedToKIll.text = string.Empty;
		}

		// Runs after MedKitText was set, so the label shows the count without the bonus until the
		// first unpaused Update rewrites it.
		if (PlayerInfo.Instance.GameBonus3Activate)
		{
			MedKitItem += GameBonusConfig.Bonuses[GameBonusEnum.Bonus2].Add;
		}
	}

	/// <summary>
	/// On press the button shrinks to 0.9 and moves by (-5, -5); on release it returns to scale 1
	/// and moves by (+5, +5). A matched pair leaves the position unchanged, while an unmatched edge
	/// leaves a 5-unit offset.
	/// </summary>
	void PressButtonEffect(GameObject go, bool state)
	{
		var pos = go.transform.localPosition;
		if (state)
		{
			go.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
			pos.x -= 5f;
			pos.y -= 5f;
		}
		else
		{
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			pos.x += 5f;
			pos.y += 5f;
		}
		go.transform.localPosition = pos;
	}

	void OnApplicationPause(bool pauseStatus)
	{

	}

	/// <summary>
	/// Acts only on press. Time.timeScale 0 stops time-scaled motion, and isPause stops Update's
	/// HUD refresh and the App and medkit handlers.
	/// </summary>
	void PauseGame(GameObject go, bool state)
	{
		if (state)
		{
			PauseButton.gameObject.SetActive(false);
			PauseButtonReturn.gameObject.SetActive(true);
			Time.timeScale = 0;
			PauseObj.SetActive(true);
			LevelLogic.Instance.isPause = true;
		}
	}

	/// <summary>
	/// Does not check state, so it restores timeScale 1 and clears isPause on any call.
	/// </summary>
	public void PauseGameRetuern(GameObject go, bool state)
	{
		PauseButtonReturn.gameObject.SetActive(false);
		PauseButton.gameObject.SetActive(true);
		Time.timeScale = 1;
		PauseObj.SetActive(false);
		LevelLogic.Instance.isPause = false;
	}

	void PlayerInfoShow(GameObject go, bool state)
	{
		if (PlayerInfoLabel.gameObject.activeInHierarchy)
		{
			PlayerInfoLabel.gameObject.SetActive(false);
		}
		else
		{
			PlayerInfoLabel.gameObject.SetActive(true);
		}
	}

	void MenuOpen(GameObject go, bool state)
	{
		ShowOptions();
	}

	void ReloadConfigEvent(GameObject go, bool state)
	{
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Waits for the request, then parses the text with EnemieConfig.Init, caches it in PlayerPrefs
	/// under "enemiesConfig" and raises the flag that Update watches.
	/// </summary>
	IEnumerator DownloadEnemiesConfig()
	{
		WWW www = new WWW("http://files.example/SHOOTER_CONFIG/EnmiesConfog.json");
		yield return www;

		var enem = new EnemieConfig();
		enem.Init(www.text);
		enemyConfigCheck = true;

		PlayerPrefs.SetString("enemiesConfig", www.text);

	}

	/// <summary>
	/// Same flow as the enemies download: parse with LevelController.Init, cache under
	/// "levelConfig", then set the second flag.
	/// </summary>
	IEnumerator DownloadLevelConfig()
	{
		WWW www = new WWW("http://files.example/SHOOTER_CONFIG/LevelsConfig.json");
		yield return www;

		var level = new LevelController();
		level.Init(www.text);
		levelConfigCheck = true;
		PlayerPrefs.SetString("levelConfig", www.text);
	}
	
	public void BossSpounLabel()
	{
		BossSpoun.SetActive(true);
	}

	/// <summary>
	/// Acts only on press while not paused. With no other animation running, it toggles AppState,
	/// swaps the sprite, clears the opposite trigger, sets the new one and the isDown bool. While
	/// another animation runs, it toggles only if isMedKitUse is set, and also fires useMedkit;
	/// otherwise it shows a localized message.
	/// </summary>
	public void AppClick(GameObject go, bool state)
	{
		if (state && !LevelLogic.Instance.isPause)
		{

			if (!PlayerController.Instance.UseSomeAnimation)
			{
				if (AppState)
				{
					AppState = false;

					AppSprite.spriteName = "button_down";
					// Clearing the opposite trigger keeps an unconsumed earlier press from firing
					// after this one.
					PlayerController.Instance.anim.ResetTrigger("action_Down");
					if (!PlayerController.Instance.UseSomeAnimation)PlayerController.Instance.anim.SetTrigger("action_Up");
					PlayerController.Instance.anim.SetBool("isDown", false);
					PlayerController.Instance.isDown = false;
				}
				else
				{
					if (PlayerInfo.Instance.CurrLevel == 999)
					{
						TutorialBehaviour.Instance.DeactivateFirstAngry();
					}

					AppState = true;

					AppSprite.spriteName = "button_up";
					PlayerController.Instance.anim.ResetTrigger("action_Up");
					if (!PlayerController.Instance.UseSomeAnimation)PlayerController.Instance.anim.SetTrigger("action_Down");
					PlayerController.Instance.anim.SetBool("isDown", true);
					PlayerController.Instance.isDown = true;
				}
				// During a reload the reload trigger fires again after the pose change.
				if (PlayerController.Instance.isReloaded)
				{
					PlayerController.Instance.anim.SetTrigger("reload");
				}
			}
			else
			{
				Debug.Log("USE BUTTON " + PlayerController.Instance.isMedKitUse);
				if (PlayerController.Instance.isMedKitUse)
				{
					if (AppState)
					{
						AppState = false;

						AppSprite.spriteName = "button_down";
						PlayerController.Instance.anim.ResetTrigger("action_Down");
						if (!PlayerController.Instance.UseSomeAnimation) PlayerController.Instance.anim.SetTrigger("action_Up");
						PlayerController.Instance.anim.SetBool("isDown", false);
						PlayerController.Instance.anim.SetTrigger("useMedkit");
						PlayerController.Instance.isDown = false;
					}
					else
					{
						AppState = true;
						
						AppSprite.spriteName = "button_up";
						PlayerController.Instance.anim.ResetTrigger("action_Up");
						if (!PlayerController.Instance.UseSomeAnimation) PlayerController.Instance.anim.SetTrigger("action_Down");
						PlayerController.Instance.anim.SetTrigger("useMedkit");
						PlayerController.Instance.anim.SetBool("isDown", true);
						PlayerController.Instance.isDown = true;
					}
				}
				else
				{
					UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("CanUseAnimation"));
				}
			}
		}
	}

	public void OpenWin()
	{
		WinObj.SetActive(true);
		WinObj.SendMessage("Activate");	
	}

	/// <summary>
	/// On a win the win panel opens. The first loss, with reanimateCount 0, shows ReanimateObj,
	/// sends 0 to the animator and then raises the count to 1. A second loss finds 1 &gt;= 1, plays
	/// the surrender animation and opens WinObj as the final panel.
	/// </summary>
	public void LevelComplet()
	{
		if (LevelLogic.Instance.isWin)
		{			
			WinObj.SetActive(true);
			WinObj.SendMessage("Activate");	
		}
		else
		{				
			if (reanimateCount >= 1)
			{
				PlayerController.Instance.anim.SetTrigger("Surrender");
				PlayerController.Instance.anim.SetBool("isSurrender", true);
				Debug.Log("PLAY DEAD ANIM");
			
				WinObj.SetActive(true);
				WinObj.SendMessage("Activate");	
			}
			else
			{
				ReanimateObj.SetActive(true);
				PlayerController.Instance.anim.SetInteger("ReanimateCount", reanimateCount);
				reanimateCount++;

				PlayerController.Instance.anim.SetTrigger("Surrender");
				PlayerController.Instance.anim.SetBool("isSurrender", true);
			}

		}
	}

	/// <summary>
	/// A press starts a reload when none is running, or calls ReloadCompletFromButton during one.
	/// Unlike the medkit and App handlers, it does not check isPause.
	/// </summary>
	void ReloadClick(GameObject go, bool state = true)
	{
		if (state)
		{
			
			if (!PlayerController.Instance.UseSomeAnimation)
			{
				if (!PlayerController.Instance.isReloaded)
				{
					PlayerController.Instance.StartReload();
				}
				else
				{
					PlayerController.Instance.ReloadCompletFromButton();
				}
			}
			else
			{
				UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("CanUseAnimation"));
			}
		}
	}

	/// <summary>
	/// Needs a press, no pause, stock above zero, no other animation and no reload in progress. An
	/// empty stock shows the Level_SkillNotActive message instead.
	/// </summary>
	void MedKitUse(GameObject go, bool state)
	{
		if (state && !LevelLogic.Instance.isPause)
		{
			if (MedKitItem > 0)
			{
				if (!PlayerController.Instance.UseSomeAnimation && !PlayerController.Instance.isReloaded)
				{				
					UiEfectController.Instance.ShowMedKit();
					PlayerController.Instance.UseMedKit();
					PlayerInfo.Instance.AllUseMedkit++;
					MedKitItem--;
					Debug.Log("MedKitUse");
					AudioManager.Instance.PlaySound(AudiEnum.Medkit);

					// Update switches the sprite back to healing_enabled once MedKitItem rises
					// above zero again.
					if (MedKitItem == 0)
					{
						MedKitSprite.spriteName = "healing_disabled";
					}
				}
				else
				{
					UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("CanUseAnimation"));
				}
			}
			else
			{
				UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("Level_SkillNotActive"));
			}
		}
	}

	public void ShowOptions()
	{		
		LevelLogic.Instance.IsOptionActive= true;
		Menu.SetActive(true);
	}

	void MainMenuClick(GameObject go, bool state)
	{
		Application.LoadLevel(1);	
	}

	void RestartClick(GameObject go, bool state)
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	void WinTweenFinish()
	{
		calculateWinStats = true;
		Debug.Log("Win");
	}

	int textSlow;
	/// <summary>
	/// Within one call textSlow goes from 0 to 1 and back to 0, so the comparison runs on every
	/// call. For example, with Money 50, RealMoney 10 and _moneyCurr 40, 60 &gt; 40 stores 60 and
	/// plays the tween; the next frame 60 is not greater than 60, so the tween is not replayed.
	/// </summary>
	public void TextCalculate()
	{
		textSlow++;
		if (textSlow == 1)
		{
		     if (_money + _realMoney > _moneyCurr)
		     { 			
		     	_moneyCurr = _money + _realMoney;
		    	moneyTweener.enabled = true;
		    	moneyTweener.Play();
		     }
		    if (Score > _scoreCurr)
		     {
		    	_scoreCurr = Score;
		    	scoreTweener.enabled = true;
		    	scoreTweener.Play();
		     }
		    textSlow = 0;
		}
	}

	public void ReloadButtonSetActive()
	{
		// reloadSprite is null until Start runs, and the check skips calls made before then.
		if (reloadSprite)
		{
			reloadSprite.spriteName = "reload";
		}
	}

	public void ReloadButtonSetInActive()
	{
		if (reloadSprite)
		{
			reloadSprite.spriteName = "button_reload_disable";
		}
	}

	void Update()
	{

	// Escape toggles pause only while not won, before any reanimation and when CurrLevel is not
	// 999. Time.timeScale decides the direction.
	if (Input.GetKeyDown(KeyCode.Escape) && !LevelLogic.Instance.isWin && reanimateCount==0 && PlayerInfo.Instance.CurrLevel != 999)
		{
			if (Time.timeScale == 1)
			{
				PauseGame(gameObject, true);
			}
			else
			{
				PauseGameRetuern(gameObject, true);
			}
		}
		// Ammo refreshes even while paused; every other label updates only when unpaused.
		PlayerAmmo.text = PlayerController.Instance.Ammo.ToString();
		if (!LevelLogic.Instance.isPause)
		{
			Score = reloadAll + bonusAll + killsAll + comboAll;

			if (enemyConfigCheck && levelConfigCheck)
			{
				Application.LoadLevel(Application.loadedLevel);
			}

			// The counts are read as floats so the division is not truncated. For example, 7 / 12
			// × 100 = 58.33, rounded to 58.3. A NeedToKill of 0 gives Infinity or NaN rather than
			// an exception.
			float nKills = LevelLogic.Instance.KillCurr;
			float nKill = LevelLogic.Instance.NeedToKill;
			double percent = ((nKills / nKill) * 100);
			percent = System.Math.Round(percent, 1);

			if (MedKitItem > 0 && MedKitSprite.spriteName == "healing_disabled")
			{
				MedKitSprite.spriteName = "healing_enabled";
			}

			TextCalculate();			
			if (PlayerInfo.Instance.DevLevelProgress)
			{
				NeedToKIll.text = percent.ToString()+"%" + "\n kill: " + nKills + "/NeedKill: " + nKill;
			}
			PlayerLife.text = PlayerController.Instance.Health.ToString();
			MedKitText.text = MedKitItem.ToString();
			ScoreLabel.text = Score.ToString();
			MoneyLabel.text = Money.ToString();
		}

		// While paused, once WinObj's TweenPosition has disabled itself, WinTweenFinish runs, and
		// calculateWinStats stops later repeats.
		if (LevelLogic.Instance.isPause && !calculateWinStats && !WinObj.GetComponent<TweenPosition>().enabled)
		{
			
			WinTweenFinish();

		}
	}
}
