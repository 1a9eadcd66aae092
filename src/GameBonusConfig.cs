/*
 * Loads exactly three bonus rows from a JSON array into the static Bonuses table, keyed by
 * GameBonusEnum. Row i is stored under the member named "Bonus" plus i, so Undefined never gets an
 * entry.
 */
using System.Collections.Generic;
using SimpleJSON;

public enum GameBonusEnum
{
    Undefined,
    Bonus0,
    Bonus1,
    Bonus2,
}

public class GameBonusConfig
{
    public static Dictionary<GameBonusEnum, Bonus> Bonuses;

    public void Init(string param)
    {
        Bonuses = new Dictionary<GameBonusEnum, Bonus>();
        var N = JSON.Parse(param);
        for (int i = 0; i < 3; i++)
        {
            string name = (string)N[i]["bonus_name_lng"];

            int type = N[i]["bonus_type"].AsInt;
            int add = N[i]["bonus_add"].AsInt;
            int time = N[i]["bonus_time"].AsInt;
            int priceType = N[i]["type_price"].AsInt;
            int price = N[i]["price"].AsInt;

            Bonus bonus = new Bonus
            {
                Name = name,
                Type = type,
                Add = add,
                Time = time,
                PriceType = priceType,
                Price = price
            };
            // For i = 2 this builds "Bonus2", which Enum.Parse turns into GameBonusEnum.Bonus2.
            string enumName = "Bonus" + i;
            Bonuses.Add((GameBonusEnum)System.Enum.Parse(typeof(GameBonusEnum), enumName), bonus);
        }
    }
}
