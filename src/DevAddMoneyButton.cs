/*
 * Debug button whose Inspector flags pick what each click changes; the first true flag in the
 * order minus fuel, add fuel, minus energy, add energy, real money wins, and with none set the
 * amount goes to Money and AllMOney.
 */
using UnityEngine;

public class DevAddMoneyButton : MonoBehaviour {

    public bool isRealMoney = false; //  это премиальные деньги?
    private UIEventListener listener;

    public bool isEnergy = false;

    public bool isEnergyMinus = false;

    public bool isAddFuel = false;

    public bool isMinusFuel = false;

	// Use this for initialization
	void Start () {
        listener = GetComponent<UIEventListener>();
        listener.onClick += ClickMoneyAdds;
	}

    void ClickMoneyAdds(GameObject go)
    {
        // Only the money branches use the amount; fuel and energy change by one.
        AddMoney(1000);
    }

   public void AddMoney(int money)
    {
	    Debug.Log(PlayerInfo.Instance.DevBarMoney);
	    Debug.Log("AddMoney");
		if (isMinusFuel)
		{
			PlayerInfo.Instance.Fuel --;
			if(PlayerInfo.Instance.Fuel < 0)
			{
				PlayerInfo.Instance.Fuel = 0;
			}
		}
		else if (isAddFuel)
		{
			PlayerInfo.Instance.Fuel ++;
		}
		else if (isEnergyMinus)
		{
			PlayerInfo.Instance.Energy--;
			if (PlayerInfo.Instance.Energy < 0)
			{
				PlayerInfo.Instance.Energy = 0;
			}
		}
		else if(isEnergy)
		{
			// Energy stays within 0 to 10, while fuel only has a floor of 0.
			PlayerInfo.Instance.Energy ++;
			if (PlayerInfo.Instance.Energy > 10)
			{
				PlayerInfo.Instance.Energy = 10;
			}
		}
		else if(isRealMoney)
		{
			PlayerInfo.Instance.RealMoney += money;
		}
		else
		{
			PlayerInfo.Instance.Money += money;
			PlayerInfo.Instance.AllMOney += money;
		}
	}
	// Update is called once per frame
	void Update () {
	    
	}
}
