/*
 * Builds the static Enemies table of per-type enemy stats from a JSON array. Init replaces the
 * table and then walks the rows by index. Each row's enemy name is parsed into an EnemieType, and
 * its numeric columns are copied into a new EnemieName. Columns read through int.Parse throw on
 * text that is not an integer. If anything throws partway, the rows added before it stay in the
 * table.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using System;

/// <summary>
/// A JSON row's name must spell one of these members exactly, case included, or Enum.Parse rejects
/// it.
/// </summary>
public enum EnemieType
{
    Undefined,
    Marodeur,
    Terrorist,
    Thief,
    LeadRunner,
    Gardener,
    Teamleader,
    Zaitsev,
    Alexandrov,
    Minutkin,
    Voroncov,
    Medvedev,
    Lisunov,
    Blacksmith,
    Rico,
    Castro,
    Dondoshick,
    Danker,
    Jigulin,
    Ptaha,
    Finn,
    Hedin,
    Viking,
    Yaropolk,
    Kopetun,
    Kamenz,
    Adriano,
    Randolf,
    MotherOfRats,
    Lottery,
    Hyena,
    Turtle,
    Enemies1,
    Enemies2,
    Enemies3,
    Enemies4,
    Enemies5,
    Sniper1,
    Sniper2,
    Sniper3,
    Sniper4,
    Sniper5,
    Grenadier1,
    Grenadier2,
    Grenadier3,
    Grenadier4,
    Grenadier5,
}

public class EnemieConfig
{
    /// <summary>
    /// Shared by all callers and replaced with a new dictionary on every Init call.
    /// </summary>
    public static Dictionary<EnemieType, EnemieName> Enemies;

    public void Init(string param)
    {
        Enemies = new Dictionary<EnemieType, EnemieName>();
        var N = JSON.Parse(param);
        // Reads at most one row per EnemieType member, each row naming its own type.
        for (int i = 0; i < Enum.GetNames(typeof(EnemieType)).Length; i++)
        {
            string name;
            // Any exception while reading a row's name ends the loop, so later rows are skipped
            // and earlier ones stay.
            try
            {
                name = (string) N[i][BasicParams.EnemyName];
            }

            catch
            {
                break;
            }

            var damageString = (string)N[i][BasicParams.DamageEnemy];
            var damage = int.Parse(damageString);

            var healthString = (string)N[i][BasicParams.Health];
            var health = int.Parse(healthString);

            var shootTimeString = (string)N[i][BasicParams.ShootTime];
            var shootTime = int.Parse(shootTimeString);

            var shootAmmoTimeString = (string) N[i][BasicParams.ShootAmmoTime];
            var shootAmmoTime = int.Parse(shootAmmoTimeString);
            // Scales the integer by 1/1000 into the float stored as ShootAmmoTime, so 1500 becomes
            // 1.5f.
            float shootAmmoSeconds = shootAmmoTime/1000f;

            var armorString = (string)N[i][BasicParams.Armor];
            var armor = int.Parse(armorString);

            var aggroString = (string)N[i][BasicParams.EnemyAggr];
            var aggro = int.Parse(aggroString);

            var shootsString = (string)N[i][BasicParams.EnemyShoots];
            var shoots = int.Parse(shootsString);

           var activityString = (string)N[i][BasicParams.EnemyActivity];
           var activity = int.Parse(activityString);

           var crosshairString = (string)N[i][BasicParams.Crosshair];
           var crosshair = int.Parse(crosshairString);

           var behaviorString = (string)N[i][BasicParams.EnemyBehaviour];
           var behavior = int.Parse(behaviorString);

            var dropString = (string)N[i][BasicParams.EnemyMoney];
            var drop = int.Parse(dropString);

            var pointsString = (string)N[i][BasicParams.EnemyPoint];
            var points = int.Parse(pointsString);

            var typeString = (string)N[i][BasicParams.EnemyMoneyType];
            var type = int.Parse(typeString);

            // These four columns are read by literal key names through SimpleJSON's AsInt, not
            // through the BasicParams keys and int.Parse used above.
            var vuln = N[i]["level_enemy_attention_2"].AsInt;
            var dropFuel = N[i]["enemy_fuel"].AsInt;
            var dropChanceFuel = N[i]["enemy_chance_fuel"].AsInt;
            var dropChance = N[i]["enemy_chance_m"].AsInt;

            var enemy = new EnemieName
                             {
                                 VulnerableChance = vuln,
                                 Damage = damage,
                                 Health = health,
                                 ShootTime = shootTime,
                                 ShootAmmoTime = shootAmmoSeconds,
                                 Behaviour = behavior,
                                 Armor = armor,
                                 Agro = aggro,
                                 Activity = activity,
                                 CroshairTime = crosshair,
                                 Shots = shoots,
                                 Money = drop,
                                 MoneyType = type,
                                 Points = points,
                                 FuelDropped = dropFuel,
                                 FuelDropChance = dropChanceFuel,
                                 MoneyChance = dropChance
                             };

            // Add throws if two rows name the same type, and Enum.Parse throws if a name matches
            // no EnemieType member.
            Enemies.Add((EnemieType)Enum.Parse(typeof(EnemieType),name),enemy);
        }

    }
}
