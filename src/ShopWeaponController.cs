/*
 * Drives the weapon shop page. Pressing a weapon cell sets the selected index, and ChangeParams
 * redraws the name, stat labels, stat bars and the unlock, upgrade and equip buttons from
 * PlayerWeaponConfig and the player's owned flags and upgrade stages. Unlock, upgrade and equip go
 * through ShopController or PlayerInfo and then redraw the same way, while ScrollResetState keeps
 * every cell's highlight in step with weaponSelect. Three bar sets share the work: the main bars
 * show the current stage and the Upgrade bars show the next stage. For a locked weapon, the
 * Upgrade and PrevWeapon bars instead compare it with the equipped weapon.
 */
using System.Collections.Generic;
using UnityEngine;


public class ShopWeaponController: MonoBehaviour
{
	public GameObject UpgradeSelector;

	public UIEventListener EquipButton;

	public UIEventListener UnlockButton;

	public UIEventListener UpgradeButton;

	public UIEventListener InfoButton;

	public GameObject InfoObject;

	public UIEventListener[] WeaponCell;

	public ShopUpgradeParam UpgradeGrid;

	public UILabel UnlockLable;

	public UILabel Damage;

	public UILabel FireRate;

	public UILabel Ammo;

	public UILabel CriticalDamge;

	public UILabel CriticalChance;

	public UILabel Reload;

	public UILabel EquipText;

	UISprite EquipSprite;

	public UISprite DamageBar;

	public UISprite FireRateBar;

	public UISprite AmmoBar;

	public UISprite CriticalDamgeBar;

	public UISprite CriticalChanceBar;

	public UISprite ReloadBar;

	public UISprite DamageBarUpgrade;

	public UISprite FireRateBarUpgrade;

	public UISprite AmmoBarUpgrade;

	public UISprite CriticalDamgeBarUpgrade;

	public UISprite CriticalChanceBarUpgrade;

	public UISprite ReloadBarUpgrade;

	public UISprite DamageBarPrevWeapon;

	public UISprite FireRateBarPrevWeapon;

	public UISprite AmmoBarPrevWeapon;

	public UISprite CriticalDamgeBarPrevWeapon;

	public UISprite CriticalChanceBarPrevWeapon;

	public UISprite ReloadBarPrevWeapon;

	/// <summary>
	/// Fixed ceilings scale each stat into a 0 to 1 bar fill; for example, an average damage of 15
	/// fills the damage bar to 15 / 50 = 0.3.
	/// </summary>
	int maxWeaponDamage = 50;

	/// <summary>
	/// The fire-rate fill is this value minus the tap-hold time, so a shorter hold gives a longer
	/// bar.
	/// </summary>
	float maxShootPeriod = 1;

	int maxAmmo = 20;
	
	int maxCritDamage = 3;

	int maxCritChance = 15;

	int maxReload = 5;



	public UILabel WeaponName;

	public UISprite MoneySprite;

	public GameObject MaxUpgrade;

	

	/// <summary>
	/// Index of the weapon the page currently shows; it is 0 until a cell is pressed.
	/// </summary>
	int weaponSelect;

	/// <summary>
	/// Holds one scroll controller for each WeaponCell entry, in the same order; it is filled in
	/// Awake.
	/// </summary>
	List<ShopWeaponScrollController> weaponsScroll;

	void Awake()
	{
		


		weaponsScroll = new List<ShopWeaponScrollController>();
		
		EquipButton.onPress += new UIEventListener.BoolDelegate  (EquipClick);
		UnlockButton.onPress += new UIEventListener.BoolDelegate (UnlockClick);
		UpgradeButton.onPress += new UIEventListener.BoolDelegate  (UpgradeClick);
		InfoButton.onPress += new UIEventListener.BoolDelegate  (InfoClick);

		EquipSprite = EquipButton.GetComponent<UISprite>();


		foreach(UIEventListener W in WeaponCell)
		{
			W.onPress += new UIEventListener.BoolDelegate (WeaponCellClick);
			weaponsScroll.Add(W.gameObject.GetComponent<ShopWeaponScrollController>());
		}
		// Clears the comparison bars and turns the upgrade bars orange before any weapon is drawn.
		ResetNextWeapon();


	}


	void ScrollResetState()
	{
		foreach(ShopWeaponScrollController W in weaponsScroll)
		{
			W.ChangeStatus(weaponSelect);
		}
	}

