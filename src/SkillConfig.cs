/*
 * Builds the static Skills table by reading ten rows under the JSON key named after each SkillType
 * member, Undefined included. Every row adds a price and a price type. Which other lists are
 * filled depends on the skill name, and the unfilled lists stay empty.
 */
using System.Collections.Generic;
using SimpleJSON;

public enum SkillType
{
    Undefined,
    Airstrike,
    Carpetbomb,
    Doping,
    Warrior,
    Frontline,
    Sniper,
    Medkit,
    /// <summary>
    /// This member is separate from Airstrike above, and only this spelling takes the time, damage
    /// and ammo branch in Init.
    /// </summary>
    AirStrike,
    Artillery,
    Suppressor,
    Bandage,
    Supplies,
    FirstAlert,
    DoubleKillmoney,
    Angry,
    Immortal,
}

public class SkillConfig
{
    public static Dictionary<SkillType, Skill> Skills;

    public void Init(string param)
    {
        Skills = new Dictionary<SkillType, Skill>();
        var N = JSON.Parse(param);

        foreach (var skill in System.Enum.GetNames(typeof (SkillType)))
       {
           var skillObj = new Skill();    

           var time = new List<int>();
           var price = new List<int>();
           var priceType = new List<int>();
           var bonus = new List<int>();
		   var duration = new List<float>();
		   var ammo = new List<int>();
		   var damage = new List<int>();

            for (int j = 0; j < 10; j++)
            {
                var skillPrice = N[skill][j][BasicParams.WeaponPrice].AsInt;

                var skillPriceType = N[skill][j][BasicParams.WeaponPriceType].AsInt;
                // Medkit rows fill only Bonus, and AirStrike rows fill Time, Damage and Ammo.
                // Every other name, Airstrike included, fills Bonus, Time and Duration.
                if (skill == "Medkit")
                {
                    bonus.Add(N[skill][j][BasicParams.SkillBonus].AsInt);
                }
                else if (skill == "AirStrike")
                {
                    time.Add(N[skill][j][BasicParams.SkillTime].AsInt);
                    damage.Add(N[skill][j][BasicParams.SkillDamage].AsInt);
                    ammo.Add(N[skill][j][BasicParams.Skill_Ammo].AsInt);
                }
                else
                {
                    bonus.Add(N[skill][j][BasicParams.SkillBonus].AsInt);
                    time.Add(N[skill][j][BasicParams.SkillTime].AsInt);
                    duration.Add(N[skill][j][BasicParams.SkillDuration].AsFloat);
                }

                priceType.Add(skillPriceType);
                price.Add(skillPrice);
            }

           skillObj.Time = time;
           skillObj.Price = price;
           skillObj.PriceType = priceType;
           skillObj.Bonus = bonus;
		   skillObj.Duration = duration; 
		   skillObj.Ammo = ammo;
		   skillObj.Damage = damage;
           // The name comes from GetNames, so Enum.Parse always finds its member.
           Skills.Add((SkillType)System.Enum.Parse(typeof(SkillType), skill), skillObj);

       }
    }
}
