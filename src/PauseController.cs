/*
 * Runs the in-game pause menu. Start wires four buttons and shows the energy cost of a restart.
 * Resume hands control back to UiController, Main menu sets return flags and loads scene 1, and
 * Restart spends energy and reloads the current scene. Level 999 is handled apart throughout: it
 * reads location entry 30 and never triggers an ad.
 */
using UnityEngine;

public class PauseController : MonoBehaviour 
{

	public GameObject Background; 
	public UIEventListener RestartButton;
	public UIEventListener MainMenuButton;
	public UIEventListener OptionsButton;
	public UIEventListener ResumeButton;
	private UILabel EnergyLabel;
	public AlertBehaviour Alert;
	public GameObject Options;
	void Start () 
	{
		// The dimmed background stays visible only while the DevPauseShadow developer flag is on.
		if(!PlayerInfo.Instance.DevPauseShadow)
		{
			Background.SetActive(false);
		}
		EnergyLabel = transform.FindChild("Restart").FindChild("Sprite").FindChild("Label").GetComponent<UILabel>();
		RestartButton.onPress += new UIEventListener.BoolDelegate (RestartEvent);
		MainMenuButton.onPress += new UIEventListener.BoolDelegate (MainMenuEvent);
		OptionsButton.onPress += new UIEventListener.BoolDelegate (OptionsClick);
		ResumeButton.onPress += new UIEventListener.BoolDelegate (ResumeButtonClick);

		// Levels are numbered from 1 while Locations is indexed from 0. Level 999 uses entry 30, as
		// in RestartEvent.
		int needEnergy = LocationConfig.Locations[PlayerInfo.Instance.CurrLevel == 999 ? 30 : PlayerInfo.Instance.CurrLevel-1].EnergyNeed;
		EnergyLabel.text = needEnergy.ToString();
	}

	void ResumeButtonClick(GameObject go,bool state)
	{
		if(state)
		{
			Alert.ResetObj();
			UiController.Instance.PauseGameRetuern(go,state);
		}
	}

	void OnEnable()
	{
		// Each time the pause menu is enabled, the options panel starts hidden.
		Options.SetActive(false);
	}

	void OptionsClick(GameObject go,bool state)
	{
		Options.SetActive(true);
	}
	void MainMenuEvent(GameObject go, bool state)
	{
		PlayerInfo.Instance.TutorialLocationComplet = true;
		PlayerInfo.Instance.MainMenuNeedOpenLevel = true;

		if(PlayerInfo.Instance.CurrLevel != 999)
		{
			PlayerInfo.Instance.needShowAds = true;
		}
		Application.LoadLevel(1);



	}

	void RestartEvent(GameObject go, bool state)
	{
		if(state)
		{
		
			int i = PlayerInfo.Instance.CurrLevel - 1;
			if(PlayerInfo.Instance.CurrLevel == 999)
			{
				i = 30;
			}
			else
			{
				// Level 999 skips CheckEnergy; other levels refresh the energy count before it is
				// read below.
				PlayerInfo.Instance.CheckEnergy();
			}
		

			
			if(PlayerInfo.Instance.Energy > 0)
			{
				int Energy = PlayerInfo.Instance.Energy;
				
				int needEnergy = 1;
				// If the location lookup throws, the restart costs one energy.
				try{
					needEnergy = LocationConfig.Locations[i].EnergyNeed;
					Debug.LogError(needEnergy);
				}
				catch
				{
					needEnergy =1;
				}
				
				
				if(Energy >= needEnergy)
				{
					// Random.Range with int arguments excludes the upper bound, so adRoll is 1, 2
					// or 3 and an ad shows on one restart in three.
					int adRoll = Random.Range(1,4);
					if(adRoll == 1 && i != 30)
					{
					AdMobController.Instance.ShowAds();

					}
					// Time scale is set back to 1 before the reload so the reloaded scene runs at
					// normal speed.
					Time.timeScale = 1;
					PlayerInfo.Instance.Energy = PlayerInfo.Instance.Energy -  needEnergy;
					PlayerInfo.Instance.CalculateNotificationTimer();
					Application.LoadLevel(Application.loadedLevel);
				}
				else
				{
					Alert.ShowAlert(LocalizationUI.Request("LowEnergy"),false, 4);
				}
			}
			else
			{
				Alert.ShowAlert(LocalizationUI.Request("LowEnergy"),false, 4);
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
