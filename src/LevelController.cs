/*
 * Builds the static Level table of spawn waves for level numbers 0 through 31 from one JSON
 * object. Each key "Level" plus the number holds wave rows. These are read until a row compares
 * equal to null or 31 rows are done. Every row appends one entry to each parallel list in
 * LevelsConfig, and the level's spawn limits come from the LevelsParam array.
 */
using System.Collections.Generic;
using SimpleJSON;

public class LevelController
{
	public static Dictionary<int, LevelsConfig> Level;
	
	public void Init(string param)
	{
		Level = new Dictionary<int, LevelsConfig>();
		var N = JSON.Parse(param);
	    for (int i = 0; i <= 31; i++)
	    {
	        var lvl = new LevelsConfig();
            lvl.EnemieLength = new List<int>();
	        lvl.NeedWaitNext = new List<int>();
	        lvl.TypeId = new List<int>();
	        lvl.SpounTime = new List<int>();
	        lvl.SpounType = new List<int>();

	        // Each iteration appends to all five lists, so index j refers to the same wave in
	        // every list.
	        for (int j = 0; j < 31; j++)
	        {
	            if (N["Level" + i][j] == null)
	            {
	                break;
	            }

	            var enemyNumberString = (string)N["Level" + i][j][BasicParams.EnemyNumber];
	            var enemyNumber = int.Parse(enemyNumberString);

	            var nextWave = N["Level" + i][j][BasicParams.NextWave].AsInt;

	            var enemyIdString = (string)N["Level" + i][j][BasicParams.EnemyId];
	            var enemyId = int.Parse(enemyIdString);

                // Level i takes its limits from LevelsParam row i - 1, so Level1 uses row 0. The
                // same row is re-read on every wave and rewrites the same three limits.
                int paramIndex = i - 1;

	            var spawnLimitEnemyString = (string)N["LevelsParam"][paramIndex][BasicParams.LevelLimit];
	            var spawnLimitEnemy = int.Parse(spawnLimitEnemyString);

	            var spawnLimitBoxString = (string)N["LevelsParam"][paramIndex][BasicParams.LevelLimit2];
	            var spawnLimitBox = int.Parse(spawnLimitBoxString);

	            var bossString = (string)N["LevelsParam"][paramIndex][BasicParams.LevelLimit3];
	            var boss = int.Parse(bossString);

	            var spawnTimeString = (string)N["Level" + i][j][BasicParams.SpawnTime];
	            var spawnTime = int.Parse(spawnTimeString);

	            var spawnTypeString = (string)N["Level" + i][j][BasicParams.SpawnType];
	            var spawnType = int.Parse(spawnTypeString);

	            lvl.SpounLimitBox = spawnLimitBox;
	            lvl.SpounLimitBoss = boss;
	            lvl.SpounType.Add(spawnType);
	            lvl.EnemieLength.Add(enemyNumber);
	            lvl.NeedWaitNext.Add(nextWave);
	            lvl.TypeId.Add(enemyId);
	            lvl.SpounTime.Add(spawnTime);
	            lvl.SpounLimitEnemie = spawnLimitEnemy;
	        }
            // A level with no wave rows is still added, with empty lists and zero limits.
            Level.Add(i,lvl);
	    }
	}
}
