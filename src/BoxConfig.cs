/*
 * Builds the static Bonuses table from the JSON "Bonuses" array, mapping its first ten entries in
 * order to BonusType.Type1 through Type10. Name, timer, life and bonus values come from keys named
 * in BasicParams, and enemy_points is read directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public enum BonusType
{
    Type1,
    Type2,
    Type3,
    Type4,
    Type5,
    Type6,
    Type7,
    Type8,
    Type9,
    Type10,
}

public class BoxConfig
{
    public static Dictionary<BonusType, BoxType> Bonuses;

    public void Init(string param)
    {
        Bonuses = new Dictionary<BonusType, BoxType>();
        JSONNode data = JSON.Parse(param);
        // Ten passes, one for each BonusType member. Index i becomes the box Id.
        for (int i = 0; i < 10; i++)
        {
            BoxType bonus = new BoxType();
            // The name is BasicParams.BoxType followed by i + 1, so i = 0 gives suffix 1.
            // Enum.Parse below throws if that string does not name a BonusType member.
            string typeName = BasicParams.BoxType + (i + 1);
            string boxName = (data["Bonuses"][i][BasicParams.BoxName]);
            string time = data["Bonuses"][i][BasicParams.BoxTime];
            // Int32.Parse throws on a non-numeric value, and since Bonuses was created first, the
            // table is left partly filled.
            int timeInt = Int32.Parse(time);
            string life = data["Bonuses"][i][BasicParams.BoxLife];
            int lifeInt = Int32.Parse(life);
            string bon = data["Bonuses"][i][BasicParams.BoxBonus];
            int bonInt = Int32.Parse(bon);

            // enemy_points uses AsInt rather than Int32.Parse.
            var pts = data["Bonuses"][i]["enemy_points"].AsInt;

            bonus.Health = lifeInt;
            bonus.Name = boxName;
            bonus.Timer = timeInt;
            bonus.BonusType = bonInt;
            bonus.Id = i;
            bonus.Points = pts;
            Bonuses.Add((BonusType)Enum.Parse(typeof(BonusType), typeName), bonus);
        }
    }
}

public class BoxType
{
    public int Id;
    public string Name;
    public int Timer;
    public int Health;
    public int BonusType;
    public int Points;
}
