/*
 * Runs the skill shop panel. It charges the player for upgrades requested by its ShopSkillItem
 * rows, then refreshes every listed row after a purchase. It also shows and hides one shared info
 * panel that describes a skill.
 */
using UnityEngine;
using System.Collections.Generic;


public class ShopSkillManager : MonoBehaviour {
	
	[SerializeField]
	private UIEventListener exit;
	public UIEventListener InfoClose;
	public GameObject SkillInfo;
	public UILabel SkillInfoLabel;
	public UISprite SkillInfoSprite;
	
	/// <summary>
	/// Filled in the inspector. Show refreshes only the rows listed here, so a row left out keeps
	/// its old level and price after a purchase.
	/// </summary>
	public List<ShopSkillItem> items;

	// Use this for initialization
	void Start () {
		InfoClose.onClick += InfoCloseClick;
			}
	
	
	/// <summary>
	/// Price and currency are read at the current level, so the table entry at index level is the
	/// cost of moving from level to level+1. PriceType 1 spends Money; any other value spends RealMoney.
	/// </summary>
	public void BuySkill (SkillType type)
	{
		int id = BasicParams.SkillTypeToInt (type);
		int level = PlayerInfo.Instance.Skills [id];
		int Price = SkillConfig.Skills [type].Price [level];
		int PriceType = SkillConfig.Skills [type].PriceType [level];
		Debug.Log ("skill level " + level);
		// When funds are short, ShowNotMOneyPopup is called with 1 for Money or 2 for RealMoney,
		// and nothing is deducted or bought.
		if (PriceType == 1) {
			if (PlayerInfo.Instance.Money >= Price) {
				PlayerInfo.Instance.Money = PlayerInfo.Instance.Money - Price;
				// Show runs after PlayerInfo.BuySkill, so the rows read the skill data as that
				// call left it.
				PlayerInfo.Instance.BuySkill (id);
				string skillName = type.ToString ();
				skillName = LocalizationUI.Request ("SkillUpgrade") + " " + '"' + LocalizationUI.Request (skillName) + '"';
				mainMenuController.Instance.ShowBounusBuyPopub (skillName, true, 0);
				Show ();
			
		
			} else {
				mainMenuController.Instance.ShowNotMOneyPopup (1);
			
			}
		} else {
			if (PlayerInfo.Instance.RealMoney >= Price) {
					
				string skillName = type.ToString ();
				skillName = LocalizationUI.Request ("SkillUpgrade") + " " + '"' + LocalizationUI.Request (skillName) + '"';
				mainMenuController.Instance.ShowBounusBuyPopub (skillName, true, 0);
				// In this branch the popup opens before the diamonds are deducted, while the Money
				// branch deducts first.
				PlayerInfo.Instance.RealMoney = PlayerInfo.Instance.RealMoney - Price;
				PlayerInfo.Instance.BuySkill (id);
				Show ();
			} else {
				mainMenuController.Instance.ShowNotMOneyPopup (2);
			}
		}
			
		
	}
	
	public void Show ()
	{
		
		foreach (ShopSkillItem item in items) {
			item.Show ();
		}
	}
	
	
	void InfoCloseClick (GameObject go)
	{
		AudioManager.Instance.PlaySound (14);
		SkillInfo.gameObject.SetActive (false);
	
	}
	
	public void ShowSkillInfo (SkillType type)
	{
		SkillInfo.gameObject.SetActive (true);
		
		// The text key is the enum name with Info appended, for example AirStrikeInfo.
		SkillInfoLabel.text =	LocalizationUI.Request (type.ToString () + "Info");
		// Each of the four types sets its icon and a fixed pixel size. Any other type keeps the
		// sprite the panel showed last.
		if (type == SkillType.AirStrike) {
			SkillInfoSprite.spriteName = "airstrike_enabled-копия";
			SkillInfoSprite.width = 122;
			SkillInfoSprite.height = 124;
		} else if (type == SkillType.Angry) {
			SkillInfoSprite.spriteName = "rage_enabled";
			SkillInfoSprite.width = 118;
			SkillInfoSprite.height = 134;
		} else if (type == SkillType.Immortal) {
			SkillInfoSprite.spriteName = "invulnerability_enabled";
			SkillInfoSprite.width = 118;
			SkillInfoSprite.height = 118;
		} else if (type == SkillType.Medkit) {
			SkillInfoSprite.spriteName = "healing_enabled";
			SkillInfoSprite.width = 122;
			SkillInfoSprite.height = 124;
		}
		Debug.Log ("Click");
	}
	
	/// <summary>
	/// Hands back to InfoController's shop view and closes this panel through mainMenuController.
	/// </summary>
	void Close ()
	{
		InfoController.Instance.ShowShopAndSkill ();
		mainMenuController.Instance.ClosePopup (gameObject, false);
		
	}
	// Update is called once per frame
	void Update () {
	
	}
}
