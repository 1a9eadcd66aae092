/*
 * Singleton level-select screen whose five items each open one location view from
 * LocationSelecter. Each choice sets mainMenuController's current location and pushes the view
 * onto InfoController's popup stack. When the main menu must reopen a level, Start skips the
 * selection, maps the current level to its location and opens it at once, loading ads first if
 * requested.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSelecterController : MonoBehaviour {
	public static LevelSelecterController Instance;

	public List<UIEventListener> Items;

	public GameObject[] LocationSelecter;
	public UIEventListener BackButton;

	public UIEventListener BaseButton;
	public UIEventListener ShopButton;
	public UIEventListener SkillButton;
	public GameObject Shop;
	public GameObject Base;
	public GameObject Skill;

	public TweenPosition left;
	public TweenPosition right;

	public UILabel Money;
	public UILabel RealMoney;

	void Awake () {
		Instance = this;
	}
	void Start () {
		// Subscribes the first five Items, so the list needs at least five entries.
		for (int i = 0; i < 5; i ++) {
			Items[i].onClick += LevelSect;
		}
		if (PlayerInfo.Instance.MainMenuNeedOpenLevel == true) {
			PlayerInfo.Instance.MainMenuNeedOpenLevel = false;
			if (PlayerInfo.Instance.needShowAds) {
				AdMobController.Instance.LoadAds(true);
				PlayerInfo.Instance.needShowAds = false;
			}
			// Levels up to 6 give location 0, 7 to 12 give 1, 13 to 18 give 2, 19 to 24 give 3 and
			// 25 to 31 give 4, while higher levels keep 0; level 20 gives 3.
			int location = 0;
			int level = PlayerInfo.Instance.CurrLevel;
			Debug.Log(level);
			if (level <= 6) {
				location = 0;
			} else if (level > 6 && level <= 12)  {
				location = 1;
			} else if (level > 12 && level <= 18){
				location = 2;
			} else if (level > 18 && level < 25) {
				location = 3;
			}else if (level > 24 && level <= 31) {
				location = 4;
			}
			Debug.Log("LOCATION " +location);
			mainMenuController.Instance.CurrLocattion = location;
			// Read back right after being set, so currLocation always equals location.
			int currLocation = mainMenuController.Instance.CurrLocattion;
			base.gameObject.SetActive (false);
			LocationSelecter [currLocation].SetActive (true);
			LocationSelecter [currLocation].SendMessage ("Activate");
			InfoController.Instance.ChangeTextEmidietly(LocationSelecter[location].name, LocationSelecter[location]);
		}
	}

	void SkillOpen (GameObject go) {
		this.Skill.SetActive (true);
		mainMenuController.Instance.ClosePopup (base.gameObject,false);
		mainMenuController.Instance.SetPreviousPopup (this.gameObject, false);
		this.Skill.SendMessage ("Show");
	}

	/// <summary>
	/// Closes this popup now and, one frame later, opens the shop and records this screen as the
	/// previous popup.
	/// </summary>
	void ShopOpen (GameObject go) {
		StartCoroutine ("OpenShop");
		mainMenuController.Instance.ClosePopup (base.gameObject,false);
	}
	IEnumerator OpenShop () {
		yield return new WaitForEndOfFrame ();
		Shop.SetActive (true);
		mainMenuController.Instance.SetPreviousPopup (this.gameObject, false);
	}
	void BaseOpen (GameObject go) {
		StartCoroutine ("ClosePopupChanges");
	}

	IEnumerator ClosePopupChanges () {
		yield return new WaitForEndOfFrame ();
		base.gameObject.SetActive (false);
		Base.SetActive (true);
	}

	/// <summary>
	/// Hides the shared frame at the end of the frame, closes this popup and plays sound 13.
	/// </summary>
	public void Close () {
		Debug.Log ("close");
		InfoController.Instance.Close ();
		mainMenuController.Instance.ClosePopup (base.gameObject, false);
		AudioManager.Instance.PlaySound (13);
	}
	public void LevelSect (GameObject go) {
		int i = PlayerInfo.Instance.CurrLevel;
		// "SceneSelecter" opens location 0 at once, without waiting for the end of the frame.
		if (go.name == "SceneSelecter") {
			i = 0;
			mainMenuController.Instance.CurrLocattion = i;
			int currLocation = mainMenuController.Instance.CurrLocattion;
			base.gameObject.SetActive (false);
			LocationSelecter [currLocation].SetActive (true);
			LocationSelecter [currLocation].SendMessage ("Activate");
			InfoController.Instance.ChangePopup(LocationSelecter[i]);
		} else {
			//e.g. Item1 - Item 5
			string str = go.name;
			try {
				// Names such as "Item3" drop four characters to give the third location, index 2; a
				// name that fails to parse picks location 0.
				i = int.Parse (str.Remove (0, 4)) - 1;
			} catch {
				i = 0;
			}
			Debug.Log ("LEvel click" + i);

			// ShowCurtains reads CurrLocattion at the end of the frame, after the next line has
			// set it.
			StartCoroutine("ShowCurtains");
			mainMenuController.Instance.CurrLocattion = i;
			InfoController.Instance.ChangePopup(LocationSelecter[i]);
		}
	}

	IEnumerator ShowCurtains () {
		yield return new WaitForEndOfFrame ();
		int currLocation = mainMenuController.Instance.CurrLocattion;
		base.gameObject.SetActive (false);
		// An index outside LocationSelecter is caught here and logged.
		try {
		LocationSelecter [currLocation].SetActive (true);
			LocationSelecter [currLocation].SendMessage ("Activate");
		}
		catch {
			Debug.LogError("curtains Error");
		}
	}
	IEnumerator ShowLevels () {
		yield return new WaitForSeconds (1.0f);
	}


	void Update () {
	}
}
