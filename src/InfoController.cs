/*
 * Singleton that drives the shared menu frame: the money, real-money and fuel labels, the title,
 * and the shop, skill, home, back and add-money buttons. Show, ChangePopup and ChangeTextEmidietly
 * push opened panels onto currPopup; Back closes overlays and then the top of that stack, and Home
 * clears it. Escape in Update routes to Back or to the exit prompt. Titles are localized from the
 * opened object's name one frame later, and that same step decides whether a location view is
 * showing. The location view in turn controls the energy, mission and free-reward buttons.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class InfoController : MonoBehaviour {
	public static InfoController Instance;
	public UILabel Money;
	public UILabel RealMoney;
	public UILabel FuelLabel;
	public GameObject ExitRequest;


	public UILabel NameLabel;

	public GameObject SkillObj;
	public GameObject ShopObj;
	public UIEventListener BackButton;
	public UIEventListener ShopButton;
	public UIEventListener SkillButton;
	public UIEventListener AddMonetButton;
	public UIEventListener HomeButton;

	public GameObject InfoEnergy;
	public GameObject InfoMoney;

	public GameObject InfoPopup;
	public GameObject BAckGround;
	public GameObject BottomGround;

	public GameObject MissionInfo;

	/// <summary>
	/// Stack of opened panels with the last entry on top, popped by BackButtonClick and replaced
	/// with an empty list by HomePressButton.
	/// </summary>
	public List<GameObject> currPopup;
	public GameObject EnergyPopup;
	/// <summary>
	/// Closed and forgotten on every title change in ChangeText.
	/// </summary>
	public List<BonusBehaviour> Bonus;
	void Awake() {
		Instance = this;
		ShopButton.onPress += ShopClick;
		SkillButton.onPress += SkillClick;

		BackButton.onPress += BackButtonClick;

		AddMonetButton.onPress += AddmoneyClick;

		// onPress fires with state true on press and false on release; the button actions act only
		// on true, while PressButtonEffect uses both.
		ShopButton.onPress += PressButtonEffect;
		SkillButton.onPress += PressButtonEffect;
		BackButton.onPress += PressButtonEffect;
		AddMonetButton.onPress += PressButtonEffect;

		HomeButton.onPress += HomePressButton;

		EnergyPopup.SetActive (false);
		Money.gameObject.SetActive (false);
		RealMoney.gameObject.SetActive (false);
		ShopButton.gameObject.SetActive (false);
		BottomGround.gameObject.SetActive (false);
		SkillButton.gameObject.SetActive (false);
		FuelLabel.gameObject.SetActive (false);
		BAckGround.SetActive (false);
		HomeButton.gameObject.SetActive (false);
		AddMonetButton.gameObject.SetActive (false);
		NameLabel.gameObject.SetActive (false);
		BackButton.gameObject.SetActive (false);
		currPopup = new List<GameObject> ();
		Bonus = new List<BonusBehaviour> ();
		// Restores normal game speed whenever this menu wakes.
		Time.timeScale = 1;

		// The handler ignores the hover state, so entering or leaving the close control both hide
		// the popup.
		InformationClose.onHover += (g,state) => {
			AudioManager.Instance.PlaySound(14);
			InformationPopup.SetActive(false);
		};

		PlayerInfo.Instance.isNeedToSave = true;
		// Localized once here and swapped into NameLabel while the bank is open.
		BankLabel = LocalizationUI.Request ("Bank_Name");
	}

	public UILabel InformationLabel;
	public GameObject InformationPopup;
	public UIEventListener InformationClose;
	/// <summary>
	/// Codes below 10 map to "LevelOpenBonus_" plus the code and are checked first; other codes are
	/// matched against the two options hints, then 13, 14, 15 and 17. An unmatched code opens the
	/// popup with its previous text.
	/// </summary>
	public void ShowInformationPopup (int i) {
		UnityEngine.Debug.Log ("Show1 " + i);
		InformationPopup.SetActive (true);
		if (i < 10) {
			InformationLabel.text = LocalizationUI.Request ("LevelOpenBonus_" + i);
		} else if (i == OptionsController.DamageHint) {
			InformationLabel.text = LocalizationUI.Request("OptionsHindDamage");
		} else if (i == OptionsController.IndicatorHint) {
			InformationLabel.text =	LocalizationUI.Request("OptionsHindIndicator");
		} else if (i == 13) {
			InformationLabel.text = LocalizationUI.Request ("Internet_error");
		}  else if (i == 14) {
			InformationLabel.text = LocalizationUI.Request ("Intertnet_error_search");
		} else if (i == 15) {
			InformationLabel.text = LocalizationUI.Request ("Charbost_failLoad_Energy");
		} else if (i == 17) {
			UnityEngine.Debug.Log ("Show2");
			InformationLabel.text = LocalizationUI.Request ("Ads_successfully");
		}
	}

	/// <summary>
	/// On press, deactivates every stacked panel, starts an empty stack and hides the whole frame,
	/// including the energy and mission panels.
	/// </summary>
	void HomePressButton (GameObject go, bool state) {
		if (state) {
			foreach (var item in currPopup) {
				item.SetActive(false);
			} 
			AudioManager.Instance.PlaySound(14);
			currPopup = new List<GameObject>();
			Money.gameObject.SetActive (false);
			RealMoney.gameObject.SetActive (false);
			ShopButton.gameObject.SetActive (false);
			BottomGround.gameObject.SetActive (false);
			SkillButton.gameObject.SetActive (false);
			HomeButton.gameObject.SetActive (false);
			FuelLabel.gameObject.SetActive (false);
			BAckGround.SetActive (false);
			AddMonetButton.gameObject.SetActive (false);
			NameLabel.gameObject.SetActive (false);
			BackButton.gameObject.SetActive (false);
			EnergyPopup.SetActive(false);
			MissionInfo.SetActive(false);
		} 
	}

	public GameObject Bank;
	private string BankLabel;
	private string previousLabel;
	public TweenColor AddMonetColorTweener;
	/// <summary>
	/// Toggles the bank: opening saves the title in previousLabel, shows BankLabel and stops the
	/// add-money colour tween at white, and closing restores the saved title. Opening offline shows
	/// popup 14 instead.
	/// </summary>
	public void AddmoneyClick (GameObject go, bool state) {
		if (state) {
			if (Bank.active) {
				Bank.SetActive (false);
				NameLabel.text = previousLabel;
				return;
			} else {
				if (PlayerInfo.Instance.CheckForInternetConnection()) {
					AddMonetColorTweener.color = new Color(1.0f,1.0f,1.0f);
					AddMonetColorTweener.enabled = false;
					previousLabel = NameLabel.text;
					Debug.Log(previousLabel);
					Bank.SetActive (true);
					NameLabel.text = BankLabel;
				} else {
					InfoController.Instance.ShowInformationPopup(14);
				}
			}
		}
	}


	/// <summary>
	/// Each press rechecks the free reward, then closes the first open overlay among bank, energy
	/// info, money info and info popup, one per press, before the stack is touched.
	/// </summary>
	private void BackButtonClick (GameObject go, bool state = false) {
		if (state) {
			StartCoroutine("ChacCabUseFreeButton");
			if (Bank.active) {
				Bank.SetActive (false);
				NameLabel.text = previousLabel;
				return;
			}
			if (InfoEnergy.active) {
				InfoEnergy.SetActive (false);
				return;
			}
			if (InfoMoney.active) {
				InfoMoney.SetActive (false);
				return;
			}
			if (InfoPopup.active) {
				InfoPopup.SetActive (false);
				return;
			}
			UnityEngine.Debug.Log("clcik");
			int i = currPopup.Count - 1;
			// When the top entry is inactive (already closed), the entry below it is closed; with
			// no entry below this throws, and the Escape path catches it and shows the quit prompt.
			if (currPopup[i].active) {
				// Close is called by SendMessage, so each stacked object needs a Close method for
				// this to act.
				currPopup[i].SendMessage("Close");
			} else {
				i--;
				currPopup[i].SendMessage("Close");
			}
			// The new title comes from the entry below the one removed; popping the bottom entry
			// leaves the title alone.
			if (i > 0)
				StartCoroutine( ChangeText(currPopup[i-1].name));
			currPopup.RemoveAt(i);
		}
	}
	/// <summary>
	/// Pressing scales the button to 0.9 and moves it 5 units down and left, and release undoes
	/// both, so the position returns only when press and release come in pairs.
	/// </summary>
	private void PressButtonEffect (GameObject go, bool state) {
		Vector3 currPos = go.transform.localPosition;
		if (state) {
			go.transform.localScale = new Vector3(0.9f,0.9f,1.0f);
			currPos.x -= 5;
			currPos.y -= 5;
		} else {
			go.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			go.transform.localScale = new Vector3(1,1,1);
			currPos.x += 5;
			currPos.y += 5;
		}
		go.transform.localPosition = currPos;
	}

	IEnumerator CloseAtEndOfFrame () {
		yield return new WaitForEndOfFrame ();
		Money.gameObject.SetActive (false);
		RealMoney.gameObject.SetActive (false);
		ShopButton.gameObject.SetActive (false);
		SkillButton.gameObject.SetActive (false);
		HomeButton.gameObject.SetActive (false);
		FuelLabel.gameObject.SetActive (false);
		BAckGround.SetActive (false);
		AddMonetButton.gameObject.SetActive (false);
		NameLabel.gameObject.SetActive (false);
		BackButton.gameObject.SetActive (false);
		BottomGround.SetActive (false);
	}
	/// <summary>
	/// Hides the frame at the end of the frame; currPopup is left as it is.
	/// </summary>
	public void Close () {
		StartCoroutine (CloseAtEndOfFrame ());
	}
	
	public void ChangePopup (GameObject obj) {
		currPopup.Add (obj);
		StartCoroutine(ChangeText(obj.name));
	}

	public void ActivateEnergy () {
		EnergyPopup.SetActive (true);
	}
	/// <summary>
	/// Unlike ChangePopup, the title is set now and the energy and mission panels are shown without
	/// the location-name check.
	/// </summary>
	public void ChangeTextEmidietly (string text, GameObject obj) {
		currPopup.Add (obj);
		EnergyPopup.SetActive(true);
		MissionInfo.SetActive(true);
		NameLabel.text = LocalizationUI.Request (text);
	}



	/// <summary>
	/// Marks a location view and rechecks the free reward, so the location button can appear.
	/// </summary>
	public void ChecBonus () {
		isLocation = true;
		StartCoroutine("ChacCabUseFreeButton");
	}
	/// <summary>
	/// Runs at the end of the frame. The names Location1 to Location5 count as location views and
	/// show the energy and mission panels, and any other name hides them and the location free
	/// button. The object name is also the localization key for the title.
	/// </summary>
	IEnumerator ChangeText (string text) {
		yield return new WaitForEndOfFrame ();


		if (text == "Location1" || text == "Location2" || text == "Location3" || text == "Location4"
		    || text == "Location5") {
			Debug.Log("Check");
			isLocation = true;
			EnergyPopup.SetActive(true);
			MissionInfo.SetActive(true);
			StartCoroutine("ChacCabUseFreeButton");
		} else {
			Debug.Log("NotCheck");
			isLocation = false;
			EnergyPopup.SetActive(false);
			MissionInfo.SetActive(false);
			FreeButtonLocation.SetActive(false);
		}
		if (Bonus.Count > 0) {
			foreach (BonusBehaviour Gobj in Bonus)
				Gobj.Close();
			Bonus = new List<BonusBehaviour>();
		}
		NameLabel.text = LocalizationUI.Request (text);
	}

	public void Show (GameObject obj) {
		Debug.Log(obj.name);
		currPopup.Add (obj);
		Money.gameObject.SetActive (true);
		RealMoney.gameObject.SetActive (true);
		ShopButton.gameObject.SetActive (true);
		BottomGround.gameObject.SetActive (true);
		SkillButton.gameObject.SetActive (true);
		HomeButton.gameObject.SetActive (true);
		FuelLabel.gameObject.SetActive (true);
		BAckGround.SetActive (true);
		AddMonetButton.gameObject.SetActive (true);
		NameLabel.gameObject.SetActive (true);
		BackButton.gameObject.SetActive (true);
		// On this path the title is not changed here; LevelSelecterController.Start sets it
		// through ChangeTextEmidietly.
		if (!PlayerInfo.Instance.MainMenuNeedOpenLevel) {
		StartCoroutine (ChangeText (obj.name));
		}
	}

	public void ShowShopAndSkill () {
		Debug.Log ("Show");
		StartCoroutine (Show ());
	}
	/// <summary>
	/// Reveals the bottom bar and its buttons one frame after ShowShopAndSkill asks.
	/// </summary>
	IEnumerator Show () {
		yield return new WaitForEndOfFrame();
		BottomGround.gameObject.SetActive (true);
		ShopButton.gameObject.SetActive (true);
		SkillButton.gameObject.SetActive (true);
		HomeButton.gameObject.SetActive (true);
	}
	public void HideShop () {
		Debug.Log ("Hide");
		BottomGround.gameObject.SetActive (false);
		ShopButton.gameObject.SetActive (false);
		SkillButton.gameObject.SetActive (false);
		HomeButton.gameObject.SetActive (false);
		BottomGround.SetActive (false);
	}
	public void HideShopAndSkill () {
		Debug.Log ("Hide");
		BottomGround.gameObject.SetActive (false);
		ShopButton.gameObject.SetActive (false);
		SkillButton.gameObject.SetActive (false);
		HomeButton.gameObject.SetActive (false);
		BottomGround.SetActive (false);
	}

	/// <summary>
	/// On press, the skill panel is pushed and retitled, and it opens after the bottom bar is
	/// hidden at the end of the frame.
	/// </summary>
	private void SkillClick (GameObject go, bool state = false) {
		if (!state) return;
		StartCoroutine ("OpenSkill");		
		ChangePopup (SkillObj);
		AudioManager.Instance.PlaySound (14);
	}
	

	private void ShopClick (GameObject go, bool state = false) {
		if (!state) return;
		StartCoroutine ("OpenShop");
		ChangePopup (ShopObj);
		AudioManager.Instance.PlaySound (14);
	}
	IEnumerator OpenSkill () {
		yield return new WaitForEndOfFrame ();
		HideShopAndSkill ();
		SkillObj.SetActive (true);
	}
	IEnumerator OpenShop () {
		yield return new WaitForEndOfFrame ();
		HideShop ();
		ShopObj.SetActive (true);
	}





	public GameObject FreeButton;

	public GameObject FreeButtonLocation;

	private bool isLocation;
	/// <summary>
	/// The whole body runs inside the StartCoroutine call, since its only yield comes last.
	/// </summary>
	IEnumerator ChacCabUseFreeButton () {
		System.DateTime timerNow = System.DateTime.Now.ToUniversalTime();
		TimeSpan min = timerNow - new System.DateTime(0).ToUniversalTime();
		double currMin = (min).TotalSeconds;
		
		double currTime = currMin;
		currTime = currMin;
		double SaveTime;
		try {
			// A missing or unparsable "FreeTime" value counts as 0, which makes the reward
			// available.
			SaveTime = double.Parse(PlayerPrefs.GetString("FreeTime"));
		}
		catch {
			SaveTime = 0;
		}
		
		// Seconds until the saved time; a value under 1 means available, for example saved 5000
		// and now 4999.5 give 0.5. With the tutorial done, FreeButton shows, and
		// FreeButtonLocation shows only in a location view.
		double compete = (SaveTime - currTime);
		
		Debug.LogError(compete + " / " + SaveTime +"/" + currTime);

		if (compete < 1) {
			AddMonetColorTweener.Play();
			if (PlayerInfo.Instance.TutorialLocationComplet == true) {
				FreeButton.SetActive(true);
				if (isLocation == true) {
					FreeButtonLocation.SetActive(true);
				} else {
					FreeButtonLocation.SetActive(false);
				}
			}
		} else {
			FreeButtonLocation.SetActive(false);
			AddMonetColorTweener.color = new Color(1.0f,1.0f,1.0f);
			AddMonetColorTweener.enabled = false;
			FreeButton.SetActive(false);
		}
		yield return null;
	}
	void Start () {
		StartCoroutine ("ChacCabUseFreeButton");

		
		
	}


	void Update () {
		// With nothing stacked, Escape asks to quit; otherwise it acts as Back, and any exception
		// from Back, such as an index past the stack, opens the exit prompt.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (currPopup.Count == 0) {
				this.ExitRequest.SetActive (true);
			} else {
				try {
					BackButtonClick (base.gameObject, true);
				}
				catch {
					this.ExitRequest.SetActive (true);
				}
			}
		}
		// Currency and fuel labels are refreshed from PlayerInfo every frame.
		Money.text = PlayerInfo.Instance.Money.ToString ();
		RealMoney.text = PlayerInfo.Instance.RealMoney.ToString ();
		FuelLabel.text = PlayerInfo.Instance.Fuel.ToString ();
	}
}
