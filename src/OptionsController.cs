/*
 * Runs an options popup. Start wires NGUI handlers to paired on/off buttons, language buttons,
 * info buttons and a close button, then sets each pair from the PlayerInfo settings. Each toggle
 * handler writes one PlayerInfo flag, swaps which button of its pair is visible and plays a click
 * sound. ClosePopup saves PlayerInfo and closes the popup. isDevOptions limits setup to the close
 * and unlock-all buttons, and isLevel switches info popups, music and closing between in-level and
 * main-menu behaviour.
 */
using System;
using UnityEngine;

public class OptionsController : MonoBehaviour
{
	/// <summary>
	/// When true, Start wires only CloseButton and LevelsOpen, so the other references may be left
	/// unassigned.
	/// </summary>
	public bool isDevOptions;
	/// <summary>
	/// True when the popup is used inside a level. In that case info popups are not shown, music
	/// restarts with the level track, and closing just deactivates this object.
	/// </summary>
	public bool isLevel =false;

	public UIEventListener CloseButton;

	//Звук вкл/выкл
	public UIEventListener SoundOn;
	public UIEventListener SoundOff;
	//Музыка вкл/выкл
	public UIEventListener MusicOn;
	public UIEventListener MusicOff;
	//Вибро вкл/выкл
	public UIEventListener VibroOn;
	public UIEventListener VibroOff;

	//Открыть все уровни
	public UIEventListener LevelsOpen;

	//Показывать урон врагов вкл/выкл
	public UIEventListener DamageOn;
	public UIEventListener DamageOff;
	//Показывать индикатор вкл/выкл
	public UIEventListener IndicatorOn;
	public UIEventListener IndicatorOff;

	public UIEventListener EnButton;
	public UIEventListener RuButton;
	public UIEventListener UaButton;

	public UISprite EnSprite;
	public UISprite RuSprite;
	public UISprite UaSprite;

	public UIEventListener DamageInfo;
	public UIEventListener IndicatorInfo;

	public UIPopupList list;

	//определим по этому порядку стоят пупы попов
	public static int DamageHint = 11;
	public static int IndicatorHint = 12;

