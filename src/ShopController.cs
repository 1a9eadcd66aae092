/*
 * Runs the shop screen. Three tab buttons switch between the weapon, armor and bonus panels, and
 * the Try methods check and deduct Money or RealMoney for armor, weapons, weapon upgrades and
 * bonuses. Cards reach these methods through the static Instance. ResetArmorButtonText lets an
 * equip on one armor card refresh all the others. Each Try method returns true after paying; when
 * money is short, it shows the not-enough-money popup, plays a sound and returns false.
 */
using System;
using UnityEngine;

public class ShopController : MonoBehaviour
{
	public static ShopController Instance;
	public UIEventListener backButton;
	public UIEventListener WeaponButton;
	public UIEventListener ArmorButton;
	public UIEventListener BonusButton;
	public ShopWeaponController weaponShop;
	public GameObject ArmorShop;
	public GameObject ArmorScroll;
	public GameObject BonusShop;
	private UISprite weaponBtnSprite;
	private UISprite armorBtnSprite;
	private UISprite bonusBtnSprite;
	public ArmorController[] ArmorPopups;

	private void Start()
	{
		// Instance is set in Start, so other scripts can reach it only after this object has
		// started.
		ShopController.Instance = this;
		this.WeaponButton.onPress = (UIEventListener.BoolDelegate)Delegate.Combine(this.WeaponButton.onPress, new UIEventListener.BoolDelegate(this.WeaponClick));
		this.ArmorButton.onPress = (UIEventListener.BoolDelegate)Delegate.Combine(this.ArmorButton.onPress, new UIEventListener.BoolDelegate(this.ArmorClick));
		this.BonusButton.onPress = (UIEventListener.BoolDelegate)Delegate.Combine(this.BonusButton.onPress, new UIEventListener.BoolDelegate(this.BonusClick));
		this.weaponBtnSprite = this.WeaponButton.gameObject.GetComponent<UISprite>();
		this.armorBtnSprite = this.ArmorButton.gameObject.GetComponent<UISprite>();
		this.bonusBtnSprite = this.BonusButton.gameObject.GetComponent<UISprite>();
		// The selected tab is drawn larger (216 by 168) and one depth above the others (11 against
		// 10, at 200 by 146), so it sits in front; each tab handler repeats this pattern.
		this.weaponBtnSprite.spriteName = "tab_button-active";
		this.armorBtnSprite.spriteName = "tab_button-notActive";
		this.bonusBtnSprite.spriteName = "tab_button-notActive";
		this.weaponBtnSprite.depth = 11;
		this.armorBtnSprite.depth = 10;
		this.bonusBtnSprite.depth = 10;
		this.weaponBtnSprite.width = 216;
		this.weaponBtnSprite.height = 168;
		this.armorBtnSprite.width = 200;
		this.armorBtnSprite.height = 146;
		this.bonusBtnSprite.width = 200;
		this.bonusBtnSprite.height = 146;
		this.FirstStart();
	}

	private void FirstStart()
	{
		this.Show();
	}

	/// <summary>
	/// Only cards listed in ArmorPopups are refreshed, so the array must hold every armor card for
	/// the equipped marker to stay right.
	/// </summary>
	public void ResetArmorButtonText()
	{
		ArmorController[] armorPopups = this.ArmorPopups;
		for (int i = 0; i < armorPopups.Length; i++)
		{
			armorPopups[i].ResetEquipText();
		}
	}

	public void Show()
	{
		// SendMessage calls a method named Open on the components of the weapon shop's GameObject.
		this.weaponShop.SendMessage("Open");
	}

	public bool TryBuyArmor(ArmorType type)
	{
		int Price = ArmorConfig.Armors[type].Price;
		int Index = BasicParams.ARmorTypeToInt(type);
		int PriceType = ArmorConfig.Armors[type].PriceType;
		// PriceType 1 charges Money and reports currency 1; any other value charges RealMoney and
		// reports 2. The check is inclusive, so a balance of 100 pays a price of 100 and leaves 0.
		if (PriceType == 1)
		{
			if (PlayerInfo.Instance.Money >= Price)
			{
				PlayerInfo.Instance.Money -= Price;
				PlayerInfo.Instance.BuyArmor(Index);
				return true;
			}
			mainMenuController.Instance.ShowNotMOneyPopup(1);
		}
		else
		{
			if (PlayerInfo.Instance.RealMoney >= Price)
			{
				PlayerInfo.Instance.RealMoney -= Price;
				PlayerInfo.Instance.BuyArmor(Index);
				return true;
			}
			mainMenuController.Instance.ShowNotMOneyPopup(2);
		}
		AudioManager.Instance.PlaySound(12);
		mainMenuController.Instance.ShowNotMOneyPopup(PriceType);
		return false;
	}

	public bool TryUpgradeWeapon(int type)
	{
		WeaponType weaponType = BasicParams.WeaponTypeFromInt(type);
		// The current level indexes the config, so the next level is at level + 1: a weapon at
		// level 0 is charged Price[1] in currency PriceType[1].
		int level = PlayerInfo.Instance.Weapons[type];
		int Price = PlayerWeaponConfig.Weapon[weaponType].Price[level + 1];
		int PriceType = PlayerWeaponConfig.Weapon[weaponType].PriceType[level + 1];
		Debug.Log("Try To Upgrade Weapon");
		if (PriceType == 1)
		{
			if (PlayerInfo.Instance.Money >= Price)
			{
				PlayerInfo.Instance.Money -= Price;
				PlayerInfo.Instance.UpgradeArmor(type);
				return true;
			}
			mainMenuController.Instance.ShowNotMOneyPopup(1);
		}
		else
		{
			if (PlayerInfo.Instance.RealMoney >= Price)
			{
				PlayerInfo.Instance.RealMoney -= Price;
				PlayerInfo.Instance.UpgradeArmor(type);
				return true;
			}
			mainMenuController.Instance.ShowNotMOneyPopup(2);
		}
		AudioManager.Instance.PlaySound(12);
		return false;
	}

