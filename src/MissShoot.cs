/*
 * Turns a click on this object's collider into a missed shot. OnMouseDown first checks the shared
 * LevelLogic and PlayerController state: not paused, options closed, tapping allowed, player alive
 * and level not won. It then fires PlayerController.MissShoot at the mouse position, or during a
 * blocking animation shows a localized notice instead.
 */
using UnityEngine;

public class MissShoot : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}

    void OnMouseDown() {

        if (Time.timeScale != 0 && !LevelLogic.Instance.isPause && !LevelLogic.Instance.IsOptionActive && PlayerController.Instance.CanTap && PlayerController.Instance.Health > 0 && !LevelLogic.Instance.isWin && !LevelLogic.Instance.isPause)
        {
            if (!PlayerController.Instance.UseSomeAnimation)
            {
                // No shot is fired while reloading or when the current level is 999.
                if (!PlayerController.Instance.isReloaded && PlayerInfo.Instance.CurrLevel != 999)
                {
                    PlayerController.Instance.MissShoot(Input.mousePosition);
                }                
            }
            else
            {
                UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("CanUseAnimation"), false);
            }            
        }        
    }

    // Update is called once per frame
    void Update () {
	
    }
}
