/*
 * Drives one armor card in the shop. It shows the armor's price, currency icon and stats, shows
 * whether the armor is bought or equipped, and turns presses on its buy and equip buttons into
 * calls on ShopController and PlayerInfo. Awake sets the buttons and wires the handlers once, and
 * OnEnable refreshes the text each time the card is shown. ResetEquipText is the shared refresh
 * that ShopController runs over every card after an equip.
 */
using System;
using UnityEngine;

public class ArmorController : MonoBehaviour
{
	public ArmorType Type;
	public UIEventListener BuyButton;
	public UIEventListener EquipButton;
	public UILabel EquipLabel;
	public UILabel ParamLabe;
	public UILabel ParamLabeArmor;
	public UILabel PriceLabel;
	public UILabel NameLabe;
	public UISprite EquipButtonSprite;
	public UISprite MoneySprite;

	private void Awake()
	{
		// Index is the armor's slot in PlayerInfo.ArmorBuy; when the armor is not bought, both
		// buttons keep their scene state and only the bought case switches them.
		int Index = BasicParams.ARmorTypeToInt(this.Type);
		this.EquipLabel = this.EquipButton.gameObject.transform.FindChild("Lock").gameObject.GetComponent<UILabel>();
		if (PlayerInfo.Instance.ArmorBuy[Index])
		{
			this.BuyButton.gameObject.SetActive(false);
			this.EquipButton.gameObject.SetActive(true);
			if (PlayerInfo.Instance.CurrArmor == this.Type)
			{
				this.EquipLabel.text = LocalizationUI.Request("Armor_Equipped");
				this.EquipButtonSprite.spriteName = "grey_button";
			}
			else
			{
				this.EquipLabel.text = LocalizationUI.Request("Armor_Equip");
				this.EquipButtonSprite.spriteName = "level_button_onclick";
			}
		}
		// onPress passes true on press and false on release, and both handlers act only on true,
		// so one tap buys or equips once.
		this.BuyButton.onPress = (UIEventListener.BoolDelegate)Delegate.Combine(this.BuyButton.onPress, new UIEventListener.BoolDelegate(this.BuyClick));
		this.EquipButton.onPress = (UIEventListener.BoolDelegate)Delegate.Combine(this.EquipButton.onPress, new UIEventListener.BoolDelegate(this.EquipClick));
		this.PriceLabel.text = ArmorConfig.Armors[this.Type].Price.ToString();
		// PriceType 1 shows the cash icon and any other value shows diamonds, which matches how
		// TryBuyArmor picks Money or RealMoney.
		int PriceType = ArmorConfig.Armors[this.Type].PriceType;
		if (PriceType == 1)
		{
			this.MoneySprite.spriteName = "icon_cash";
		}
		else
		{
			this.MoneySprite.spriteName = "icon_diamond";
		}
	}

	private void OnEnable()
	{
		this.NameLabe.text = LocalizationUI.Request("name_" + this.Type.ToString());
		int hp = ArmorConfig.Armors[this.Type].Hp;
		int arm = ArmorConfig.Armors[this.Type].PlayerArmor;
		// A stat of zero or below blanks its line rather than showing the value.
		if (hp > 0)
		{
			Debug.Log(LocalizationUI.Request("Armor_Health"));
			this.ParamLabe.text = LocalizationUI.Request("Armor_Health") + hp;
		}
		else
		{
			this.ParamLabe.text = string.Empty;
		}
		if (arm > 0)
		{
			this.ParamLabeArmor.text = LocalizationUI.Request("Armor_Armor") + arm;
		}
		else
		{
			this.ParamLabeArmor.text = string.Empty;
		}
		this.ResetEquipText();
	}

	private void EquipClick(GameObject go, bool state = false)
	{
		if (state)
		{
			// Setting CurrArmor first and then refreshing every card lets the previously equipped
			// card switch back to the equip text.
			PlayerInfo.Instance.CurrArmor = this.Type;
			ShopController.Instance.ResetArmorButtonText();
			AudioManager.Instance.PlaySound(38);
		}
	}

	public void ResetEquipText()
	{
		if (PlayerInfo.Instance.CurrArmor == this.Type)
		{
			this.EquipLabel.text = LocalizationUI.Request("Armor_Equipped");
			this.EquipButtonSprite.spriteName = "grey_button";
		}
		else
		{
			this.EquipLabel.text = LocalizationUI.Request("Armor_Equip");
			this.EquipButtonSprite.spriteName = "level_button_onclick";
		}
	}

	private void BuyClick(GameObject go, bool state = false)
	{
		// TryBuyArmor checks the balance, deducts it and records the purchase; when it returns
		// false it has already shown the not-enough-money popup.
		if (state && ShopController.Instance.TryBuyArmor(this.Type))
		{
			this.BuyButton.gameObject.SetActive(false);
			this.EquipButton.gameObject.SetActive(true);
			string ArmorBuyMessage = LocalizationUI.Request("name_" + this.Type.ToString()) + LocalizationUI.Request("ArmorBuy");
			AudioManager.Instance.PlaySound(38);
			mainMenuController.Instance.ShowBounusBuyPopub(ArmorBuyMessage, true, 0);
		}
	}

	private void Update()
	{
	}
}
