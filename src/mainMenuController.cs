using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton of the main-menu scene: starts levels, switches the language and opens the shared
/// popups. The popup stack itself is InfoController's.
/// </summary>
public class mainMenuController : MonoBehaviour {
	public static mainMenuController Instance;

	/// <summary>
	/// Every TextLocalization adds itself in its Start, so the list exists from construction.
	/// </summary>
	public List<TextLocalization> localChange = new List<TextLocalization> ();

	public GameObject EnergyBuyPopup;
	public NotMoneyPopup NotMoneyPopup;
	public BonusPopuConfirm BonusPopup;
	public AlertBehaviour Alert;

	/// <summary>
	/// Index of the open location in LevelSelecterController.LocationSelecter.
	/// </summary>
	public int CurrLocattion;

	private GameObject previousPopup;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// icon as in AlertBehaviour.ShowAlert: 1 cash, 2 diamond, 3 fuel, 4 energy, 5 none.
	/// </summary>
	public void ShowBounusBuyPopub (string message, bool state, int icon) {
		Alert.ShowAlert (message, state, icon);
	}

	/// <summary>
	/// moneyType is 1 for Money, 2 for RealMoney. The popup offers the bank for either, so the type
	/// only goes to the log; opening it while open changes nothing.
	/// </summary>
	public void ShowNotMOneyPopup (int moneyType) {
		Debug.Log ("Not enough money, type " + moneyType);
		NotMoneyPopup.gameObject.SetActive (true);
	}

	public void ShowBonusCinfirm (PlayerBonusType type) {
		BonusPopup.gameObject.SetActive (true);
		BonusPopup.Show (type);
	}

	/// <summary>
	/// A popup's own close button: the popup also leaves InfoController's stack.
	/// </summary>
	public void ClosePopup (GameObject popup) {
		ClosePopup (popup, true);
	}

	/// <summary>
	/// Hides the popup and shows again the one SetPreviousPopup recorded. With popStack false the
	/// stack is left alone: Back sends "Close" and removes the entry itself, and a popup that hands
	/// over to another stays where Back returns to.
	/// </summary>
	public void ClosePopup (GameObject popup, bool popStack) {
		popup.SetActive (false);
		if (popStack) {
			InfoController.Instance.currPopup.Remove (popup);
		}
		GameObject previous = previousPopup;
		previousPopup = null;
		if (previous && previous != popup) {
			previous.SetActive (true);
		}
	}

	/// <summary>
	/// Records the popup the next ClosePopup returns to; active says whether it shows meanwhile.
	/// </summary>
	public void SetPreviousPopup (GameObject popup, bool active) {
		previousPopup = popup;
		popup.SetActive (active);
	}

	/// <summary>
	/// level is 1-based, 999 the tutorial. Callers have checked the energy; as the restart paths of
	/// PauseController and UIWinController do, it is paid here (999 costs Locations entry 30, a
	/// missing entry 1) and the full-energy notification is rescheduled. Scene 2 reads CurrLevel.
	/// Until the tutorial level is done (won, or left through the pause menu), any level launched
	/// is the tutorial.
	/// </summary>
	public void LoadLevel (int level) {
		if (!PlayerInfo.Instance.TutorialLocationComplet) level = 999;
		int index = level == 999 ? 30 : level - 1;
		int needEnergy = LocationConfig.Locations.ContainsKey (index) ? LocationConfig.Locations [index].EnergyNeed : 1;
		PlayerInfo.Instance.CurrLevel = level;
		// At full energy NextEnergyTime is stale, so the refill countdown starts here: a remainder
		// of -600 puts the next point one whole 600 s interval from now.
		if (PlayerInfo.Instance.Energy >= PlayerInfo.Instance.EnergyMax) {
			PlayerInfo.Instance.SaveTime (-600);
		}
		PlayerInfo.Instance.Energy = System.Math.Max (0, PlayerInfo.Instance.Energy - needEnergy);
		PlayerInfo.Instance.CalculateNotificationTimer ();
		Application.LoadLevel (2);
	}

	/// <summary>
	/// lang is a LanguageEnum name whose text GameInfo stored as "Localization" + lang. In a level
	/// this is the menu's instance, whose list still holds the menu's destroyed labels: they go first.
	/// </summary>
	public void ChangeLocalization (string lang) {
		LocalizationUI.Localization = PlayerPrefs.GetString ("Localization" + lang);
		localChange.RemoveAll (t => t == null);
		foreach (TextLocalization label in localChange) {
			label.ResetLanguage ();
		}
	}

	/// <summary>
	/// value comes from PopupHardLevel's list. Nothing stores or reads a difficulty (rewards always
	/// use EasyPoint), so it is only logged.
	/// </summary>
	public void ChangeHardLevel (string value) {
		Debug.Log ("Hard level " + value);
	}
}
