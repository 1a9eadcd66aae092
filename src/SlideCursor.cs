/*
 * Scrolls a bar while the left or right button is held and swaps the arrow sprites at either end.
 */
using UnityEngine;

public class SlideCursor : MonoBehaviour {

	public UISprite Left;

	public UISprite Right;

	public UIScrollBar Scroll;

	public UIEventListener LeftButton;
	public UIEventListener RightButton;
	/// <summary>
	/// Each flag follows its button's press state, true from press until release.
	/// </summary>
	private bool onPressRight;

	private bool onPressLeft;

	public float ScrollSpeed;
	// Use this for initialization
	void Start () {

		LeftButton.onPress += new UIEventListener.BoolDelegate(LeftPressed);
		RightButton.onPress += new UIEventListener.BoolDelegate (RightPressed);
		Scroll.value = 0;
	}

	void RightPressed(GameObject go, bool state)
	{
		Debug.Log(state);
		onPressRight = state;
	
	}
	
	void LeftPressed(GameObject go, bool state)
	{
		Debug.Log(state);
		onPressLeft = state;

	}
	// Update is called once per frame
	void Update () {

		if (onPressRight) {
			// The value moves by ScrollSpeed once per frame, so the speed per second depends on
			// the frame rate.
			Scroll.value += ScrollSpeed;

		}
		if(onPressLeft)
		{
			Scroll.value -= ScrollSpeed;
		}

		var scrollValue = Scroll.value;

		// Below 0.01 the left arrow shows its end sprite, and at 0.98 or more the right arrow
		// does. In between, both show the active sprite.
		if (scrollValue < 0.01) 
		{
			Left.spriteName = "arrow_onclick-big";
		}
		else  if (scrollValue >= 0.98f) 
		{
			Right.spriteName = "arrow_onclick-big";
			
		}
		else 
		{
			Right.spriteName = "arrow_active-big";
			Left.spriteName = "arrow_active-big";
		}


	}


}
