/*
 * Builds the static Armors table from a JSON object keyed by ArmorType names. Each entry gives
 * player armor, hp and price as numeric strings, plus an integer price type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;

public enum ArmorType
{
    Armor1,
    Armor2,
    Armor3,
    Armor4,
    Armor5,
}

public class ArmorConfig
{
    public static Dictionary<ArmorType, Armor> Armors;

    /// <summary>
    /// Each call replaces the whole table. Int32.Parse throws if a field is not a numeric string,
    /// and because Armors is assigned first, that leaves the table partly filled.
    /// </summary>
    public void Init(string param)
    {
        Armors = new Dictionary<ArmorType, Armor>();
        JSONNode data = JSON.Parse(param);
        foreach (var str in Enum.GetNames(typeof(ArmorType)))
        {
            Armor arm = new Armor();
            string aPlayer = data[str][BasicParams.ArmorPlayer];
            int plAr = Int32.Parse(aPlayer);
            string hpPlayer = data[str][BasicParams.Hp];
            int hpP = Int32.Parse(hpPlayer);
            string gPrice = data[str][BasicParams.Price];
            int price = Int32.Parse(gPrice);
            // type_price goes through AsInt instead of Int32.Parse.
            int pTypeInt = data[str]["type_price"].AsInt;
            arm.PriceType = pTypeInt;
            arm.Hp = hpP;
            arm.PlayerArmor = plAr;
            arm.Price = price;

            // The key is parsed back from the name being looped over, so every ArmorType gets
            // exactly one entry.
            Armors.Add((ArmorType)Enum.Parse(typeof(ArmorType), str), arm);
        }
    }
}

public class Armor
{
    public int Hp;
    public int PlayerArmor;
    public int Price;
    public int PriceType;
}
