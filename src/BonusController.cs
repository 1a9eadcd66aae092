using System;
using UnityEngine;

/// <summary>
/// Bonus activation button; the press only opens the confirm popup, nothing is charged here.
/// </summary>
public class BonusController : MonoBehaviour
{
	public PlayerBonusType Type;
	public UILabel Timer;
	public UIEventListener ActivateButton;
	private int price = 100;

	private void Start()
	{
		this.ActivateButton.onPress = (UIEventListener.BoolDelegate)Delegate.Combine(this.ActivateButton.onPress, new UIEventListener.BoolDelegate(this.ActivationClick));
		this.Timer.text = "Price: " + this.price.ToString();
	}

	private void ActivationClick(GameObject go, bool state = false)
	{
		// onPress fires on press and release alike; the popup opens on the press only.
		if (!state) return;
		mainMenuController.Instance.ShowBonusCinfirm(this.Type);
	}

	private void Update()
	{
	}
}
