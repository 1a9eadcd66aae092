/*
 * Spawns a level's enemies and bonus boxes at scene spawn points, wave by wave, from the static
 * LevelController.Level table. Start copies that level's per-wave lists (count, type id, wait
 * flag, position type, spawn time) and limits; a current level of 999 runs as the tutorial using
 * level 31's data. Each unpaused frame, Update counts down the boss timer, places a box when a
 * pending wave of position type 3 exists and CanSpounBox allows, and calls ActivateEnemie while
 * CanActivation is set, waves remain and no wave is waiting to be cleared. Enemies is decremented
 * in place as the remaining count per wave. Nothing in this class turns CanActivation or
 * CanSpounBox back on after Start, or clears WaitToKillWavel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EnemiesSpounController : MonoBehaviour {

    /// <summary>
    /// Set in Start; CheckWin reads Enemies through it.
    /// </summary>
    public static EnemiesSpounController Instance;
	/// <summary>
	/// Regular spawn points; the tutorial picks indices 8, 9 and 4, so it needs at least ten
	/// entries.
	/// </summary>
	public SpounPosition[] spouwn;
    public SpounPosition[] spouwnBonus;

    /// <summary>
    /// Spawn time of the current wave, handed to ActivationPosition; _spounTime receives a copy
    /// after each attempt.
    /// </summary>
    public float SpounTime;
    public float _spounTime;

    int hardLevel;

    public bool TutorialComplet;

    /// <summary>
    /// Caps the total number of enemies placed in the level, compared against SpounCurr.
    /// </summary>
    private int _spawnLimit;

    [SerializeField]
    private int _spounLimitBonus;

    public int SpounCurr;

    /// <summary>
    /// Seconds left until bossSpawn is set.
    /// </summary>
    public float SpounBoss;

    [SerializeField]
    List<int> EnemieSpounTime;
    public List<int> Enemies;
    public List<int> NextEnemieWait;
    public List<int> EnemiesTypeID;
    public List<int> NeedWaitNext;

    /// <summary>
    /// Per wave: 1 places regular enemies, 3 marks a box wave; any other value makes ActivateEnemie
    /// skip the wave.
    /// </summary>
    [SerializeField]
    List<int> SpounPositionType;

    [SerializeField]
    int currWave;

    /// <summary>
    /// Boxes placed so far, compared with _spounLimitBonus.
    /// </summary>
    [SerializeField]
    private int _spounBox;

    public int spounBox
    {
        get { return _spounBox; }
        set { _spounBox = value; }
    }

    bool bossSpawn;
    public bool CanSpounBox = true;
    public bool CanActivation
    {
        get { return _canActive; }
        set { _canActive = value; }
    }
    [SerializeField]
    private bool _canActive;

    /// <summary>
    /// The wave ActivateBoxNew draws from, set by ActivateEnemie one ahead of currWave.
    /// </summary>
    [SerializeField]
    private int boxCurrWave;

    bool needSpawnBox;
    bool needCheck = true;

    bool isTutorial;

    void Start () {
        Instance = this;
        CanActivation = true;
        CanSpounBox = true;
        int currlevel = PlayerInfo.Instance.CurrLevel;

        if (currlevel == 999)
        {
            isTutorial = true;
            currlevel = 31;
        }

        // These lists are assigned by reference, so decrementing Enemies also changes the list
        // held in LevelController.Level.
        Enemies = LevelController.Level[currlevel].EnemieLength;
        currWave = 0;
        NextEnemieWait = LevelController.Level[currlevel].NeedWaitNext;
        EnemiesTypeID = LevelController.Level[currlevel].TypeId;
        SpounPositionType = LevelController.Level[currlevel].SpounType;
        EnemieSpounTime = LevelController.Level[currlevel].SpounTime;
        // Requires at least one wave in the level's data.
        SpounTime = EnemieSpounTime[currWave];
        _spounTime = SpounTime;
        _spawnLimit = LevelController.Level[currlevel].SpounLimitEnemie;
        _spounLimitBonus = LevelController.Level[currlevel].SpounLimitBox;
        SpounBoss = LevelController.Level[currlevel].SpounBoss;
    }

    /// <summary>
    /// Builds a new LevelController from the "levelConfig" string in PlayerPrefs and calls Init on
    /// it.
    /// </summary>
    void OnDestroy()
    {
        string levelConfig = PlayerPrefs.GetString("levelConfig");

        LevelController LData = new LevelController();
        LData.Init(levelConfig);

    }

    /// <summary>
    /// Tries to place one enemy of the current wave at a random point (Random.Range excludes
    /// spouwn.Length); a point counts as free when it is neither activated nor running its
    /// activation timer.
    /// </summary>
    void ActivateType1()
    {

        // _spawnLimit caps the total number of enemies placed across the whole level, since
        // SpounCurr is never decreased here.
        if (SpounCurr < _spawnLimit)
        {
            int spawnIndex = UnityEngine.Random.Range(0, spouwn.Length);

            // Tutorial steps override the random point, checked in this order.
            if (isTutorial && TutorialBehaviour.Instance.isTutorial)
            {
                if (TutorialBehaviour.Instance.firstEnemie)
                {
                    spawnIndex = 8;
                }
                else if (TutorialBehaviour.Instance.firstAngry) {
                    spawnIndex = 9;
                }
                else if (TutorialBehaviour.Instance.firstInvurable)
                {
                    spawnIndex = 9;
                }
				else if (TutorialBehaviour.Instance.firstHide)
				{
					spawnIndex = 4;
				}
            }

            
			if (!spouwn[spawnIndex].isActivated && !spouwn[spawnIndex].activationTimer)
			{
				// Type ids above 20 are kept off points marked NotGrenader; nothing is placed this
				// call, but the wave-end check below still runs.
				if (EnemiesTypeID[currWave] > 20 && spouwn[spawnIndex].NotGrenader)
				{

				}
				else
				{
					if (Enemies[currWave] > 0)
					{
						Enemies[currWave]--;
						SpounTime = EnemieSpounTime[currWave];
						SpounCurr++;
						spouwn[spawnIndex].ActivationPosition(SpounTime, EnemiesTypeID[currWave], SpounPositionType[currWave]);
						// Blocks further placements from Update until something sets CanActivation
						// again.
						CanActivation = false;

						// Wait flag 2 registers the point's object in LevelLogic.NeedKIllObject.
						if (NextEnemieWait[currWave] == 2)
						{
							LevelLogic.Instance.NeedKIllObject.Add(spouwn[spawnIndex].gameObject);
						}
					}
				}
			}
			else
			{
				// The fallback loop keeps testing the same point spawnIndex, so it places nothing
				// new unless that point's state changed.
				for (int i = 0; i < spouwn.Length; i++)
				{
					if (!spouwn[spawnIndex].isActivated && !spouwn[spawnIndex].activationTimer)
					{
                        if (EnemiesTypeID[currWave] > 20 && spouwn[spawnIndex].NotGrenader)
                        {
                            continue;
                        }

						if (Enemies[currWave] > 0)
						{
							Enemies[currWave]--;
							SpounCurr++;

							spouwn[spawnIndex].ActivationPosition(SpounTime, EnemiesTypeID[currWave], SpounPositionType[currWave]);
							CanActivation = false;

							if (NextEnemieWait[currWave] == 2)
							{
								LevelLogic.Instance.NeedKIllObject.Add(spouwn[spawnIndex].gameObject);
							}
						}
					}
				}
			}

            // When the wave's count reaches zero the next wave becomes current; with wait flag 2,
            // WaitToKillWavel also stops Update from spawning further.
            if (Enemies[currWave] <= 0)
            {
                if (NextEnemieWait[currWave] == 2)
                {
                    WaitToKillWavel = true;
                }

                currWave++;
            }
            _spounTime = SpounTime;
        }
    }

    public bool WaitToKillWavel;

    void ActivateBox()
    {
        if (Enemies[currWave + 1] > 0 && SpounPositionType[currWave + 1] == 3 && (spounBox < _spounLimitBonus))
        {

            int spawnIndex = UnityEngine.Random.Range(0, spouwnBonus.Length);

            if (!spouwnBonus[spawnIndex].isActivated)
            {
                Enemies[currWave + 1]--;

                float CurTime = EnemieSpounTime[currWave + 1];

                spouwnBonus[spawnIndex].ActivationPosition(CurTime, EnemiesTypeID[currWave + 1], SpounPositionType[currWave + 1]);
                spounBox++;
            }
            else
            {
                for (int i = 0; i < spouwnBonus.Length; i++)
                {
                    if (!spouwnBonus[spawnIndex].isActivated)
                    {
                        Enemies[currWave + 1]--;
                        SpounCurr++;
                        CanActivation = false;
                        float CurTime = EnemieSpounTime[currWave + 1];



                        spouwnBonus[spawnIndex].ActivationPosition(CurTime, EnemiesTypeID[currWave + 1], SpounPositionType[currWave + 1]);
                        spounBox++;

                        break;
                    }
                }
            }

            if (Enemies[currWave + 1] <= 0)
            {

            }

        }
    }

    /// <summary>
    /// Places one box from boxCurrWave at a random bonus point while that wave still has a count,
    /// is of type 3 and the box limit is not reached, then clears CanSpounBox.
    /// </summary>
    void ActivateBoxNew()
    {
        if (Enemies[boxCurrWave] > 0 && SpounPositionType[boxCurrWave] == 3 && (spounBox < _spounLimitBonus))
        {

            int spawnIndex = UnityEngine.Random.Range(0, spouwnBonus.Length);

            if (!spouwnBonus[spawnIndex].isActivated)
            {
                Enemies[boxCurrWave]--;

                float CurTime = EnemieSpounTime[boxCurrWave];

                spouwnBonus[spawnIndex].ActivationPosition(CurTime, EnemiesTypeID[boxCurrWave], SpounPositionType[boxCurrWave]);
                spounBox++;
                CanSpounBox = false;
            }
            else
            {
                for (int i = 0; i < spouwnBonus.Length; i++)
                {
                    if (!spouwnBonus[spawnIndex].isActivated)
                    {
                        Enemies[boxCurrWave]--;
                        // This fallback placement also raises SpounCurr and clears CanActivation,
                        // which the first branch does not do.
                        SpounCurr++;
                        CanActivation = false;
                        float CurTime = EnemieSpounTime[boxCurrWave];

                        spouwnBonus[spawnIndex].ActivationPosition(CurTime, EnemiesTypeID[boxCurrWave], SpounPositionType[boxCurrWave]);
                        spounBox++;
                        CanSpounBox = false;
                        return;
                    }
                }
            }

            // Reached after the first branch or when the fallback places nothing; an empty box
            // wave stops further box attempts.
            if (Enemies[boxCurrWave] <= 0)
            {
                needSpawnBox = false;
            }
        }
    }

    /// <summary>
    /// Exceptions from ActivateType1 are logged, not rethrown, so a failed placement leaves
    /// CanActivation set and is retried next frame.
    /// </summary>
    void ActivateEnemie()
    {
        if (!LevelLogic.Instance.isPause)
        {
                if (SpounPositionType[currWave] == 1)
                {
                    try
                    {
                        ActivateType1();
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError(ex.ToString());
                    }
                }
                else
                {
                    // A wave whose type is not 1 is skipped whole, without spawning.
                    currWave++;
                }


            try
            {
                // Looks one wave ahead; an index past the last wave throws
                // ArgumentOutOfRangeException, which is caught and logged.
                if (SpounPositionType[currWave + 1] == 3)
                {
                    needSpawnBox = true;
                    boxCurrWave = currWave + 1;
                }
            }
            catch
            {
                Debug.LogError("Next Wave is NULL");
            }
        }

    }

    void CheckWin()
    {
        if (LevelLogic.Instance.activeEnemies.Count == 0)
        {
            int length = Instance.Enemies.Count;
            int emptyWaves = 0;
            for (int j = 0; j < length; j++)
            {
                if (Instance.Enemies[j] == 0)
                {
                    emptyWaves++;
                }

                if (emptyWaves == length)
                {
                    int pointCount = spouwn.Length;
                    int z = 0;
                    for (; z < pointCount; z++)
                    {
                        if (spouwn[z].activationTimer == true || spouwn[z].isActivated == true || spouwn[z].isPreActive == true)
                        {
                            return;
                        }
                    }

                    // Win
                    Debug.Log("Check");
                    LevelLogic.Instance.CompletLevelBug();
                    return;
                }

            }
        }
    }

    
    void Update() {
        if (!LevelLogic.Instance.isPause)
        {
            
            


            // Counts down in scaled time only while unpaused; bossSpawn is set once and stays set.
            if (!bossSpawn)
            {
                SpounBoss -= Time.deltaTime;
                if (SpounBoss <= 0)
                {
                    bossSpawn = true;
                }
            }

            if (needSpawnBox && CanSpounBox)
            {
                ActivateBoxNew();
            }

            // currWave reaching Enemies.Count ends regular spawning.
            if (CanActivation && currWave < Enemies.Count && !WaitToKillWavel)
            {
                ActivateEnemie();
            }
        }
    }
}
