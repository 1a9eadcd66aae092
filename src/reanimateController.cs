/*
 * Runs the last-chance screen. A ten-second countdown drives a fill sprite and a label, Reanimate
 * spends 200 RealMoney to revive the player, and Finish or the end of the timer calls
 * UiController.OpenWin.
 */
using UnityEngine;

public class ReanimateController : MonoBehaviour {

	UIEventListener finishButton;
	UIEventListener reanimateButton;
	public AlertBehaviour Alert;
	public UISprite slicedSprite;
	int ReanimatePrice = 200;
	[SerializeField]
	UILabel LastChanceTimerLable;
	float lastChanceTimer = 10;
	// Use this for initialization
	void Start () {
		finishButton = transform.FindChild("Finish").GetComponent<UIEventListener>();
		reanimateButton = transform.FindChild("Reanimate").GetComponent<UIEventListener>();

		finishButton.onClick += new UIEventListener.VoidDelegate(Finish);
		reanimateButton.onClick += new UIEventListener.VoidDelegate(Reanimate);
	
	}

	void Reanimate(GameObject go)
	{
		if(CheckRealMoney())
		{
		    PlayerController.Instance.Reanimate();
			gameObject.SetActive(false);
			LevelLogic.Instance.IsOptionActive = false;
			PlayerController.Instance.anim.SetBool("isSurrender", false);
			

		}
		else
		{
			Alert.ShowAlert(LocalizationUI.Request("Alert_Not_Money"),false,2);
		}
	}

	bool CheckRealMoney()
	{
	
		// The price is taken only when RealMoney covers it: 250 becomes 50, while 150 is left as
		// it is and the caller shows the alert.
		if(PlayerInfo.Instance.RealMoney >= ReanimatePrice)
		{
			PlayerInfo.Instance.RealMoney -= ReanimatePrice;
			return true;
		}
		else
		{
			return false;
		}
	}
	
	void Finish(GameObject go)
	{
		gameObject.SetActive(false);
		UiController.Instance.OpenWin();
	}

	// Update is called once per frame
	void Update () {

		lastChanceTimer -= Time.deltaTime;
		// With 7.3 seconds left, the label reads 7 and the sprite is 0.73 full.
		int seconds = (int)Mathf.Round(lastChanceTimer);
		LastChanceTimerLable.text = seconds.ToString();

		slicedSprite.fillAmount = lastChanceTimer / 10 ;
		// Finish deactivates this object, which stops further Update calls.
		if(lastChanceTimer <= 0)
		{
			Finish(gameObject);
		}
	}
}
