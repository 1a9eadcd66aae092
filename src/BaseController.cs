using UnityEngine;

/// <summary>
/// Closes the popup it sits on through mainMenuController when CloseButton is clicked.
/// </summary>
public class BaseController : MonoBehaviour {

    public UIEventListener CloseButton;

	// Use this for initialization
	void Start () {
	
        CloseButton.onClick += ClosePopup;
	}

    private void ClosePopup(GameObject go)
    {
        mainMenuController.Instance.ClosePopup(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
	    
	}
}
