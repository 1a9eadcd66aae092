/*
 * Runs one level: it derives the kill target from level data, tracks kills to drive the progress
 * bar, combo streaks and completion, forwards touches as raycast hits, and runs the air-strike
 * skill. Other code reaches it through the static Instance set in Awake and raises KillCurr; each
 * raise updates the bar and the streak, and Update starts Complete once KillCurr reaches
 * NeedToKill. Air strikes read ammo and damage for the player's skill level and, after a
 * two-second timer, damage everything in AirTargets. Bonus flags whose stored timers have run out
 * are cleared in Awake.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable
public class LevelLogic : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the latest LevelLogic to wake.
    /// </summary>
    public static LevelLogic Instance = null;


    public BonusSpounController SpounBonus;

    public UILabel SeriesText;
    public UIEventListener LevelProgressButton;
    public UILabel ProgressLabel;
    public List<GameObject> NeedKIllObject;
    public UIProgressBar LevelProgres;

    /// <summary>
    /// Sum of the level's enemy counts, set in Start; also the divisor for the progress bar.
    /// </summary>
    public float NeedToKill = 0;

    /// <summary>
    /// Kills in the current streak; reset when a kill comes 10 or more unpaused seconds after the
    /// previous one.
    /// </summary>
    private int _seriesKill;

    private float _killCurr;
    /// <summary>
    /// Every assignment counts as one streak kill, whatever the value, and moves the bar to
    /// KillCurr / NeedToKill, e.g. 6 of 24 gives 0.25.
    /// </summary>
    public float KillCurr
    {
        get
        {
            return _killCurr;
        }
        set
        {
            _killCurr = value;
            LevelProgres.value = _killCurr / NeedToKill;
            CalculateSeries();
        }
    }

    #region option
    public bool isPause = true;

    public bool IsOptionActive = false;

    /// <summary>
    /// Unpaused seconds since the last KillCurr assignment; Update adds deltaTime and
    /// CalculateSeries zeroes it.
    /// </summary>
    [SerializeField] private float _timer = 0;
    #endregion

    #region AirStrike
    public bool isAirStrike = false;

    public int AirStrikeAmmo = 0;

    /// <summary>
    /// AirStriceTimer iterates this as SpounPosition, so each entry must be one or the cast throws.
    /// </summary>
    public List<IEnemie> AirTargets;

    #endregion

    #region wincondition 
    public bool isWin = false;

    public bool TestWin = false;

    bool isProgressShow = false;

    #endregion

    #region DirectEnemieDetect
    /// <summary>
    /// Created empty in Start; NewAirStriceLogick returns false while it is empty.
    /// </summary>
    public List<SpounPosition> activeEnemies;
    #endregion

    #region LifeCircle

    void Awake()
    {
        System.GC.Collect();

        Instance = this;
        isPause = true;

        CheckTimer();
    }

    void Start()
    {
        activeEnemies = new List<SpounPosition>();
        AirTargets = new List<IEnemie>();

        // timeScale is global and survives scene loads, so a pause left from a previous level is
        // undone here.
        Time.timeScale = 1;

        var levelId = PlayerInfo.Instance.CurrLevel;
        // Level 999 reads its enemy data from entry 31.
        if (levelId == 999)
        {
            levelId = 31;
        }

        var levelEnemies = LevelController.Level[levelId].EnemieLength;
        var spawnTypes = LevelController.Level[levelId].SpounType;
        int count = 0;
        // Waves whose spawn type is 3 are left out, e.g. lengths 5, 3, 4 with types 1, 3, 2 give
        // NeedToKill 9. If the sum is 0, Update starts completion on its first frame.
        for (int i = 0; i < levelEnemies.Count; i++)
        {
            var current = spawnTypes[i];
            if (current != 3)
            {
                count += levelEnemies[i];
            }
        }
        NeedToKill = count;

        // Replaces any inspector value with the label tagged SeriesKIll and hides it until a combo
        // shows.
        SeriesText = GameObject.FindGameObjectWithTag("SeriesKIll").GetComponent<UILabel>();
        SeriesText.gameObject.SetActive(false);

        AudioManager.Instance.PlayLoop(AudioTags.level_bg);
    }

    #endregion

    #region Timer

    void CheckTimer()
    {
        foreach (GameBonusEnum bonus in System.Enum.GetValues(typeof(GameBonusEnum)))
        {

            DateTime timer = PlayerInfo.Instance.GameBonusTimers[(int)bonus];

            // A stored time equal to the epoch converted to UTC counts as never set and clears the
            // bonus.
            if (timer - new DateTime(0).ToUniversalTime() == TimeSpan.FromMinutes(0))
            {
                ResetTimer(bonus);
            }

            double dt = TimeSpan.FromTicks((DateTime.Now.ToUniversalTime() - new DateTime(0).ToUniversalTime()).Ticks).TotalMinutes;

            double timerDouble = TimeSpan.FromTicks((timer - new DateTime(0).ToUniversalTime()).Ticks).TotalMinutes;
            // Minutes left on the bonus: a timer 30 minutes ahead leaves 30 and the bonus stays;
            // one 5 minutes past gives -5 and it is cleared.
            double ost = timerDouble - dt;
            if (ost <= 0)
            {
                ResetTimer(bonus);
            }
        }
    }

    void ResetTimer(GameBonusEnum bonus)
    {
        // Bonus0 to Bonus2 map to the GameBonus1 to GameBonus3 flags; other values change nothing.
        if (bonus == GameBonusEnum.Bonus0)
        {
            PlayerInfo.Instance.GameBonus1Activate = false;

        }
        else if (bonus == GameBonusEnum.Bonus1)
        {
            PlayerInfo.Instance.GameBonus2Activate = false;
        }
        else if (bonus == GameBonusEnum.Bonus2)
        {
            PlayerInfo.Instance.GameBonus3Activate = false;
        }
    }

    #endregion

    #region Progress

    void ProgressShow(GameObject go)
    {
        Debug.Log("Show");
        // Toggles the debug label; Update fills it only while it is shown.
        if (!isProgressShow)
        {
            isProgressShow = true;
            ProgressLabel.gameObject.SetActive(true);
            return;
        }

        isProgressShow = false;
        ProgressLabel.gameObject.SetActive(false);

    }

    #endregion

    #region AirStricke
    public bool NewAirStriceLogick()
    {
        // Ammo comes from the skill's Ammo table indexed by the player's skill level.
        int skillId = BasicParams.SkillTypeToInt(SkillType.AirStrike);
        int skillLevel = PlayerInfo.Instance.Skills[skillId];
        int value = SkillConfig.Skills[SkillType.AirStrike].Ammo[skillLevel];
        AirStrikeAmmo = value;

        if (activeEnemies.Count == 0)
        {
            Debug.Log("AirTArget Cout Null");
            return false;
        }

        PlayerController.Instance.AirStriceAnim();
        // Calls AirStrikeBehaviour on each active enemy that still exists (Unity's bool check is
        // false for destroyed objects) and isn't a bonus, while AirStrikeAmmo is above 0.
        for (int i = 0; i < activeEnemies.Count; i++)
        {
            Debug.Log(AirStrikeAmmo + " / " + value);
            if (AirStrikeAmmo > 0)
            {
                if (activeEnemies[i])
                {
                    if (!activeEnemies[i].isBonus)
                    {
                        activeEnemies[i].AirStrikeBehaviour();
                    }
                }
            }
        }

        // Started by name; damage lands two seconds later, while true is returned at once.
        StartCoroutine("AirStriceTimer");
        return true;
    }

    public void AirStriceActivate()
    {
        int skillId = BasicParams.SkillTypeToInt(SkillType.AirStrike);
        int skillLevel = PlayerInfo.Instance.Skills[skillId];
        int value = SkillConfig.Skills[SkillType.AirStrike].Ammo[skillLevel];

        PlayerController.Instance.AirStriceAnim();

        AirStrikeAmmo = value;
        isAirStrike = true;
        StartCoroutine("AirStriceTimer");
        // The deactivator clears isAirStrike after 0.02 s, well before the timer clears it again
        // at 2 s.
        StartCoroutine("AirStriceDeactivator");
    }

    public void PlayerDeath()
    {
        // StopAirStricke stops every coroutine on this component, including a pending Complete,
        // then hides each target's AirStricke object; AirTargets itself is kept.
        StopCoroutine(AirStriceTimer());
        StopAirStricke();
    }

    private IEnumerator AirStriceDeactivator() { yield return new WaitForSeconds(.02f); isAirStrike = false; }

    private IEnumerator AirStriceTimer()
    {
        AudioManager.Instance.PlaySound(27);

        yield return new WaitForSeconds(2f);

        isAirStrike = false;

        AudioManager.Instance.PlaySound(26);
        AirStrikeAmmo = 0;
        // Damage is read after the wait, so it uses the skill level at that moment.
        int skillId = BasicParams.SkillTypeToInt(SkillType.AirStrike);
        int skillLevel = PlayerInfo.Instance.Skills[skillId];
        int value = SkillConfig.Skills[SkillType.AirStrike].Damage[skillLevel];

        foreach (SpounPosition pos in AirTargets)
        {
            pos.Damage(value, false);
        }
        // Each target is damaged once, then the list is emptied so the next strike starts fresh.
        AirTargets.Clear();
    }

    IEnumerator SerierLabelDeactivate()
    {
        yield return new WaitForSeconds(1f);
    }
    #endregion


    #region Stats
    void CalculateSeries()
    {
        // A kill within 10 s of the previous one extends the streak; milestones 5, 10, 20, 30 and
        // 50 add 50, 120, 260, 420 and 750 to comboAll and show the label. Kills 3 s apart add 50
        // on the fifth.
        if (_timer < 10)
        {
            _seriesKill += 1;
            if (_seriesKill == 5)
            {
                UiController.Instance.comboAll += 50;
                SeriesText.gameObject.SetActive(true);
                SeriesText.text = "Combo " + _seriesKill.ToString();
                StartCoroutine("SerierLabelDeactivate");
            }
            else if (_seriesKill == 10)
            {
                UiController.Instance.comboAll += 120;
                SeriesText.gameObject.SetActive(true);
                SeriesText.text = "Combo " + _seriesKill.ToString();
                StartCoroutine("SerierLabelDeactivate");
            }
            else if (_seriesKill == 20)
            {
                UiController.Instance.comboAll += 260;
                SeriesText.gameObject.SetActive(true);
                SeriesText.text = "Combo " + _seriesKill.ToString();
                StartCoroutine("SerierLabelDeactivate");
            }
            else if (_seriesKill == 30)
            {
                UiController.Instance.comboAll += 420;
                SeriesText.gameObject.SetActive(true);
                SeriesText.text = "Combo " + _seriesKill.ToString();
                StartCoroutine("SerierLabelDeactivate");
            }
            else if (_seriesKill == 50)
            {
                UiController.Instance.comboAll += 750;
                SeriesText.gameObject.SetActive(true);
                SeriesText.text = "Combo " + _seriesKill.ToString();
                StartCoroutine("SerierLabelDeactivate");
            }
        }
        else
        {
            // A slow kill sets the streak to 0, not 1, so the next quick kill counts as the first.
            _seriesKill = 0;
        }
        // Every call restarts the gap timer, slow kill or not.
        _timer = 0;
    }
    #endregion

    public void StopAirStricke()
    {
        // This also stops Complete and any other coroutine running on this component.
        StopAllCoroutines();

        foreach (SpounPosition pos in AirTargets)
        {
            pos.AirStricke.SetActive(false);
        }
    }

    public void CompletLevelBug()
    {
        // Marks the target as reached, which also counts one streak kill, and schedules
        // completion.
        KillCurr = NeedToKill;
        StartCoroutine(Complete());
    }

    IEnumerator Complete()
    {
        yield return new WaitForSeconds(.1f); ;
        // isWin is set only after the wait, so Update may start several Complete runs. The first
        // one to finish stops the rest.
        StopAllCoroutines();

        // Pausing stops touch handling and the streak timer, and isWin keeps Update from starting
        // Complete again.
        isPause = true;
        isWin = true;
        UiController.Instance.LevelComplet();
    }

    void CheckWin()
    {
        // Completion is forced only when every wave count is 0 and no spawner is activating or
        // activated; an empty Enemies list never completes.
        var length = EnemiesSpounController.Instance.Enemies.Count;
        int emptyWaves = 0;
        for (int i = 0; i < length; i++)
        {
            if (EnemiesSpounController.Instance.Enemies[i] == 0)
            {
                emptyWaves++;
            }
            if (emptyWaves == length)
            {
                var count = EnemiesSpounController.Instance.spouwn.Length;
                for (int j = 0; j < count; j++)
                {
                    if (EnemiesSpounController.Instance.spouwn[j].activationTimer || EnemiesSpounController.Instance.spouwn[j].isActivated)
                    {
                        return;
                    }
                }

                KillCurr = NeedToKill;
                StartCoroutine(Complete());
            }
        }
    }


    void Update()
    {
        if (!isPause)
        {

            // Only the first touch is used: it is cast from the main camera into 2D colliders and
            // the hit object gets OnRaycastHit.
            if (Input.touchCount > 0)
            {
                var cam = Camera.main;
                var touch = Input.GetTouch(0);

                var ray = cam.ScreenPointToRay(touch.position);
                var hit = Physics2D.GetRayIntersection(ray);

                if (hit.collider)
                {
                    // In level 999 hits go through only while the tutorial allows shooting;
                    // elsewhere only while time isn't frozen.
                    if (PlayerInfo.Instance.CurrLevel == 999)
                    {
                        if (TutorialBehaviour.Instance.canShoot)
                        {
                            hit.collider.gameObject.SendMessage("OnRaycastHit");
                        }
                    }
                    else
                    {
                        if (Time.timeScale != 0)
                        {
                            hit.collider.gameObject.SendMessage("OnRaycastHit");
                        }
                    }
                }


            }

            // Rebuilds the debug label every frame, one line per wave with its remaining count and
            // the kill totals.
            if (isProgressShow)
            {
                ProgressLabel.text = string.Empty;
                var waves = EnemiesSpounController.Instance.Enemies;
                for (int i = 0; i < waves.Count; i++)
                {
                    ProgressLabel.text += "\n Wave" + i + " :" + waves[i].ToString() + "\n" + "kill" + KillCurr + " / needKIll" + NeedToKill;
                }
            }

            // Inspector test switch: completes the level at once, without Complete's wait or
            // pause, then resets itself.
            if (TestWin)
            {
                UiController.Instance.LevelComplet();
                isWin = true;
                TestWin = false;
            }

            // Counts only unpaused time, so pauses don't break a streak.
            _timer += Time.deltaTime;

        }


        // Checked even while paused; only isWin, set by Complete, stops further starts.
        if (KillCurr >= NeedToKill)
        {
            if (!isWin)
                StartCoroutine(Complete());
        }
    }
}
