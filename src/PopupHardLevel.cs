using UnityEngine;

/// <summary>
/// Sends the difficulty chosen in the UIPopupList on this object to the main menu.
/// </summary>
[RequireComponent(typeof(UIPopupList))]
public class PopupHardLevel : MonoBehaviour {

	UIPopupList mList;
	
	// Use this for initialization
	void Start () {
		mList = GetComponent<UIPopupList> ();
		EventDelegate.Add (mList.onChange, OnChange);
	}
	
	void OnChange()
	{
		// UIPopupList.current refers to the list raising the change during this callback.
		mainMenuController.Instance.ChangeHardLevel (UIPopupList.current.value);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
