/*
 * Holds one location's rewards, unlock levels, search cost, bonus counts and advice, as filled by
 * LocationConfig.Init.
 */
using System.Collections.Generic;

public class Location 
{
	public string Name;
	public int Template;
	public List<int> CloseLevel; 
	public int EasyPoint;
	public int NormalPoint;
	public int HardPoint;
	public int Points;
	public int MoneyType;
    public int Type;

    public float SearchTime;
    public int SearchNeedMoney;

    public int BonusType;
    public int BonusValue1;
    public int BonusValue2;
    public int BonusValue3;
    public int EnergyNeed;

	public int Advice;
}
