/*
 * Spawn data for one level: per-wave lists sharing one index, plus limits.
 */
using System.Collections.Generic;

public class LevelsConfig 
{
	public int SpounLimitEnemie;
	public int SpounLimitBox;
	public int SpounLimitBoss;
	public int SpounBoss;
	public List<int> SpounType;
	public List<int> SpounTime;
	public List<int> EnemieLength;
	public List<int> NeedWaitNext;
	public List<int> TypeId;
}
