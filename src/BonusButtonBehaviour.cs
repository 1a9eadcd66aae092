/*
 * Runs one time-limited bonus offer. A purchase charges through ShopController, sets the matching
 * PlayerInfo activation flag and stores an end time in PlayerInfo.GameBonusTimers, after which a
 * countdown replaces the buy button. Start reads the price and duration from GameBonusConfig, and
 * CheckTimer decides whether a stored end time is still ahead. While needShowTimer is set, Update
 * redraws the countdown and, once the end time passes, brings the buy button back. The end times
 * are kept in PlayerInfo, so a running bonus is picked up again when this object starts.
 */
using UnityEngine;

public class BonusButtonBehaviour : MonoBehaviour
{
	public GameBonusEnum BonusType;
	[SerializeField]
	private UILabel priceLabel;
	[SerializeField]
	private UISprite priceSprite;
	[SerializeField]
	private UILabel nameLabel;
	[SerializeField]
	private UILabel description;
	[SerializeField]
	private UILabel descriptionTime;
	[SerializeField]
	private UILabel timer;
	public UIEventListener BuyButton;
	/// <summary>
	/// Duration in minutes, added to the purchase time by SetSomeTime.
	/// </summary>
	private int _bonusTimer;
	private int _bonusPrice;
	/// <summary>
	/// 1 means Money (cash icon), and any other value means RealMoney (diamond icon), as in
	/// ShopController.TryToBuyBonus.
	/// </summary>
	private int _bonusPriceType;
	private bool needShowTimer;

	private void Start()
	{
		this.BuyButton.onClick = (UIEventListener.VoidDelegate)System.Delegate.Combine(this.BuyButton.onClick, new UIEventListener.VoidDelegate(this.ClickBuy));
		this._bonusTimer = GameBonusConfig.Bonuses[this.BonusType].Time;
		this._bonusPriceType = GameBonusConfig.Bonuses[this.BonusType].PriceType;
		this._bonusPrice = GameBonusConfig.Bonuses[this.BonusType].Price;
		if (this.CheckTimer())
		{
			this.HideBuyButton();
		}
		else
		{
			this.ShowBuyButton();
		}
	}

	private void OnEnable()
	{
		this.nameLabel.text = LocalizationUI.Request(GameBonusConfig.Bonuses[this.BonusType].Name);
		this.description.text = LocalizationUI.Request(GameBonusConfig.Bonuses[this.BonusType].Name + "_description");
		this.descriptionTime.text = LocalizationUI.Request("bonus_timer_info") + GameBonusConfig.Bonuses[this.BonusType].Time;
	}

	private void HideBuyButton()
	{
		this.BuyButton.gameObject.SetActive(false);
		this.timer.gameObject.SetActive(true);
		this.needShowTimer = true;
	}

	private void ShowBuyButton()
	{
		this.BuyButton.gameObject.SetActive(true);
		this.timer.gameObject.SetActive(false);
		this.needShowTimer = false;
		// Both icons are 44 high; cash is 60 wide and diamonds are 52 wide.
		if (this._bonusPriceType == 1)
		{
			this.priceSprite.spriteName = "icon_cash";
			this.priceSprite.height = 44;
			this.priceSprite.width = 60;
		}
		else
		{
			this.priceSprite.spriteName = "icon_diamond";
			this.priceSprite.height = 44;
			this.priceSprite.width = 52;
		}
		this.priceLabel.text = this._bonusPrice.ToString();
	}

	/// <summary>
	/// Adds _setTime minutes by carrying whole hours out of the minute field and adding them back
	/// with AddHours, so day and month roll over. For example, 10:50:30 plus 30 gives minute 80, a
	/// carry of 1, minute 20 and hour 11, and 00:20:30 plus 11 hours is 11:20:30. Fractions of a
	/// second are dropped.
	/// </summary>
	private System.DateTime SetSomeTime(System.DateTime _time, int _setTime)
	{
		System.DateTime time = _time;
		Debug.Log("Timer " + time);
		time.AddMinutes(20.0);
		int year = time.Year;
		int month = time.Month;
		int day = time.Day;
		int hour = time.Hour;
		int minute = time.Minute;
		int second = time.Second;
		minute += _setTime;
		int eventuge = 0;
		while (minute >= 60)
		{
			eventuge++;
			minute -= 60;
		}
		hour += eventuge;
		System.DateTime returnTime = new System.DateTime(year, month, day, 0, minute, second).AddHours(hour);
		Debug.Log("RETURN TIME :" + returnTime);
		return returnTime;
	}

