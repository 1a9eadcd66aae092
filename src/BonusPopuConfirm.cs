/*
 * A confirmation popup for a player bonus. Show fills in the name, the description and a fixed
 * price from the bonus type and wires both buttons, and either button simply hides the popup.
 */
using System;
using UnityEngine;

public class BonusPopuConfirm : MonoBehaviour
{
	public UIEventListener CloseButton;
	public UIEventListener BuyButton;
	public UILabel Name;
	public UILabel Description;
	public UILabel Price;
	public UISprite Icon;

	public void Show(PlayerBonusType type)
	{
		// Each Show first removes the handlers an earlier Show added, so each click runs them once.
		this.CloseButton.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(this.CloseButton.onClick, new UIEventListener.VoidDelegate(this.CloseClick));
		// Removal matches by target and method, so a fresh delegate for the same method removes
		// the earlier one; on the first Show there is nothing to remove.
		this.BuyButton.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(this.BuyButton.onClick, new UIEventListener.VoidDelegate(this.BuyClick));
		this.CloseButton.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(this.CloseButton.onClick, new UIEventListener.VoidDelegate(this.CloseClick));
		this.BuyButton.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(this.BuyButton.onClick, new UIEventListener.VoidDelegate(this.BuyClick));
		this.Price.text = "Price: 100";
		this.Name.text = type.ToString();
		this.Description.text = "Description " + type.ToString();
	}

	private void BuyClick(GameObject go)
	{
		base.gameObject.SetActive(false);
	}

	private void CloseClick(GameObject go)
	{
		base.gameObject.SetActive(false);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
