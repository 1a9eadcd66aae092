/// <summary>
/// Plain data row for one game bonus, filled by GameBonusConfig.Init.
/// </summary>
public class Bonus 
{
	public string Name;
	public int Type;
	public int Add;
	public int Time;
	public int PriceType;
	public int Price;
}