	void InfoClick(GameObject go, bool state = false)
	{
		if (state) {
			InfoObject.SetActive(true);
			WeaponType wType = BasicParams.WeaponTypeFromInt(weaponSelect);
			// The Open message carries the weapon type and goes to the info object and its
			// parents.
			InfoObject.SendMessageUpwards("Open",wType);
		}
	}


	void UpgradeClick(GameObject go, bool state = false)
	{
		if (state) {
			// TryUpgradeWeapon decides whether the upgrade happens. Only on success is the page
			// redrawn with the new stage and a popup shown, built from the WeaponUpgrade text and
			// the localized name_ key of the weapon type.
			if (ShopController.Instance.TryUpgradeWeapon(weaponSelect)) 
			{
				ChangeParams (weaponSelect);
				string weaponName = "name_";
				weaponName += BasicParams.WeaponTypeFromInt(weaponSelect).ToString();
				weaponName = LocalizationUI.Request(weaponName);
				AudioManager.Instance.PlaySound(23);
				mainMenuController.Instance.ShowBounusBuyPopub(LocalizationUI.Request("WeaponUpgrade") + weaponName, true,0);
			}
			else 
			{
			}
		}
	}

	void WeaponCellClick(GameObject go, bool state = false)
	{

		if (state) {
			AudioManager.Instance.PlaySound(25);
			// The weapon index is the sixth character of the cell's object name, read as one
			// digit. A '3' in that position selects weapon 3, so only indices 0 to 9 can be
			// reached this way.
			int i = int.Parse(go.name[5].ToString());
			
			weaponSelect = i;
			
			ChangeParams (i);
			
			ScrollResetState();

			Debug.Log ("click");
			// Picking a weapon closes the upgrade selector if it is open.
			if(UpgradeSelector.activeInHierarchy)
			{
				UpgradeSelector.SendMessageUpwards("CloseClick",this.gameObject);
			}


		}
	}

	void UnlockClick(GameObject go, bool state = false)
	{
		if (state) {
			
			if (ShopController.Instance.TryBuyWeapon (weaponSelect)) 
			{
				
				ChangeParams (weaponSelect);
				string weaponName = "name_";
				weaponName += BasicParams.WeaponTypeFromInt(weaponSelect).ToString();
				weaponName = LocalizationUI.Request(weaponName);
				mainMenuController.Instance.ShowBounusBuyPopub(LocalizationUI.Request("WeaponBuy") + weaponName,true,0);
				AudioManager.Instance.PlaySound(28);
			}
			else 
			{
			}
			// Cells are refreshed even when the purchase fails, so their backgrounds match the
			// current WeaponBuy flags.
			ScrollResetState();
		}
	}

	void EquipClick(GameObject go, bool state = false)
	{
		if (state) {
			
			AudioManager.Instance.PlaySound(38);
			WeaponType weapon = BasicParams.WeaponTypeFromInt(weaponSelect);
			
			// Both currWeapon and PlayerWeapon take the chosen weapon and are saved. The redraw
			// then shows the Equipped state, because the weapon now matches currWeapon.
			PlayerInfo.Instance.currWeapon = weapon;
			
			PlayerInfo.Instance.PlayerWeapon = weapon;
			
			ScrollResetState();
			
			ChangeParams (weaponSelect);
			
			PlayerInfo.Instance.Save();
		}

	}

