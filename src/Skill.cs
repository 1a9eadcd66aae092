using System.Collections.Generic;

/// <summary>
/// Per-skill values as parallel lists, one entry per row read by SkillConfig.
/// </summary>
public class Skill
{
    public List<int> Time;
    public List<int> Price;
    public List<int> PriceType;
    public List<int> Bonus;
    public List<float> Duration;
    public List<int> Ammo;
    public List<int> Damage;
}
