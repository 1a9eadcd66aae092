/*
 * Loads per-weapon, per-level stats from JSON text into the static PlayerWeaponConfig.Weapon
 * dictionary that PlayerController.Awake reads. The JSON has one key per WeaponType name, each
 * holding an array of up to ten level objects whose fields are strings; the field keys come from
 * BasicParams. Init must run before any lookup and before ReloadConfig.Init, which writes its
 * values into the same PlayerWeapon entries.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.Globalization;

public enum WeaponType
{
    Weapon1,
    Weapon2,
    Weapon3,
    Weapon4,
    Weapon5,
}

public class PlayerWeaponConfig
{
    public static Dictionary<WeaponType, PlayerWeapon> Weapon;

    /// <summary>
    /// Replaces the dictionary on each call. For each type, levels are read in order, and reading
    /// stops at the first entry that has no DamageMin or whose lookup throws, so the later levels
    /// stay 0.
    /// </summary>
    public void Init(string text)
    {
        Weapon = new Dictionary<WeaponType, PlayerWeapon>();
        JSONNode node = JSON.Parse(text);
        string[] names = Enum.GetNames(typeof(WeaponType));

        foreach (string s in names)
        {
            PlayerWeapon pw = new PlayerWeapon();
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    if (node[s][i][BasicParams.DamageMin] == null)
                    {
                        break;
                    }
                }
                catch
                {
                    break;
                }

                string damagemin = (string)node[s][i][BasicParams.DamageMin];
                int minDamage = int.Parse(damagemin);

                string damagemax = (string)node[s][i][BasicParams.damageMax];
                int maxDamage = int.Parse(damagemax);

                string reloadTimeString = (string)node[s][i][BasicParams.ReloadTime];
                // Floats are parsed with the invariant culture, so "1.5" reads the same on any
                // device locale.
                float reloadTime = float.Parse(reloadTimeString, CultureInfo.InvariantCulture);

                string tapHoldString = (string)node[s][i][BasicParams.TapHold];
                // Tap hold is given in milliseconds; for example, "250" becomes 0.25 s.
                float tapHold = float.Parse(tapHoldString, CultureInfo.InvariantCulture) / 1000f;

                string critChanceString = (string)node[s][i][BasicParams.CritChance];
                float critChance = float.Parse(critChanceString, CultureInfo.InvariantCulture);

                string price = (string)node[s][i][BasicParams.WeaponPrice];
                int price1 = int.Parse(price);

                string priceType = (string)node[s][i][BasicParams.WeaponPriceType];
                int priceType1 = int.Parse(priceType);

                string cd = (string)node[s][i][BasicParams.CritDamage];
                int critDamage = int.Parse(cd);

                string ammo = (string)node[s][i][BasicParams.AmmoCount];
                int ammocount = int.Parse(ammo);

                pw.Price[i] = price1;
                pw.PriceType[i] = priceType1;
                pw.CritDamage[i] = critDamage;

                pw.damageMin[i] = minDamage;
                pw.damageMax[i] = maxDamage;
                pw.reloadTime[i] = reloadTime;
                pw.critChance[i] = critChance;
                pw.ammo[i] = ammocount;
                pw.TapHold[i] = tapHold;
            }

            Weapon.Add((WeaponType)Enum.Parse(typeof(WeaponType), s), pw);
        }
    }
}
/// <summary>
/// The arrays are indexed by weapon level, 0 to 9; ReloadConfig fills the first five scalar fields.
/// </summary>
public class PlayerWeapon
{
    public int WiteLepets;
    public int OrangeLepets;
    public int GreenLepets;
    public float Speed;
    public int Complexity;
    public int[] damageMin = new int[10];
    public int[] damageMax = new int[10];
    public float[] reloadTime = new float[10];
    public float[] TapHold = new float[10];
    public int[] ammo = new int[10];
    public float[] critChance = new float[10];
    public int[] CritDamage = new int[10];
    public int[] UnlockCost = new int[10];
    public int[] UpgradeCost = new int[10];
    public int[] PriceType = new int[10];
    public int[] Price = new int[10];
}