	/// <summary>
	/// Redraws the page for weapon index i at its stored upgrade stage. The stat tables are indexed
	/// by stage, and the next stage (stage + 1) is read up front, so every table needs an entry one
	/// past the highest stage the player can reach.
	/// </summary>
	public void ChangeParams(int i)
	{
		WeaponType weapon = BasicParams.WeaponTypeFromInt(i);

		int upgradeStage = PlayerInfo.Instance.Weapons[i];
		WeaponName.text = LocalizationUI.Request("name_" + weapon.ToString());
		
		// A next-stage minimum damage of zero or less is taken further down to mean that no
		// further upgrade exists.
		int nextDamageMin = PlayerWeaponConfig.Weapon[weapon].damageMin[upgradeStage+1];

		UnlockLable.gameObject.SetActive(true);
		// Locked weapon: the unlock price is shown, the main bars are zeroed and the weapon is
		// compared with the equipped one.
		if(!PlayerInfo.Instance.WeaponBuy[i])
		{
			UnlockButton.gameObject.SetActive(true);
			MoneySprite.gameObject.SetActive(true);
			UpgradeButton.gameObject.SetActive(false);
			
			int BuyType =  PlayerWeaponConfig.Weapon[weapon].PriceType[upgradeStage];
			
			EquipButton.gameObject.SetActive(false);
			
			UpgradeButton.gameObject.SetActive(false);
			
			UpgradeGrid.OpenClosenWeapon(weapon);
			
			// ChangeUpgradeBar writes next-stage bar fills and the next stage's price. The steps
			// below overwrite both: ChangeCloseWeaponBar replaces the fills, and the label gets
			// the current stage's price.
			ChangeUpgradeBar(i);
			
			DamageBar.fillAmount = 0f;
			FireRateBar.fillAmount = 0f;
			AmmoBar.fillAmount = 0f;
			CriticalDamgeBar.fillAmount = 0f;
			CriticalChanceBar.fillAmount = 0f;
			ReloadBar.fillAmount = 0f;
			ChangeCloseWeaponBar(i);
			int Cost = PlayerWeaponConfig.Weapon[weapon].Price[upgradeStage];
			UnlockLable.text = LocalizationUI.Request("Cost") + Cost.ToString();
			
			// A PriceType of 1 shows the cash icon; any other value shows the diamond icon.
			if(BuyType == 1)
			{
				Debug.Log(BuyType);
				MoneySprite.spriteName = "icon_cash";
			}
			else{
				Debug.Log(BuyType);
				MoneySprite.spriteName = "icon_diamond";
			}
		}
		else
		{
			// Owned weapon: comparison bars are cleared, and the equip button reads Equipped on
			// grey for the current weapon or Equip otherwise. The upgrade button shows the next
			// stage's cost.
			ResetNextWeapon();
			if(weapon == PlayerInfo.Instance.currWeapon)
			{
				EquipButton.gameObject.SetActive(true);
				EquipSprite.spriteName = "grey_button";
				EquipText.text = LocalizationUI.Request("Weapon_Equipped");
			}
			else
			{
				EquipButton.gameObject.SetActive(true);
				EquipSprite.spriteName = "level_button_onclick";
				EquipText.text = LocalizationUI.Request("Weapon_Equip");
			}
			UpgradeGrid.Open(weapon);
			UnlockButton.gameObject.SetActive(false);
			MoneySprite.gameObject.SetActive(true);
			UpgradeButton.gameObject.SetActive(true);
			
			float damage = (PlayerWeaponConfig.Weapon[weapon].damageMin[upgradeStage] + PlayerWeaponConfig.Weapon[weapon].damageMax[upgradeStage]) / 2;
			DamageBar.fillAmount = damage / maxWeaponDamage;
			// A tap-hold of 0.25 gives a fire-rate fill of 1 - 0.25 = 0.75.
			FireRateBar.fillAmount = maxShootPeriod - PlayerWeaponConfig.Weapon[weapon].TapHold[upgradeStage];
			AmmoBar.fillAmount = (float)(PlayerWeaponConfig.Weapon[weapon].ammo[upgradeStage]) / maxAmmo;
			CriticalDamgeBar.fillAmount = (float)(PlayerWeaponConfig.Weapon[weapon].CritDamage[upgradeStage]) / maxCritDamage;
			CriticalChanceBar.fillAmount = (PlayerWeaponConfig.Weapon[weapon].critChance[upgradeStage]) / maxCritChance;
			ReloadBar.fillAmount = PlayerWeaponConfig.Weapon[weapon].reloadTime[upgradeStage] / maxReload ;
			ChangeUpgradeBar(i);
		}
		
		Damage.text = PlayerWeaponConfig.Weapon[weapon].damageMin[upgradeStage].ToString() + " - " + PlayerWeaponConfig.Weapon[weapon].damageMax[upgradeStage].ToString(); 
		// Tap-hold is shown multiplied by 1000, so 0.25 is displayed as 250.
		FireRate.text = (PlayerWeaponConfig.Weapon[weapon].TapHold[upgradeStage] * 1000).ToString();
		Ammo.text = PlayerWeaponConfig.Weapon[weapon].ammo[upgradeStage].ToString();
		CriticalDamge.text =  PlayerWeaponConfig.Weapon[weapon].CritDamage[upgradeStage].ToString();
		CriticalChance.text = PlayerWeaponConfig.Weapon[weapon].critChance[upgradeStage].ToString();
		Reload.text = PlayerWeaponConfig.Weapon[weapon].reloadTime[upgradeStage].ToString();
		
		// Stage 5 or above counts as fully upgraded: the upgrade button, money icon and cost label
		// are hidden and the next-stage bars are emptied.
		if(upgradeStage < 5)
		{
			MaxUpgrade.SetActive(false);
		}
		else
		{
			MaxUpgrade.SetActive(true);
			UpgradeButton.gameObject.SetActive(false);
			MoneySprite.gameObject.SetActive(false);
			UnlockLable.gameObject.SetActive(false);
			DamageBarUpgrade.fillAmount = 0f;
			FireRateBarUpgrade.fillAmount = 0f;
			AmmoBarUpgrade.fillAmount = 0f;
			CriticalDamgeBarUpgrade.fillAmount = 0f;
			CriticalChanceBarUpgrade.fillAmount = 0f;
			ReloadBarUpgrade.fillAmount = 0f;
		}

		// The same fully upgraded state applies whenever the next stage has no positive minimum
		// damage, whatever the stage number.
		if(nextDamageMin <= 0)
		{
			MaxUpgrade.SetActive(true);
			UpgradeButton.gameObject.SetActive(false);
			MoneySprite.gameObject.SetActive(false);
			UnlockLable.gameObject.SetActive(false);
			DamageBarUpgrade.fillAmount = 0f;
			FireRateBarUpgrade.fillAmount = 0f;
			AmmoBarUpgrade.fillAmount = 0f;
			CriticalDamgeBarUpgrade.fillAmount = 0f;
			CriticalChanceBarUpgrade.fillAmount = 0f;
			ReloadBarUpgrade.fillAmount = 0f;

		}
	}

