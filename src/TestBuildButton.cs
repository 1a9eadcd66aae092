/*
 * Binds a popup list to one developer flag on PlayerInfo, chosen by ID from 1 to 9. Start sets the
 * list to "active" or "not active" from the flag, and ValueChange writes the picked value back.
 */
using UnityEngine;

public class TestBuildButton : MonoBehaviour
{
	public  UILabel label;
	public UIPopupList list;
	bool isActive;
	public int ID;


	// Use this for initialization
	void Start () {

		if(ReturnValueFromPlayerInfo())
		{
			list.value = "active";

			isActive = true;
		}else
		{
			isActive = false;
			list.value = "not active";
		}
	}

	public void ValueChange(string value)
	{
		BoxClick(value);
		label.text = value;

	}
	void BoxClick(string value)
	{
		// Only the exact text "active" turns the flag on; any other value turns it off.
		if(value == "active")
		{
			isActive = true;
			SetValue(true);
		}
		else
		{
			
			isActive = false;
			SetValue(false);
		}
	}

	bool ReturnValueFromPlayerInfo()
	{
		switch(ID)
		{
		case 1: return PlayerInfo.Instance.DevBar;
		case 2: return PlayerInfo.Instance.DevUserInfo;
		case 3: return PlayerInfo.Instance.DevRespoun;
		case 4: return PlayerInfo.Instance.DevBarReload;
		case 5: return PlayerInfo.Instance.DevBarMoney;
		case 6: return PlayerInfo.Instance.DevHealth;
		case 7: return PlayerInfo.Instance.DevHeadShot;
		case 8: return PlayerInfo.Instance.DevLevelProgress;
		case 9: return PlayerInfo.Instance.DevPauseShadow;
		// An ID outside 1 to 9 reads as false here, and SetValue then changes nothing.
		default:
		{
			return false;
		}

		}
	}

	void SetValue(bool value)
	{
		switch(ID)
		{
		case 1:  PlayerInfo.Instance.DevBar = value; break;
		case 2:  PlayerInfo.Instance.DevUserInfo = value; break;
		case 3:  PlayerInfo.Instance.DevRespoun = value;  break;
		case 4:  PlayerInfo.Instance.DevBarReload = value; break;
		case 5:  PlayerInfo.Instance.DevBarMoney = value;  break;
		case 6:  PlayerInfo.Instance.DevHealth = value;  break;
		case 7:  PlayerInfo.Instance.DevHeadShot = value;  break;
		case 8:  PlayerInfo.Instance.DevLevelProgress = value; break;
		case 9:  PlayerInfo.Instance.DevPauseShadow = value;  break;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
