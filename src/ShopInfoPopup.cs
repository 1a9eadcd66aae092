/*
 * Hides itself when its close button is clicked. Open only sets the label to localized text keyed
 * by the weapon type's name and does not show the popup.
 */
using System;
using UnityEngine;

public class ShopInfoPopup : MonoBehaviour
{
	public UIEventListener CloseButton;
	public UILabel Label;

	private void Start()
	{
		this.CloseButton.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(this.CloseButton.onClick, new UIEventListener.VoidDelegate(this.CloseClick));
	}

	private void CloseClick(GameObject go)
	{
		base.gameObject.SetActive(false);
	}

	public void Open(WeaponType type)
	{
		this.Label.text = LocalizationUI.Request(type.ToString());
	}

	private void Update()
	{
	}
}
