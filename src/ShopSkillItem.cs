/*
 * Drives one skill row of the shop. On Start it caches its child widgets by name, wires the info
 * and buy buttons, and decides from the player's unlock flags whether buying is allowed. It then
 * calls Show, which reads the skill's level from PlayerInfo and fills the row from SkillConfig
 * tables indexed by that level. A skill past the last level gets a maxed-out row; otherwise each
 * current value is paired with the next level's value. Clicks go to the ShopSkillManager two
 * parents up, which makes the purchase and then calls Show on every row it lists.
 */
using UnityEngine;

public class ShopSkillItem : MonoBehaviour
{

	/// <summary>
	/// Taken from the grandparent transform, so the row must sit exactly two levels below the
	/// object that holds ShopSkillManager.
	/// </summary>
	private ShopSkillManager manager;
	/// <summary>
	/// Selects the SkillConfig entry, the PlayerInfo.Skills slot and which label layout Show
	/// builds.
	/// </summary>
	public SkillType Type;
	private UIEventListener buyButton;
	private UIEventListener infoButton;
	private UILabel buyButtonLabel;
	/// <summary>
	/// Set to icon_cash when the price type at the current level is 1, otherwise to icon_diamond.
	/// </summary>
	private UISprite moneyType;
	public UISprite UpgradeFon;
	/// <summary>
	/// Shown in place of the buy button once the skill level passes 8.
	/// </summary>
	public GameObject MAxUpgrade;
	/// <summary>
	/// description, description1 and description2 hold localized captions. description8,
	/// description7 and description6 hold the current level's value for each caption. description3,
	/// description4 and description5 hold the next level's value.
	/// </summary>
	private UILabel description;
	private UILabel description1;
	private UILabel description2;
	private UILabel description3;
	private UILabel description4;
	private UILabel description5;
	private UILabel description6;
	private UILabel description7;
	private UILabel description8;
	private UILabel nameLabel;
	private UILabel cost;
	private ShopUpgradeParam upgrade;
	/// <summary>
	/// Picks which PlayerInfo unlock flag Start checks: 0 AirStrikeOpen, 1 AngryOpen, 2
	/// ImmortalOpen, 3 MedKitOpen. It is separate from Type, which drives everything else, and any
	/// other value leaves canUpgrade true.
	/// </summary>
	[SerializeField]
	private int skillID;
	/// <summary>
	/// Gates BuyButtonClick and chooses the Upgrade or SkillLocked caption. Start sets it from the
	/// unlock flag, and Show clears it once the skill is maxed.
	/// </summary>
	private bool
		canUpgrade = true;

	// Use this for initialization
	void Start ()
	{
		// Each child is found by its exact name, so a renamed or missing child stops Start here
		// before the buttons are wired.
		upgrade = transform.FindChild ("SkillLevel").GetComponent<ShopUpgradeParam> ();
		manager = transform.parent.parent.GetComponent<ShopSkillManager> ();
		buyButton = transform.FindChild ("Buy").GetComponent<UIEventListener> ();
		nameLabel = transform.FindChild ("Name Armor").GetComponent<UILabel> ();
		cost = transform.FindChild ("Price").GetComponent<UILabel> ();
		buyButtonLabel = transform.FindChild ("Buy").FindChild ("Lock").GetComponent<UILabel> ();
		description = transform.FindChild ("ArmorINfo").GetComponent<UILabel> ();
		description1 = transform.FindChild ("ArmorINfo 1").GetComponent<UILabel> ();
		description2 = transform.FindChild ("ArmorINfo 2").GetComponent<UILabel> ();
		infoButton = transform.FindChild ("InfoButton").GetComponent<UIEventListener> ();
		moneyType = transform.FindChild ("priceType").GetComponent<UISprite> ();
		description3 = transform.FindChild ("ArmorINfo 3").GetComponent<UILabel> ();
		description4 = transform.FindChild ("ArmorINfo 4").GetComponent<UILabel> ();
		description5 = transform.FindChild ("ArmorINfo 5").GetComponent<UILabel> ();
		description6 = transform.FindChild ("ArmorINfo 6").GetComponent<UILabel> ();
		description7 = transform.FindChild ("ArmorINfo 7").GetComponent<UILabel> ();
		description8 = transform.FindChild ("ArmorINfo 8").GetComponent<UILabel> ();
		infoButton.onClick += InfoClickShow;
		buyButton.onClick += BuyButtonClick;

		// For skill 0 an open flag leaves canUpgrade at its initial true, and a closed flag clears
		// it.
		if (skillID == 0) {
			if (PlayerInfo.Instance.AirStrikeOpen) {
			} else {
				canUpgrade = false;
			}
		} else if (skillID == 1) {
			if (PlayerInfo.Instance.AngryOpen) {
				canUpgrade = true;
			} else {
				canUpgrade = false;
			}
		} else if (skillID == 2) {
			if (PlayerInfo.Instance.ImmortalOpen) {
				canUpgrade = true;
			} else {
				canUpgrade = false;
			}
		} else if (skillID == 3) {
			if (PlayerInfo.Instance.MedKitOpen) {
				canUpgrade = true;
			} else {
				canUpgrade = false;
			}

		}
		// Runs after canUpgrade is decided, because the upgrade layout uses it to choose the
		// button caption.
		Show ();
	}