	private void ClickBuy(GameObject go)
	{
		if (ShopController.Instance.TryToBuyBonus(this._bonusPriceType, this._bonusPrice))
		{
			// Bonus0 to Bonus2 set GameBonus1Activate to GameBonus3Activate, one number higher.
			if (this.BonusType == GameBonusEnum.Bonus0)
			{
				PlayerInfo.Instance.GameBonus1Activate = true;
			}
			else if (this.BonusType == GameBonusEnum.Bonus1)
			{
				PlayerInfo.Instance.GameBonus2Activate = true;
			}
			else if (this.BonusType == GameBonusEnum.Bonus2)
			{
				PlayerInfo.Instance.GameBonus3Activate = true;
			}
			mainMenuController.Instance.ShowBounusBuyPopub(LocalizationUI.Request("bonus_notice") + LocalizationUI.Request(this.BonusType.ToString()), true, 0);
			// The end time is kept in UTC at the index of the bonus enum value, where CheckTimer
			// and Update read it back.
			System.DateTime time = System.DateTime.Now.ToUniversalTime();
			PlayerInfo.Instance.GameBonusTimers[(int)this.BonusType] = this.SetSomeTime(time, this._bonusTimer);
			this.HideBuyButton();
		}
	}

	private void ResetTimer()
	{
		// Only the activation flag is cleared; the stored end time stays in GameBonusTimers.
		if (this.BonusType == GameBonusEnum.Bonus0)
		{
			PlayerInfo.Instance.GameBonus1Activate = false;
		}
		else if (this.BonusType == GameBonusEnum.Bonus1)
		{
			PlayerInfo.Instance.GameBonus2Activate = false;
		}
		else if (this.BonusType == GameBonusEnum.Bonus2)
		{
			PlayerInfo.Instance.GameBonus3Activate = false;
		}
	}

	private bool CheckTimer()
	{
		System.DateTime timer = PlayerInfo.Instance.GameBonusTimers[(int)this.BonusType];
		// The stored time and the current time are both measured in minutes from the same
		// reference instant, so their difference is the minutes left. A stored time equal to that
		// instant counts as no timer.
		System.TimeSpan fromTimer = timer - new System.DateTime(0L).ToUniversalTime();
		double _mintutes = fromTimer.TotalMinutes;
		if (_mintutes == 0.0)
		{
			this.ResetTimer();
			return false;
		}
		System.DateTime nowTime = System.DateTime.Now.ToUniversalTime();
		System.TimeSpan fromNow = nowTime - new System.DateTime(0L).ToUniversalTime();
		double _timeBetween = fromNow.TotalMinutes;
		// For example, an end time 90 minutes ahead gives a delta of 90 and keeps the countdown; a
		// delta of zero or below ends the bonus.
		double _deltaTime = _mintutes - _timeBetween;
		Debug.Log(_deltaTime);
		if (_deltaTime <= 0.0)
		{
			this.ResetTimer();
			return false;
		}
		return true;
	}

	private void Update()
	{
		if (this.needShowTimer)
		{
			System.DateTime timer = PlayerInfo.Instance.GameBonusTimers[(int)this.BonusType];
			System.TimeSpan fromTimer = timer - new System.DateTime(0L).ToUniversalTime();
			System.DateTime nowTime = System.DateTime.Now.ToUniversalTime();
			System.TimeSpan fromNow = nowTime - new System.DateTime(0L).ToUniversalTime();
			// At expiry the flag is cleared and the buy button returns, as CheckTimer does on Start.
			if (fromTimer <= fromNow)
			{
				this.ResetTimer();
				this.ShowBuyButton();
				return;
			}
			// These are components of the remaining span, so hours run from 0 to 23 and whole days
			// are not shown. Each part is padded to two digits: 1 h 5 min 9 s shows as 01:05:09.
			int mintutes = (fromTimer - fromNow).Minutes;
			int hours = (fromTimer - fromNow).Hours;
			int seconds = (fromTimer - fromNow).Seconds;
			string _minutes = mintutes.ToString();
			string _hours = hours.ToString();
			string _seconds = seconds.ToString();
			if (mintutes < 10)
			{
				_minutes = "0" + mintutes;
			}
			if (hours < 10)
			{
				_hours = "0" + hours;
			}
			if (seconds < 10)
			{
				_seconds = "0" + seconds;
			}
			this.timer.text = _hours + ":" + _minutes + ":" + _seconds;
		}
	}
}