	public bool TryBuyWeapon(int type)
	{
		WeaponType weaponType = BasicParams.WeaponTypeFromInt(type);
		// Entry 0 of the price and currency lists is the purchase; later entries are the upgrades
		// read by TryUpgradeWeapon.
		int Price = PlayerWeaponConfig.Weapon[weaponType].Price[0];
		Debug.Log("Try To Buy Weapon");
		int PriceType = PlayerWeaponConfig.Weapon[weaponType].PriceType[0];
		Debug.Log("pricetype:" + PriceType + " weapon name" + weaponType);
		if (PriceType == 1)
		{
			if (PlayerInfo.Instance.Money >= Price)
			{
				PlayerInfo.Instance.Money -= Price;
				PlayerInfo.Instance.BuyWeapon(type);
				return true;
			}
			mainMenuController.Instance.ShowNotMOneyPopup(1);
		}
		else
		{
			if (PlayerInfo.Instance.RealMoney >= Price)
			{
				PlayerInfo.Instance.RealMoney -= Price;
				PlayerInfo.Instance.BuyWeapon(type);
				return true;
			}
			mainMenuController.Instance.ShowNotMOneyPopup(2);
		}
		AudioManager.Instance.PlaySound(12);
		return false;
	}

	/// <summary>
	/// Only the balance changes here; the caller turns the bonus on and stores its timer.
	/// </summary>
	public bool TryToBuyBonus(int moneyType, int Money)
	{
		if (moneyType == 1)
		{
			if (PlayerInfo.Instance.Money >= Money)
			{
				PlayerInfo.Instance.Money -= Money;
				return true;
			}
			mainMenuController.Instance.ShowNotMOneyPopup(1);
		}
		else
		{
			if (PlayerInfo.Instance.RealMoney >= Money)
			{
				PlayerInfo.Instance.RealMoney -= Money;
				return true;
			}
			mainMenuController.Instance.ShowNotMOneyPopup(2);
		}
		AudioManager.Instance.PlaySound(12);
		return false;
	}

	/// <summary>
	/// The tab handlers ignore state, so they run on both press and release, and running them again
	/// reapplies the same panels and sprites.
	/// </summary>
	private void BonusClick(GameObject go, bool state = false)
	{
		this.BonusShop.SetActive(true);
		this.weaponShop.gameObject.SetActive(false);
		this.ArmorShop.SetActive(false);
		this.ArmorScroll.SetActive(false);
		this.weaponBtnSprite.spriteName = "tab_button-notActive";
		this.armorBtnSprite.spriteName = "tab_button-notActive";
		this.bonusBtnSprite.spriteName = "tab_button-active";
		this.weaponBtnSprite.depth = 10;
		this.armorBtnSprite.depth = 10;
		this.bonusBtnSprite.depth = 11;
		this.weaponBtnSprite.width = 200;
		this.weaponBtnSprite.height = 146;
		this.armorBtnSprite.width = 200;
		this.armorBtnSprite.height = 146;
		this.bonusBtnSprite.width = 216;
		this.bonusBtnSprite.height = 168;
	}

	private void ArmorClick(GameObject go, bool state = false)
	{
		this.weaponShop.gameObject.SetActive(false);
		this.ArmorShop.SetActive(true);
		this.BonusShop.SetActive(false);
		// The armor scroll is visible only with the armor panel; the other two tabs hide it.
		this.ArmorScroll.SetActive(true);
		this.weaponBtnSprite.spriteName = "tab_button-notActive";
		this.armorBtnSprite.spriteName = "tab_button-active";
		this.bonusBtnSprite.spriteName = "tab_button-notActive";
		this.weaponBtnSprite.width = 200;
		this.weaponBtnSprite.height = 146;
		this.armorBtnSprite.width = 216;
		this.armorBtnSprite.height = 168;
		this.bonusBtnSprite.width = 200;
		this.bonusBtnSprite.height = 146;
		this.weaponBtnSprite.depth = 10;
		this.armorBtnSprite.depth = 11;
		this.bonusBtnSprite.depth = 10;
	}

	private void WeaponClick(GameObject go, bool state = false)
	{
		this.weaponShop.gameObject.SetActive(true);
		this.ArmorShop.SetActive(false);
		this.BonusShop.SetActive(false);
		this.ArmorScroll.SetActive(false);
		this.weaponShop.SendMessage("Open");
		this.weaponBtnSprite.spriteName = "tab_button-active";
		this.armorBtnSprite.spriteName = "tab_button-notActive";
		this.bonusBtnSprite.spriteName = "tab_button-notActive";
		this.weaponBtnSprite.width = 216;
		this.weaponBtnSprite.height = 168;
		this.armorBtnSprite.width = 200;
		this.armorBtnSprite.height = 146;
		this.bonusBtnSprite.width = 200;
		this.bonusBtnSprite.height = 146;
		this.weaponBtnSprite.depth = 11;
		this.armorBtnSprite.depth = 10;
		this.bonusBtnSprite.depth = 10;
	}

	private void Close()
	{
		// Asks InfoController to show its shop and skill view, then closes this popup through
		// mainMenuController.
		InfoController.Instance.ShowShopAndSkill();
		mainMenuController.Instance.ClosePopup(base.gameObject, false);
	}

	private void Update()
	{
	}
}
