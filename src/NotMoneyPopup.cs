/*
 * A not-enough-money popup whose buy button forwards to InfoController's add-money action and
 * whose close button hides it.
 */
using System;
using UnityEngine;

public class NotMoneyPopup : MonoBehaviour
{
	public UIEventListener Buybutton;
	public UIEventListener Freebutton;
	public UIEventListener Closebutton;

	private void Start()
	{
		this.Buybutton.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(this.Buybutton.onClick, new UIEventListener.VoidDelegate(this.BuyClick));
		this.Closebutton.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(this.Closebutton.onClick, new UIEventListener.VoidDelegate(this.ClosebuttonClick));
	}

	private void ClosebuttonClick(GameObject go)
	{
		base.gameObject.SetActive(false);
	}

	private void FreebuttonClick(GameObject go)
	{
	}

	private void BuyClick(GameObject go)
	{
		// true is passed as the press state, and the popup then hides itself regardless of what
		// that call does.
		InfoController.Instance.AddmoneyClick(go, true);
		base.gameObject.SetActive(false);
	}

	private void Update()
	{
	}
}
