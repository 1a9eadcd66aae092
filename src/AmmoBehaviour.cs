/*
 * Shows the player's ammunition as a row of UISprite slots. Start copies the current and full
 * counts from PlayerController and sets the slots up once. After that, UpdateMagazine re-reads the
 * current count and restyles each slot as loaded, low or empty.
 */
using UnityEngine;

public class AmmoBehaviour : MonoBehaviour
{
    public static AmmoBehaviour Instance;

    public UISprite[] Ammo;
    [SerializeField] private int currPlayerAmmo;
	[SerializeField] private int PlayerAmmoAll;

    void Awake()
    {
        Instance = this;        
    }

    private void Start()
    {
        currPlayerAmmo = PlayerController.Instance.Ammo;
        PlayerAmmoAll = PlayerController.Instance.AmmoFull;

        FirstStart();
    }

    public void FirstStart()
    {
        for (int i = 0; i < Ammo.Length; i++)
        {
            if (i < PlayerAmmoAll)
            {
                Ammo[i].spriteName = "ammo_active";
            }
            else if (i >= currPlayerAmmo)
            {
				Ammo[i].gameObject.SetActive (false);
            }

            Ammo[i].width = 73;
            Ammo[i].height = 16;
        }
    }

    public void UpdateMagazine()
    {
        currPlayerAmmo = PlayerController.Instance.Ammo;

        for (int i = 0; i <= PlayerAmmoAll; i++)
        {
            if (i < currPlayerAmmo)
            {
				// Loaded slots switch to the low sprite once three or fewer rounds remain. With 3
				// rounds, slots 0 to 2 show ammo_active_low.
				if(currPlayerAmmo > 3) Ammo [i].spriteName = "ammo_active";
				                else Ammo [i].spriteName = "ammo_active_low";
			}
            else if (i >= currPlayerAmmo && i < Ammo.Length)
            {
                Ammo[i].spriteName = "ammo_empty";
            }
        }
    }


	private void Update () 
	{
	
	}
}