	/// <summary>
	/// Empties the PrevWeapon comparison bars and resets the Upgrade bars to the orange sprite,
	/// leaving their fills as they were.
	/// </summary>
	void ResetNextWeapon()
	{
		DamageBarPrevWeapon.fillAmount = 0;
		FireRateBarPrevWeapon.fillAmount = 0;
		AmmoBarPrevWeapon.fillAmount = 0;
		CriticalDamgeBarPrevWeapon.fillAmount = 0;
		CriticalChanceBarPrevWeapon.fillAmount = 0;
		ReloadBarPrevWeapon.fillAmount = 0;
		DamageBarUpgrade.spriteName = "line_weapon-barOrange";
		FireRateBarUpgrade.spriteName = "line_weapon-barOrange";
		AmmoBarUpgrade.spriteName = "line_weapon-barOrange";
		CriticalDamgeBarUpgrade.spriteName = "line_weapon-barOrange";
		CriticalChanceBarUpgrade.spriteName = "line_weapon-barOrange";
		ReloadBarUpgrade.spriteName = "line_weapon-barOrange";
	}

	/// <summary>
	/// Compares weapon index i with the equipped PlayerWeapon, both at stage 0. The selected
	/// weapon's values go on the PrevWeapon bars and the equipped weapon's on the Upgrade bars.
	/// Where the selected weapon is at least as good, its bar is green at depth 15; otherwise it is
	/// orange at depth 19 and the equipped weapon's bar turns red.
	/// </summary>
	void ChangeCloseWeaponBar(int i)
	{
		WeaponType W1 = PlayerInfo.Instance.PlayerWeapon;
		int Level1 = 0;
		
		float W1damage = (PlayerWeaponConfig.Weapon[W1].damageMin[Level1] + PlayerWeaponConfig.Weapon[W1].damageMax[Level1]) / 2;
		var W1d = W1damage/ maxWeaponDamage;
		var W1f = maxShootPeriod - PlayerWeaponConfig.Weapon[W1].TapHold[Level1];
		var W1a = (float)(PlayerWeaponConfig.Weapon[W1].ammo[Level1]) / maxAmmo;
		var W1critD = (float)(PlayerWeaponConfig.Weapon[W1].CritDamage[Level1]) / maxCritDamage;
		var W1critCh = (PlayerWeaponConfig.Weapon[W1].critChance[Level1]) / maxCritChance;
		var W1reload = PlayerWeaponConfig.Weapon[W1].reloadTime[Level1] / maxReload ;

		WeaponType W2 = BasicParams.WeaponTypeFromInt(i);
		
		
		
		Debug.Log(W1 + " / " + W2);
		
		
		
		
		
		float W2damageNext = (PlayerWeaponConfig.Weapon[W2].damageMin[Level1] + PlayerWeaponConfig.Weapon[W2].damageMax[Level1]) / 2;
		
		var W2dNext = W2damageNext / maxWeaponDamage;
		var W2fNext = maxShootPeriod - PlayerWeaponConfig.Weapon[W2].TapHold[Level1];
		var W2aNext = (float)(PlayerWeaponConfig.Weapon[W2].ammo[Level1]) / maxAmmo;
		var W2critDNext = (float)(PlayerWeaponConfig.Weapon[W2].CritDamage[Level1]) / maxCritDamage;
		var W2critChNext = (PlayerWeaponConfig.Weapon[W2].critChance[Level1]) / maxCritChance;
		var W2reloadNext = PlayerWeaponConfig.Weapon[W2].reloadTime[Level1] / maxReload ;
		
		// Example: an equipped damage fill of 0.3 and a selected fill of 0.4 give a green 0.4
		// PrevWeapon bar and an orange 0.3 Upgrade bar.
		if(W1d <= W2dNext)
		{
			DamageBarPrevWeapon.fillAmount =  W2dNext;
			DamageBarPrevWeapon.spriteName = "line_weapon-barGreen";
			DamageBarPrevWeapon.depth = 15;
			DamageBarUpgrade.fillAmount = W1d;
			DamageBarUpgrade.spriteName = "line_weapon-barOrange";
		}
		else
		{
			DamageBarPrevWeapon.fillAmount =  W2dNext;
			DamageBarPrevWeapon.spriteName = "line_weapon-barOrange";
			DamageBarPrevWeapon.depth = 19;
			DamageBarUpgrade.fillAmount = W1d;
			DamageBarUpgrade.spriteName = "line_weapon-barRed";
		}
		
		if(W1f <= W2fNext)
		{
			FireRateBarPrevWeapon.fillAmount = W2fNext;
			FireRateBarPrevWeapon.spriteName = "line_weapon-barGreen";
			FireRateBarPrevWeapon.depth = 15;
			FireRateBarUpgrade.fillAmount = W1f;
			FireRateBarUpgrade.spriteName = "line_weapon-barOrange";
		}
		else
		{
			FireRateBarPrevWeapon.fillAmount = W2fNext;
			FireRateBarPrevWeapon.spriteName = "line_weapon-barOrange";
			FireRateBarPrevWeapon.depth = 19;
			FireRateBarUpgrade.fillAmount = W1f;
			FireRateBarUpgrade.spriteName = "line_weapon-barRed";
		}
		
		if(W1a <= W2aNext)
		{
			AmmoBarPrevWeapon.fillAmount = W2aNext;
			AmmoBarPrevWeapon.spriteName = "line_weapon-barGreen";
			AmmoBarPrevWeapon.depth = 15;
			AmmoBarUpgrade.fillAmount = W1a;
			AmmoBarUpgrade.spriteName = "line_weapon-barOrange";
		}
		else
		{
			AmmoBarPrevWeapon.fillAmount = W2aNext;
			AmmoBarPrevWeapon.spriteName = "line_weapon-barOrange";
			AmmoBarPrevWeapon.depth = 19;
			AmmoBarUpgrade.fillAmount = W1a;
			AmmoBarUpgrade.spriteName = "line_weapon-barRed";
		}
		
		if(W1critCh <= W2critChNext)
		{
			CriticalChanceBarPrevWeapon.fillAmount = W2critChNext;
			CriticalChanceBarPrevWeapon.spriteName = "line_weapon-barGreen";
			CriticalChanceBarPrevWeapon.depth = 15;
			CriticalChanceBarUpgrade.fillAmount = W1critCh;
			CriticalChanceBarUpgrade.spriteName = "line_weapon-barOrange";
		}
		else
		{
			CriticalChanceBarPrevWeapon.fillAmount = W2critChNext;
			CriticalChanceBarPrevWeapon.spriteName = "line_weapon-barOrange";
			CriticalChanceBarPrevWeapon.depth = 19;
			CriticalChanceBarUpgrade.fillAmount = W1critCh;
			CriticalChanceBarUpgrade.spriteName = "line_weapon-barRed";
		}
		
		if(W1critD <= W2critDNext)
		{
			CriticalDamgeBarPrevWeapon.fillAmount = W2critDNext;
			CriticalDamgeBarPrevWeapon.spriteName = "line_weapon-barGreen";
			CriticalDamgeBarPrevWeapon.depth = 15;
			CriticalDamgeBarUpgrade.fillAmount = W1critD;
			CriticalDamgeBarUpgrade.spriteName = "line_weapon-barOrange";
		}
		else
		{
			CriticalDamgeBarPrevWeapon.fillAmount = W2critDNext;
			CriticalDamgeBarPrevWeapon.spriteName = "line_weapon-barOrange";
			CriticalDamgeBarPrevWeapon.depth = 19;
			CriticalDamgeBarUpgrade.fillAmount = W1critD;
			CriticalDamgeBarUpgrade.spriteName = "line_weapon-barRed";
		}
		
		// The reload bar is not inverted, so the shorter reload is the better one.
		if(W1reload >= W2reloadNext)
		{
			ReloadBarPrevWeapon.fillAmount = W2reloadNext;
			ReloadBarPrevWeapon.spriteName = "line_weapon-barGreen";
			ReloadBarPrevWeapon.depth = 15;
			ReloadBarUpgrade.fillAmount = W1reload;
			ReloadBarUpgrade.spriteName = "line_weapon-barOrange";
		}
		else
		{
			ReloadBarPrevWeapon.fillAmount = W2reloadNext;
			ReloadBarPrevWeapon.spriteName = "line_weapon-barOrange";
			ReloadBarPrevWeapon.depth = 19;
			ReloadBarUpgrade.fillAmount = W1reload;
			ReloadBarUpgrade.spriteName = "line_weapon-barRed";
		}
	}

