/*
 * Debug toggle for PlayerInfo.DevShowAds, shown as two buttons of which only the one that switches
 * to the other state is visible.
 */
using UnityEngine;

public class DevAdsButton : MonoBehaviour {

    public UIEventListener OnButton;
    public UIEventListener OffButton;

    // Use this for initialization
    void Start () {

        OnButton.onClick += OnClick;
        OffButton.onClick += OffClick;
	   
        // With ads on only OffButton shows; with ads off only OnButton.
        if (PlayerInfo.Instance.DevShowAds)
        {
            OnButton.gameObject.SetActive(false);
            OffButton.gameObject.SetActive(true);
        }
        else
        {
            OnButton.gameObject.SetActive(true);
            OffButton.gameObject.SetActive(false);
        }
	}

    void OnClick(GameObject go)
    {
        OnButton.gameObject.SetActive(false);
        OffButton.gameObject.SetActive(true);
        PlayerInfo.Instance.DevShowAds = true;
    }
    void OffClick(GameObject go)
    {
        OnButton.gameObject.SetActive(true);
        OffButton.gameObject.SetActive(false);
        PlayerInfo.Instance.DevShowAds = false;
    }
	// Update is called once per frame
	void Update () {
	    
	}
}
