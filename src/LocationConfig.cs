/*
 * Builds the static Locations table from up to 40 rows of the LevelsParam array, keyed by row
 * index from 0. Each row's rewards, name, costs and bonus counts are copied into a Location. Two
 * text columns are decoded: advice becomes a single number and lock_mission becomes the CloseLevel
 * list. LevelController reads its limits for level k + 1 from this same LevelsParam index k.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using System;

public class LocationConfig
{
    public static Dictionary<int, Location> Locations;
    public void Init(string param)
    {
        Locations = new Dictionary<int, Location>();
        var N = JSON.Parse(param);
        for (int i = 0; i < 40; i++)
        {
            var loc = new Location();

            string easyPoint;
            // A throw while reading the easy reward ends the loop, and the rows already added
            // remain.
            try
            {
                easyPoint = (string) N["LevelsParam"][i]["reward_easy"];
            }

            catch (Exception)
            {
                break;
            }

            var easyP = int.Parse(easyPoint);

            var normalPoint = (string)N["LevelsParam"][i]["reward_normal"];
            var normalP = int.Parse(normalPoint);

            var hardPoint = (string)N["LevelsParam"][i]["reward_insane"];
            var hardP = int.Parse(hardPoint);

            var order = (string)N["LevelsParam"][i]["lock_mission"];

            var realPoints = N["LevelsParam"][i]["level_points"].AsInt;

            var moneyType = N["LevelsParam"][i]["level_type_reward"].AsInt;

            var label = (string)N["LevelsParam"][i]["level_name"];

            var energyNeed = N["LevelsParam"][i]["need_energy"].AsInt;

            var template = N["LevelsParam"][i]["template"].AsInt;

            var typeLevel = N["LevelsParam"][i]["level_type"].AsInt;

            var waitTime = N["LevelsParam"][i]["search_time"].AsFloat;

            var needMoney = N["LevelsParam"][i]["search_need"].AsInt;

            var bonusType = N["LevelsParam"][i]["bonus_type"].AsInt;

            var bonusValue1 = N["LevelsParam"][i]["bonus_count_1"].AsInt;

            var bonusValue2 = N["LevelsParam"][i]["bonus_count_2"].AsInt;

			var bonusValue3 = N["LevelsParam"][i]["bonus_count_3"].AsInt;

            var adviceS = (string)N["LevelsParam"][i]["advice"];
			int advice;
			// Longer advice text keeps only its first character, so "35" gives 3. Shorter text is
			// parsed whole.
			if (adviceS.Length > 1)
			{ 
				advice = int.Parse(adviceS[0].ToString());
	        }
			else
			{
				advice = int.Parse(adviceS);
			}
            // Zero is replaced by a random value from 1 to 8, because the integer Range excludes
            // its upper bound.
            if (advice == 0)
            {
                advice = UnityEngine.Random.Range(1, 9);
            }
	        List<int> closeLevels = new List<int>();
	        var orderChars = order.ToCharArray();
	        // Text longer than two characters yields numbers from the single characters at
	        // positions 0, 2 and 3, so "4,7" gives 4 and 7. All other positions are ignored.
	        if (orderChars.Length > 2)
	        {
	            for (int j = 0; j < orderChars.Length; j++)
	            {
	                if (j == 0)
	                {
	                    int firstLevel = int.Parse(orderChars[j].ToString());

	                    closeLevels.Add(firstLevel);
	                }
	                if (j == 2)
	                {
	                    int secondLevel = int.Parse(orderChars[j].ToString());

	                    closeLevels.Add(secondLevel);
	                }
	                if (j == 3)
	                {
	                    int thirdLevel = int.Parse(orderChars[j].ToString());

	                    closeLevels.Add(thirdLevel);
	                }
	            }
	        }
	        else
	        {
	            // Short text is parsed as one number, so "12" gives a list holding 12.
	            int singleLevel = int.Parse(order);

	            closeLevels.Add(singleLevel);
	        }



	        loc.Type = typeLevel;
	        loc.Template = template;
			loc.Name = label;
            loc.MoneyType = moneyType;
			loc.Points = realPoints;
			loc.EasyPoint = easyP;
			loc.HardPoint = hardP;
            loc.NormalPoint = normalP;
            loc.CloseLevel = closeLevels;
            loc.SearchTime = waitTime;
		    loc.SearchNeedMoney = needMoney;
		    loc.BonusType = bonusType;
		    loc.BonusValue1 = bonusValue1;
		    loc.BonusValue2 = bonusValue2;
	        loc.BonusValue3 = bonusValue3;
            loc.EnergyNeed = energyNeed;
            loc.Advice = advice;
            Locations.Add(i,loc);
        }
    }
}