	/// <summary>
	/// Fills the Upgrade bars with the next stage's stats (stage + 1). The money icon and cost
	/// label also come from that stage's price, showing what the next upgrade costs.
	/// </summary>
	void ChangeUpgradeBar(int i)
	{
		WeaponType weapon = BasicParams.WeaponTypeFromInt(i);
		
		int upgradeStage = PlayerInfo.Instance.Weapons[i];
		
		float damage = (PlayerWeaponConfig.Weapon[weapon].damageMin[upgradeStage+1] +  PlayerWeaponConfig.Weapon[weapon].damageMax[upgradeStage+1])/2;
		DamageBarUpgrade.fillAmount = damage  / maxWeaponDamage;
		FireRateBarUpgrade.fillAmount = maxShootPeriod - PlayerWeaponConfig.Weapon[weapon].TapHold[upgradeStage+1];
		AmmoBarUpgrade.fillAmount = (float)(PlayerWeaponConfig.Weapon[weapon].ammo[upgradeStage+1]) / maxAmmo;
		CriticalDamgeBarUpgrade.fillAmount = (float)(PlayerWeaponConfig.Weapon[weapon].CritDamage[upgradeStage+1]) / maxCritDamage;
		CriticalChanceBarUpgrade.fillAmount = (PlayerWeaponConfig.Weapon[weapon].critChance[upgradeStage+1]) / maxCritChance;
		ReloadBarUpgrade.fillAmount = PlayerWeaponConfig.Weapon[weapon].reloadTime[upgradeStage+1] / maxReload ;
		
		
		int BuyType =  PlayerWeaponConfig.Weapon[weapon].PriceType[upgradeStage+1];
		
		
		MoneySprite.gameObject.SetActive(true);
		if(BuyType == 1)
		{
			MoneySprite.spriteName = "icon_cash";
		}
		else{
			MoneySprite.spriteName = "icon_diamond";
		}
		
		int Cost = PlayerWeaponConfig.Weapon[weapon].Price[upgradeStage+1];
		UnlockLable.text = LocalizationUI.Request("Cost") + Cost.ToString();
	}

	/// <summary>
	/// Redraws for weaponSelect, the last picked index (0 before any pick), and refreshes every
	/// cell's state.
	/// </summary>
	public void Open()
	{
		WeaponType weapon = PlayerInfo.Instance.currWeapon;
		int i = BasicParams.WeaponTypeToInt(weapon);

		ChangeParams (weaponSelect);
		
		ScrollResetState();
	}


	void Update()
	{
	}


}
