using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Builds per-level wave lists; each wave adds one entry to each parallel list at the same index.
/// </summary>
public class LevelController
{
	public static Dictionary<int, LevelsConfig> Level;
	
	public void Init(string param)
	{
		Level = new Dictionary<int, LevelsConfig>();
		var N = JSON.Parse(param);
	    // Levels 0 through 31 inclusive are always added, even when a level has no waves.
	    for (int i = 0; i <= 31; i++)
	    {
	        var lvl = new LevelsConfig();
            lvl.EnemieLength = new List<int>();
	        lvl.NeedWaitNext = new List<int>();
	        lvl.TypeId = new List<int>();
	        lvl.SpounTime = new List<int>();
	        lvl.SpounType = new List<int>();

	        for (int j = 0; j < 31; j++)
	        {
	            // The first missing wave ends that level; at most 31 waves are read.
	            if (N["Level" + i][j] == null)
	            {
	                break;
	            }

	            var enemieNumberString = (string)N["Level" + i][j][BasicParams.EnemieNumber];
	            var enemieNumber = int.Parse(enemieNumberString);

	            var nexWaveString = N["Level" + i][j][BasicParams.NextWave].AsInt;

	            var enemieIdString = (string)N["Level" + i][j][BasicParams.EnemieId];
	            var enemieId = int.Parse(enemieIdString);

                // LevelsParam is zero-based while levels start at 1, so Level1 uses
                // LevelsParam[0].
                int num = i - 1;

	            // These limits are the same for every wave of a level but are reassigned on each
	            // wave.
	            var spounLimitEnemieString = (string)N["LevelsParam"][num][BasicParams.LevelLimit];
	            var spounLimitEnemie = int.Parse(spounLimitEnemieString);

	            var spounLimitBoxString = (string)N["LevelsParam"][num][BasicParams.LevelLimit2];
	            var spounLimitBox = int.Parse(spounLimitBoxString);

	            var bossString = (string)N["LevelsParam"][num][BasicParams.LevelLimit3];
	            var boss = int.Parse(bossString);

	            var spounTimeString = (string)N["Level" + i][j][BasicParams.SpounTime];
	            var spounTime = int.Parse(spounTimeString);

	            var spounTypeString = (string)N["Level" + i][j][BasicParams.SpounType];
	            var spounType = int.Parse(spounTypeString);

	            lvl.SpounLimitBox = spounLimitBox;
	            lvl.SpounLimitBoss = boss;
	            lvl.SpounType.Add(spounType);
	            lvl.EnemieLength.Add(enemieNumber);
	            lvl.NeedWaitNext.Add(nexWaveString);
	            lvl.TypeId.Add(enemieId);
	            lvl.SpounTime.Add(spounTime);
	            lvl.SpounLimitEnemie = spounLimitEnemie;
	        }
            Level.Add(i,lvl);
	    }
	}
}