	// Use this for initialization
	void Start()
	{
		CloseButton.onClick += ClosePopup;

		// LevelsOpen is optional; Unity's object comparison makes an unassigned reference test
		// false.
		if (LevelsOpen) {
			LevelsOpen.onPress += OpenAllLevel;	
		}
		if (!isDevOptions) {
			if (!isLevel)
				InfoController.Instance.Close ();
			SoundOn.onClick += SoundOnClickbutton;
			SoundOff.onClick += SoundOffClickbutton;

			MusicOn.onClick += MusicOnClickbutton;
			MusicOff.onClick += MusicOffClickbutton;

			VibroOn.onClick += VibroOnClickbutton;
			VibroOff.onClick += VibroOffClickbutton;

			DamageOn.onClick += DamageOnClickButton;
			DamageOff.onClick += DamageOffClickButton;

			IndicatorOn.onClick += IndicatorOnClickButton;
			IndicatorOff.onClick += IndicatorOffClickButton;

			// A language button gets its handler only if it is active and enabled when Start runs;
			// activating it later does not add one.
			if(EnButton.isActiveAndEnabled)
				EnButton.onClick += LanguageOnClickButton;

			if(RuButton.isActiveAndEnabled)
				RuButton.onClick += LanguageOnClickButton;


			// Plays a click in either mode but opens the damage hint only outside a level.
			DamageInfo.onClick += (a) => {
				AudioManager.Instance.PlaySound (AudioTags.click);
				//обязательно проверка на isLevel
				if(!isLevel)
				 InfoController.Instance.ShowInformationPopup (DamageHint);
	         };

			IndicatorInfo.onClick += (a) => {
				AudioManager.Instance.PlaySound (AudioTags.click);
				if(!isLevel)
				 InfoController.Instance.ShowInformationPopup (IndicatorHint);	         
			};
			// Each pair shows the button for the action still possible, so with sound on, the Off
			// button is the visible one.
			if (!PlayerInfo.Instance.PlaySound) {
				SoundOn.gameObject.SetActive (true);
				SoundOff.gameObject.SetActive (false);
			} else {
				SoundOn.gameObject.SetActive (false);
				SoundOff.gameObject.SetActive (true);
			}
			if (!PlayerInfo.Instance.PlayMusic) {
				MusicOn.gameObject.SetActive (true);
				MusicOff.gameObject.SetActive (false);
			} else {
				MusicOn.gameObject.SetActive (false);
				MusicOff.gameObject.SetActive (true);
			}
			if (!PlayerInfo.Instance.PlayVibro) {
				VibroOn.gameObject.SetActive (true);
				VibroOff.gameObject.SetActive (false);
			} else {
				VibroOn.gameObject.SetActive (false);
				VibroOff.gameObject.SetActive (true);
			}

			if (PlayerInfo.Instance.ShowEnemieDamage) {
				DamageOff.gameObject.SetActive (true);
				DamageOn.gameObject.SetActive (false);
			} else {
				DamageOff.gameObject.SetActive (false);
				DamageOn.gameObject.SetActive (true);
			}

			if (PlayerInfo.Instance.ShowIndicator) {
				IndicatorOn.gameObject.SetActive (false);
				IndicatorOff.gameObject.SetActive (true);
			} else {
				IndicatorOn.gameObject.SetActive (true);
				IndicatorOff.gameObject.SetActive (false);
			}

			// The selected language's flag is drawn in full white and the other two in half grey.
			// Any other value leaves the colours unchanged.
			switch (PlayerInfo.Instance.Language)
			{
				case LanguageEnum.EN:
					UaSprite.color = new Color(0.5f, 0.5f, 0.5f);
					RuSprite.color = new Color(0.5f, 0.5f, 0.5f);
					EnSprite.color = new Color(1f, 1f, 1f);
					break;
				case LanguageEnum.RU:
					UaSprite.color = new Color(0.5f, 0.5f, 0.5f);
					RuSprite.color = new Color(1f, 1f, 1f);
					EnSprite.color = new Color(0.5f, 0.5f, 0.5f);
					break;
				case LanguageEnum.UA:
					UaSprite.color = new Color(1f, 1f, 1f);
					RuSprite.color = new Color(0.5f, 0.5f, 0.5f);
					EnSprite.color = new Color (0.5f, 0.5f, 0.5f);
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// The clicked button's object name must match a LanguageEnum member such as EN, or Enum.Parse
	/// throws before anything changes. The new language is then passed by name to
	/// mainMenuController.ChangeLocalization.
	/// </summary>
	void LanguageOnClickButton(GameObject go)
	{
		PlayerInfo.Instance.Language = (LanguageEnum)Enum.Parse (typeof(LanguageEnum), go.name);
		AudioManager.Instance.PlaySound(AudioTags.menu_click);
		switch (PlayerInfo.Instance.Language)
		{
			case LanguageEnum.EN:
				UaSprite.color = new Color(0.5f, 0.5f, 0.5f);
				RuSprite.color = new Color(0.5f, 0.5f, 0.5f);
				EnSprite.color = new Color(1f, 1f, 1f);
				PlayerInfo.Instance.Language = LanguageEnum.EN;
				break;
			case LanguageEnum.RU:
				UaSprite.color = new Color(0.5f, 0.5f, 0.5f);
				RuSprite.color = new Color(1f, 1f, 1f);
				EnSprite.color = new Color(0.5f, 0.5f, 0.5f);
				PlayerInfo.Instance.Language = LanguageEnum.RU;
				break;
			case LanguageEnum.UA:
				UaSprite.color = new Color(1f, 1f, 1f);
				RuSprite.color = new Color(0.5f, 0.5f, 0.5f);
				EnSprite.color = new Color(0.5f, 0.5f, 0.5f);
				PlayerInfo.Instance.Language = LanguageEnum.UA;
				break;
			default:
				break;
		}
		mainMenuController.Instance.ChangeLocalization (PlayerInfo.Instance.Language.ToString());
	}

	void IndicatorOffClickButton(GameObject go)
	{
		Debug.Log ("clickOff");
		PlayerInfo.Instance.ShowIndicator = false;
		IndicatorOff.gameObject.SetActive(false);
		IndicatorOn.gameObject.SetActive(true);
		AudioManager.Instance.PlaySound(AudioTags.menu_click);
	}

	void IndicatorOnClickButton(GameObject go)
	{
		Debug.Log ("clickOn");
		AudioManager.Instance.PlaySound (AudioTags.menu_click);
		PlayerInfo.Instance.ShowIndicator = true;
		IndicatorOff.gameObject.SetActive(true);
		IndicatorOn.gameObject.SetActive(false);
	}

	void DamageOffClickButton(GameObject go)
	{
		AudioManager.Instance.PlaySound (AudioTags.menu_click);
		PlayerInfo.Instance.ShowEnemieDamage = false;
		DamageOff.gameObject.SetActive(false);
		DamageOn.gameObject.SetActive(true);
	}

	void DamageOnClickButton(GameObject go)
	{
		AudioManager.Instance.PlaySound (AudioTags.click);
		PlayerInfo.Instance.ShowEnemieDamage = true;
		DamageOff.gameObject.SetActive(true);
		DamageOn.gameObject.SetActive(false);
	}

	void VibroOffClickbutton(GameObject go)
	{
		AudioManager.Instance.PlaySound (AudioTags.menu_click);
		VibroOff.gameObject.SetActive (false);
		VibroOn.gameObject.SetActive (true);
		PlayerInfo.Instance.PlayVibro = false;
	}
	
	void VibroOnClickbutton(GameObject go)
	{
		AudioManager.Instance.PlaySound (AudioTags.click);
		VibroOff.gameObject.SetActive (true);
		VibroOn.gameObject.SetActive (false);
		PlayerInfo.Instance.PlayVibro = true;
	}

	void MusicOffClickbutton(GameObject go)
	{
		AudioManager.Instance.PlaySound (AudioTags.menu_click);
		MusicOff.gameObject.SetActive (false);
		MusicOn.gameObject.SetActive (true);
		PlayerInfo.Instance.PlayMusic = false;
		AudioManager.Instance.StopMusic ();
	}

	void MusicOnClickbutton(GameObject go)
	{
		AudioManager.Instance.PlaySound (AudioTags.menu_click);
		MusicOff.gameObject.SetActive (true);
		MusicOn.gameObject.SetActive (false);
		PlayerInfo.Instance.PlayMusic = true;
		// Restarts whichever loop fits where the popup is open: the menu track or the level track.
		if (!isLevel) {
			AudioManager.Instance.PlayLoop (AudioTags.menu_bg);
		} else {
			AudioManager.Instance.PlayLoop (AudioTags.level_bg);
		}
	}

	/// <summary>
	/// Sets all four boost flags and appends levels 1 to 40 to LevelPass without checking what is
	/// already there, so each call adds another 40 entries. The state argument is ignored, so both
	/// the press and the release events run it.
	/// </summary>
	void OpenAllLevel(GameObject go, bool state)
	{
		PlayerInfo.Instance.AirStrikeOpen = true;
		PlayerInfo.Instance.AngryOpen = true;
		PlayerInfo.Instance.ImmortalOpen = true;
		PlayerInfo.Instance.MedKitOpen = true;

		for (var idx = 1; idx <= 40; idx++)
			PlayerInfo.Instance.LevelPass.Add (idx);
	}
	
	void SoundOnClickbutton(GameObject go)
	{
		SoundOff.gameObject.SetActive (true);
		SoundOn.gameObject.SetActive (false);
		PlayerInfo.Instance.PlaySound = true;
		AudioManager.Instance.PlaySound (AudioTags.menu_click);
	}
	
	void SoundOffClickbutton(GameObject go)
	{
		AudioManager.Instance.PlaySound (AudioTags.menu_click);
		SoundOn.gameObject.SetActive (true);
		SoundOff.gameObject.SetActive (false);
		PlayerInfo.Instance.PlaySound = false;
		AudioManager.Instance.StopSound ();
	}

	/// <summary>
	/// Saves PlayerInfo first so every toggle made in the popup is stored before it closes. In the
	/// main menu, closing goes through mainMenuController; in a level, the object is just
	/// deactivated.
	/// </summary>
	void ClosePopup(GameObject go)
	{
		AudioManager.Instance.PlaySound (AudioTags.click);
		PlayerInfo.Instance.Save();
		if (!isLevel) {
			mainMenuController.Instance.ClosePopup (gameObject, false);
		} else {
			gameObject.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
