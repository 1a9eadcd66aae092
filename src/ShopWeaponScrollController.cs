/*
 * Sets how one shop weapon cell looks. Locked cells show the closed overlay and the disabled
 * background, owned cells show the equipped or enabled background, and the select frame appears
 * only when the cell's weapon index equals the given selection.
 */
using UnityEngine;

public class ShopWeaponScrollController : MonoBehaviour {

	public UISprite Select;

	public GameObject ClosePopup;

	public WeaponType Type;
	public UISprite Fon;

	// Use this for initialization
	void Start () {
		
	}

	public void ChangeStatus(int weaponselect = 0)
	{
		int i= BasicParams.WeaponTypeToInt(Type);
		if(PlayerInfo.Instance.WeaponBuy[i])
		{
			ClosePopup.gameObject.SetActive(false);
			if(Type == PlayerInfo.Instance.currWeapon)
			{
				Fon.spriteName = "bg_weapon-equip";
			}
			else
			{
				Fon.spriteName = "bg_weapon-enable";
			}
		}
		else
		{
			ClosePopup.gameObject.SetActive(true);
			Fon.spriteName = "bg_weapon-disable";
		}

		
		if(i == weaponselect)
		{
			Select.gameObject.SetActive(true);

		}
		else
		{
			Select.gameObject.SetActive(false);
		}
			
	}

	// Update is called once per frame
	void Update () {
	
	}
}