	/// <summary>
	/// Plays sound 14 and asks the manager to open its shared info panel for this row's Type.
	/// </summary>
	void InfoClickShow (GameObject go)
	{
		AudioManager.Instance.PlaySound (14);
		manager.ShowSkillInfo (Type);
	}

	/// <summary>
	/// Rebuilds the row from current player data. ShopSkillManager.Show calls it again after each
	/// purchase.
	/// </summary>
	public void Show ()
	{
		int id = BasicParams.SkillTypeToInt (Type);
		int currSkillLevel = PlayerInfo.Instance.Skills [id];
		// Levels 9 and above count as maxed. For example, level 9 shows only the values at index
		// 9, while level 8 takes the other branch and shows index 8 beside index 9.
		if (currSkillLevel > 8) {
			canUpgrade = false;
			buyButtonLabel.text = LocalizationUI.Request ("MAX Upgrade");
			UpgradeFon.gameObject.SetActive (false);
			// Cost and currency are still filled from index currSkillLevel, but both widgets are
			// hidden just below along with the buy button.
			int currPriceType = SkillConfig.Skills [Type].PriceType [currSkillLevel];
			if (currPriceType == 1) {
				moneyType.spriteName = "icon_cash";
			} else {
				moneyType.spriteName = "icon_diamond";
			}
			moneyType.gameObject.SetActive (false);
			buyButton.gameObject.SetActive (false);
			MAxUpgrade.SetActive (true);
			cost.text = SkillConfig.Skills [Type].Price [currSkillLevel].ToString ();
			cost.gameObject.SetActive (false);
			nameLabel.text = LocalizationUI.Request (Type.ToString ());
			description.gameObject.SetActive (true);
			description1.gameObject.SetActive (true);
			description2.gameObject.SetActive (true);
			// Lights the level cells from 0 through the current level.
			upgrade.Open (Type);

			// Maxed layout: captions sit in the first three labels and single values in
			// description8, description7 and description6, with the next-level column hidden.
			// Angry shows three rows: duration, bonus and time.
			if (Type == SkillType.Angry) {
				description3.gameObject.SetActive (false);
				description4.gameObject.SetActive (false);
				description5.gameObject.SetActive (false);
				description6.gameObject.SetActive (true);
				description7.gameObject.SetActive (true);
				description8.gameObject.SetActive (true);
				description.text = LocalizationUI.Request ("SkillDurration");
				description8.text = SkillConfig.Skills [Type].Duration [currSkillLevel].ToString ();
				
				description1.text = LocalizationUI.Request ("SkillBonus");
				description7.text = SkillConfig.Skills [Type].Bonus [currSkillLevel].ToString ();
				
				description2.text = LocalizationUI.Request ("SkillTime");
				description6.text = SkillConfig.Skills [Type].Time [currSkillLevel].ToString ();

			} else if (Type == SkillType.Medkit) {
				// Medkit has a single row, its bonus under the SkillMedKit caption, so every other
				// label is hidden.
				description.text = LocalizationUI.Request ("SkillMedKit");
				description8.text = SkillConfig.Skills [Type].Bonus [currSkillLevel].ToString ();

				description1.gameObject.SetActive (false);
				description2.gameObject.SetActive (false);
				description7.gameObject.SetActive (false);
				description6.gameObject.SetActive (false);
				description3.gameObject.SetActive (false);
				description4.gameObject.SetActive (false);
				description5.gameObject.SetActive (false);


			} else if (Type == SkillType.Immortal) {

				// Immortal has two rows, duration and time, so description2 and value labels 5 and
				// 6 are hidden.
				description3.gameObject.SetActive (false);
				description4.gameObject.SetActive (false);
				description5.gameObject.SetActive (false);
				description6.gameObject.SetActive (false);
				description7.gameObject.SetActive (true);
				description8.gameObject.SetActive (true);
				description.text = LocalizationUI.Request ("SkillDurration");
				description8.text = SkillConfig.Skills [Type].Duration [currSkillLevel].ToString ();
				
				description1.text = LocalizationUI.Request ("SkillTime");
				description7.text = SkillConfig.Skills [Type].Time [currSkillLevel].ToString ();
				description2.gameObject.SetActive (false);




			}
				else if (Type == SkillType.AirStrike) {
				// AirStrike shows ammo, damage and time in the three caption and value pairs.
				description.text = LocalizationUI.Request ("SkillAmmo");
				description8.text = SkillConfig.Skills [Type].Ammo [currSkillLevel].ToString ();
				
				description1.text = LocalizationUI.Request ("SkillDamage");
				description7.text = SkillConfig.Skills [Type].Damage [currSkillLevel].ToString ();
				
				description2.text = LocalizationUI.Request ("SkillTime");
				description6.text = SkillConfig.Skills [Type].Time [currSkillLevel].ToString ();
				
					description3.gameObject.SetActive (false);
					description4.gameObject.SetActive (false);
					description5.gameObject.SetActive (false);

			}

		} else {
			// Upgrade layout: all labels are first reset so only the three captions show. The
			// branch for Type then turns on the value columns it fills.
			UpgradeFon.gameObject.SetActive (true);
			buyButton.gameObject.SetActive (true);
			MAxUpgrade.gameObject.SetActive (false);
			
			// canUpgrade only changes the caption here. The button stays active when locked, and
			// BuyButtonClick drops the click.
			if (canUpgrade) {
				buyButtonLabel.text = LocalizationUI.Request ("Upgrade");
			} else {
				buyButtonLabel.text = LocalizationUI.Request ("SkillLocked");
			}
			cost.gameObject.SetActive (true);

			
			// Price and currency are read at the current level, the same index
			// ShopSkillManager.BuySkill charges.
			int currPriceType = SkillConfig.Skills [Type].PriceType [currSkillLevel];
			
			cost.text = SkillConfig.Skills [Type].Price [currSkillLevel].ToString ();
			nameLabel.text = LocalizationUI.Request (Type.ToString ());
			if (currPriceType == 1) {
				moneyType.spriteName = "icon_cash";
			} else {
				moneyType.spriteName = "icon_diamond";
			}
			
			
			description.gameObject.SetActive (true);
			description1.gameObject.SetActive (true);
			description2.gameObject.SetActive (true);
			description3.gameObject.SetActive (false);
			description4.gameObject.SetActive (false);
			description5.gameObject.SetActive (false);
			description6.gameObject.SetActive (false);
			description7.gameObject.SetActive (false);
			description8.gameObject.SetActive (false);
			upgrade.Open (Type);
			
			// Each row pairs index currSkillLevel with currSkillLevel+1. At level 2, description8
			// shows Duration[2] and description3 shows Duration[3].
			if (Type == SkillType.Angry) {

			description3.gameObject.SetActive(true);
			description4.gameObject.SetActive(true);
			description5.gameObject.SetActive(true);
			description6.gameObject.SetActive(true);
			description7.gameObject.SetActive(true);
			description8.gameObject.SetActive(true);
			description.text = LocalizationUI.Request ("SkillDurration");
			description8.text = SkillConfig.Skills [Type].Duration [currSkillLevel].ToString ();
			description3.text = SkillConfig.Skills [Type].Duration [currSkillLevel+1].ToString ();
			description1.text = LocalizationUI.Request ("SkillBonus");
			description7.text = SkillConfig.Skills [Type].Bonus [currSkillLevel].ToString ();
			description4.text = SkillConfig.Skills [Type].Bonus [currSkillLevel+1].ToString ();	
			description2.text = LocalizationUI.Request ("SkillTime");
			description6.text = SkillConfig.Skills [Type].Time [currSkillLevel].ToString ();
			description5.text = SkillConfig.Skills [Type].Time [currSkillLevel+1].ToString ();
			
 	}
		else if (Type == SkillType.Medkit) {
				// One row: the current bonus goes in description8 and the next level's bonus in
				// description3.
				description.text = LocalizationUI.Request ("SkillMedKit");
				
				description8.text = SkillConfig.Skills [Type].Bonus [currSkillLevel].ToString ();
				description3.text = SkillConfig.Skills [Type].Bonus [currSkillLevel+1].ToString ();
				description1.gameObject.SetActive (false);
				description2.gameObject.SetActive (false);
				description3.gameObject.SetActive (true);
				description4.gameObject.SetActive (false);
				description5.gameObject.SetActive (false);
				description6.gameObject.SetActive (false);
				description7.gameObject.SetActive (false);
				description8.gameObject.SetActive (true);

		} else if (Type == SkillType.Immortal) {
			// Two rows: duration goes in description8 and description3, time in description7 and
			// description4.
			description3.gameObject.SetActive(true);
			description4.gameObject.SetActive(true);
			description5.gameObject.SetActive(false);
			description6.gameObject.SetActive(false);
			description7.gameObject.SetActive(true);
			description8.gameObject.SetActive(true);
			description.text = LocalizationUI.Request ("SkillDurration");
			description8.text = SkillConfig.Skills [Type].Duration [currSkillLevel].ToString ();
			description3.text = SkillConfig.Skills [Type].Duration [currSkillLevel+1].ToString ();
			description1.text = LocalizationUI.Request ("SkillTime");
			description7.text = SkillConfig.Skills [Type].Time [currSkillLevel].ToString ();
			description4.text = SkillConfig.Skills [Type].Time [currSkillLevel+1].ToString ();	
			description2.gameObject.SetActive (false);
			
			} else if (Type == SkillType.AirStrike) {
				// Three rows, ammo, damage and time, with current values in 8, 7 and 6 and next
				// values in 3, 4 and 5.
				description3.gameObject.SetActive(true);
				description4.gameObject.SetActive(true);
				description5.gameObject.SetActive(true);
				description6.gameObject.SetActive(true);
				description7.gameObject.SetActive(true);
				description8.gameObject.SetActive(true);
				description.text = LocalizationUI.Request ("SkillAmmo");
				description8.text = SkillConfig.Skills [Type].Ammo [currSkillLevel].ToString ();
				description3.text = SkillConfig.Skills [Type].Ammo [currSkillLevel+1].ToString ();
				description1.text = LocalizationUI.Request ("SkillDamage");
				description7.text = SkillConfig.Skills [Type].Damage [currSkillLevel].ToString ();
				description4.text = SkillConfig.Skills [Type].Damage [currSkillLevel+1].ToString ();	
				description2.text = LocalizationUI.Request ("SkillTime");
				description6.text = SkillConfig.Skills [Type].Time [currSkillLevel].ToString ();
				description5.text = SkillConfig.Skills [Type].Time [currSkillLevel+1].ToString ();
			}
			
			
		}
		
		
	}

	/// <summary>
	/// Purchases only when canUpgrade is set, so a locked or maxed skill ignores the click without
	/// any popup.
	/// </summary>
	void BuyButtonClick (GameObject go)
	{
		if (canUpgrade) {
			manager.BuySkill (Type);
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

}
