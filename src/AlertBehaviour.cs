/*
 * Shows a short-lived alert popup. ShowAlert hands off to ShowAlertWindow, which activates the
 * first alert window, plays its tween and starts a coroutine that plays the tween back at frame 90
 * and hides the tween's object at frame 110. A success alert is colored green. A failure alert is
 * colored red, plays a sound and shows a currency icon picked by moneyIcon. Start must run before
 * any alert, because it looks up the tweener, border and icon by child name and subscribes the
 * close buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AlertBehaviour : MonoBehaviour
{

    public GameObject AlertWindow1;
    public GameObject AlertWindow2;

    public TweenTransform Tweener1;
    public UILabel Label1;
    public UISprite Fon1;
    public UISprite FonBorder1;
    public UISprite Icon1;
    public UISprite IconEnergy;
    public UIEventListener Close1;

    public TweenTransform Tweener2;
    public UILabel Label2;
    public UISprite Fon2;
    public UISprite FonBorder2;
    public UISprite Icon2;
    public UIEventListener Close2;

    private int currMessageType;

    private void Start()
    {
       // These lookups replace any inspector-assigned Tweener1, FonBorder1 and IconEnergy, so the
       // children "Alert1", "Fon" and "MOneyIcon" must exist under this transform.
       Tweener1 = transform.FindChild("Alert1").GetComponent<TweenTransform>();
       FonBorder1 = transform.FindChild("Alert1").FindChild("Fon").GetComponent<UISprite>();
       IconEnergy = transform.FindChild("Alert1").FindChild("MOneyIcon").GetComponent<UISprite>();
       // Both close buttons share one handler, which hides the parent of whichever button was
       // clicked.
       Close1.onClick += CloseCurrPopup;
       Close2.onClick += CloseCurrPopup;
    }

    private void ShowAlertWindow(string message, bool success, int moneyIcon=0)
    {
        // Stopping coroutines first cancels a pending TweenReverse from an earlier alert, so a new
        // alert restarts its own 120-frame timeline and is not hidden by the old one.
        StopAllCoroutines();
        AlertWindow1.SetActive(true);
        Tweener1.Play();

        StartCoroutine(TweenReverse(Tweener1));
        if (success)
        {
            Fon1.color = new Color(0.14f, 0.75f, 0.0f);
            FonBorder1.color = new Color(0.03f, 0.28f, 0.011f);
            Icon1.spriteName = "notice_green";
            // On success the icon is hidden unless moneyIcon is 4, which shows the energy sprite
            // at 38x50.
            IconEnergy.gameObject.SetActive(false);
            if (moneyIcon == 4)
            {
                IconEnergy.gameObject.SetActive(true);
                IconEnergy.spriteName = "icon_energy";
                IconEnergy.height = 50;
                IconEnergy.width = 38;
            }
        }
        else
        {
            Fon1.color = new Color(0.82f, 0.13f, 0.0f);
            Debug.Log(moneyIcon);
            AudioManager.Instance.PlaySound(12);
            FonBorder1.color = new Color(0.47f, 0.08f, 0.0f);
            Icon1.spriteName = "notice_red";
            // On failure the icon is shown: values 1 to 4 choose the cash, diamond, fuel or energy
            // sprite with its size, and 5 hides it. Any other value, including the default 0,
            // leaves the icon visible with the sprite and size it last had.
            IconEnergy.gameObject.SetActive(true);

            if (moneyIcon == 1)
            {
                IconEnergy.spriteName = "icon_cash";
                IconEnergy.height = 44;
                IconEnergy.width = 60;
            }
            else if (moneyIcon == 2)
            {
                IconEnergy.spriteName = "icon_diamond";
                IconEnergy.height = 44;
                IconEnergy.width = 52;
            }
            else if (moneyIcon == 3)
            {
                IconEnergy.spriteName = "icon_fuel";
                IconEnergy.height = 46;
                IconEnergy.width = 36;
            }
            else if (moneyIcon == 4)
            {
                IconEnergy.spriteName = "icon_energy";
                IconEnergy.height = 50;
                IconEnergy.width = 38;
            }
            else if (moneyIcon == 5)
            {
                IconEnergy.gameObject.SetActive(false);
            }
        }
        Label1.text = message;
    }

    public void ShowAlert(string message, bool success, int moneyIcon=0)
    {
         Debug.Log("Alert");
        ShowAlertWindow(message, success, moneyIcon);
    }

    public void ResetObj()
    {
        Tweener1.PlayReverse();
    }

    private IEnumerator TweenReverse(TweenTransform tweener)
    {
        // Timing counts frames rather than seconds, so at 60 fps the alert stays up about 1.5 s
        // before playing back and is deactivated about 0.33 s later.
        for (int i = 0; i < 120; i++)
        {
            if (i == 90) tweener.PlayReverse();
            if (i == 110) tweener.gameObject.SetActive(false);
            yield return null;
        }
    }

    private void CloseObj()
    {
        Tweener1.gameObject.SetActive(false);
    }

    private IEnumerator ClosePopup(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        obj.SetActive(false);
    }

    /// <summary>
    /// go is the clicked close button, and its parent is the alert window that gets deactivated.
    /// </summary>
    private void CloseCurrPopup(GameObject go)
    {
        go.transform.parent.gameObject.SetActive(false);
    }

    private void Update()
    {
        
    }
}
