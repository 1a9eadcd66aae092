/*
 * Runs the weapon upgrade popup. Open(i) slides the panel in with its tween and stores the weapon
 * index. It fills the left labels with stats at the weapon's current level and the right labels,
 * price and currency with the next level's. UpgradeClick asks ShopController to upgrade the stored
 * weapon and, on success, reopens the popup to show the new numbers. CloseClick plays the tween
 * backwards and tells the parent object to open again.
 */
using UnityEngine;

public class ShopUpgradePopup : MonoBehaviour {

	public UILabel Damage;
	public UILabel FireRate;
	public UILabel Ammo;
	public UILabel CriticalDamge;
	public UILabel CriticalChance;
	public UILabel Reload;

	public UILabel DamageUpgrade;
	public UILabel FireRateUpgrade;
	public UILabel AmmoUpgrade;
	public UILabel CriticalDamgeUpgrade;
	public UILabel CriticalChanceUpgrade;
	public UILabel ReloadUpgrade;

	public UISprite PriceSprite;
	public UILabel Price;
	public UIEventListener UpgradeButton;
	public UIEventListener CloseButton;
	public ShopUpgradeParam UpgradeGrid;
	/// <summary>
	/// Index into PlayerInfo.Weapons of the weapon on display, set only by Open.
	/// </summary>
	private int currWeapon;

	public TweenPosition tweener;


	// Use this for initialization
	void Start () {
		UpgradeButton.onClick += UpgradeClick;
		CloseButton.onClick += CloseClick;

	}

	public void CloseClick(GameObject go)
	{
		tweener.enabled = true;
		tweener.PlayReverse();
		// SendMessage calls a method named Open on components of the parent object. With default
		// options Unity logs an error if no component has one.
		transform.parent.SendMessage("Open");
	}

	void UpgradeClick(GameObject go)
	{
		// When TryUpgradeWeapon returns false, nothing on the panel changes.
		if(ShopController.Instance.TryUpgradeWeapon(currWeapon))
		{
			// Open sets currWeapon back to the index passed, so the post-increment is undone and the
			// lines below read the upgraded weapon's new level and stats.
			Open(currWeapon++);
			WeaponType weapon = BasicParams.WeaponTypeFromInt (currWeapon);
			
			int currWeaponLevel = PlayerInfo.Instance.Weapons[currWeapon];
			
			// The last level, 9, or a damageMin of zero or less at the following level is treated as
			// no further upgrade, and the button is hidden.
			int nextDamageMin = currWeaponLevel < 9 ? PlayerWeaponConfig.Weapon[weapon].damageMin[currWeaponLevel + 1] : 0;
			if (nextDamageMin <=0)
			{
				UpgradeButton.gameObject.SetActive(false);
			}
		}
	}

	public void Open(int i)
	{

		tweener.enabled = true;
		tweener.Play ();
		WeaponType weapon = BasicParams.WeaponTypeFromInt (i);
		
		int currWeaponLevel = PlayerInfo.Instance.Weapons[i];
		currWeapon = i;
		// Levels below 9 have a next level to preview. At level 3 the left labels read index 3,
		// while the right labels and the price read index 4.
		if (currWeaponLevel < 9) {
			UpgradeButton.gameObject.SetActive(true); 
			Damage.text = PlayerWeaponConfig.Weapon [weapon].damageMin [currWeaponLevel].ToString () + " - " + PlayerWeaponConfig.Weapon [weapon].damageMax [currWeaponLevel].ToString ();
			FireRate.text = PlayerWeaponConfig.Weapon [weapon].TapHold [currWeaponLevel].ToString ();
			Ammo.text = PlayerWeaponConfig.Weapon [weapon].ammo [currWeaponLevel].ToString ();
			CriticalDamge.text = PlayerWeaponConfig.Weapon [weapon].CritDamage [currWeaponLevel].ToString ();
			CriticalChance.text = PlayerWeaponConfig.Weapon [weapon].critChance [currWeaponLevel].ToString ();
			Reload.text = PlayerWeaponConfig.Weapon [weapon].reloadTime [currWeaponLevel].ToString ();
			
			DamageUpgrade.text = PlayerWeaponConfig.Weapon [weapon].damageMin [currWeaponLevel + 1].ToString () + " - " + PlayerWeaponConfig.Weapon [weapon].damageMax [currWeaponLevel + 1].ToString ();
			FireRateUpgrade.text = PlayerWeaponConfig.Weapon [weapon].TapHold [currWeaponLevel + 1].ToString ();
			AmmoUpgrade.text = PlayerWeaponConfig.Weapon [weapon].ammo [currWeaponLevel + 1].ToString ();
			CriticalDamgeUpgrade.text = PlayerWeaponConfig.Weapon [weapon].CritDamage [currWeaponLevel + 1].ToString ();
			CriticalChanceUpgrade.text = PlayerWeaponConfig.Weapon [weapon].critChance [currWeaponLevel + 1].ToString ();
			ReloadUpgrade.text = PlayerWeaponConfig.Weapon [weapon].reloadTime [currWeaponLevel + 1].ToString ();
			UpgradeGrid.OpenUpgrade (weapon);
			// Unlike skills, the weapon price comes from the next level's entry, so Price[level+1]
			// is the cost of reaching that level.
			Price.text = PlayerWeaponConfig.Weapon [weapon].Price [currWeaponLevel + 1].ToString ();
			int currPriceType = PlayerWeaponConfig.Weapon [weapon].PriceType [currWeaponLevel + 1];
			// PriceType 1 shows the cash icon, and any other value shows diamonds.
			if (currPriceType == 1) {
				PriceSprite.spriteName = "icon_cash";

			} else {
				PriceSprite.spriteName = "icon_diamond";
				
			}


		} else {
			// At level 9 or above the upgrade button is hidden and only current stats are written,
			// so the Upgrade labels keep whatever an earlier Open set.
			UpgradeButton.gameObject.SetActive(false); 
			Damage.text = PlayerWeaponConfig.Weapon [weapon].damageMin [currWeaponLevel].ToString () + " - " + PlayerWeaponConfig.Weapon [weapon].damageMax [currWeaponLevel].ToString ();
			FireRate.text = PlayerWeaponConfig.Weapon [weapon].TapHold [currWeaponLevel].ToString ();
			Ammo.text = PlayerWeaponConfig.Weapon [weapon].ammo [currWeaponLevel].ToString ();
			CriticalDamge.text = PlayerWeaponConfig.Weapon [weapon].CritDamage [currWeaponLevel].ToString ();
			CriticalChance.text = PlayerWeaponConfig.Weapon [weapon].critChance [currWeaponLevel].ToString ();
			Reload.text = PlayerWeaponConfig.Weapon [weapon].reloadTime [currWeaponLevel].ToString ();
			// Lights every cell up to the current level, which at level 9 is all ten.
			UpgradeGrid.OpenUpgrade (weapon);
		}
		
		
	}
	// Update is called once per frame
	void Update () {
	
	}
}
