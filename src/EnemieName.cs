/*
 * Holds one enemy type's stats as filled by EnemieConfig.Init.
 */
using UnityEngine;

public class EnemieName {
    /// <summary>
    /// Holds the JSON integer already divided by 1000.
    /// </summary>
    public float ShootAmmoTime;
    public int Health;
    public int Damage;
    public int ShootTime;
    public int Behaviour;
    public int VulnerableChance;
    public int Armor;
    public int Id;
    public int Agro;
    public int Shots;
    public int Activity;
    public int CroshairTime;
    public int MoneyType;
    public int Points;
    public int Money;
    public int FuelDropped;
    public int FuelDropChance;
    public int MoneyChance;
}
