/*
 * Drives the player during a level. Awake loads weapon and armour stats from PlayerInfo and the
 * config dictionaries. The controller then turns taps into shots and reloads, takes incoming
 * damage from armour and then health, and runs timed skill effects. Awake must finish before
 * Start, because Start copies the loaded Health and Armor into the maxima that Reanimate and
 * ReturnPersentHealth use. Update does the per-frame work: it releases one queued damage number
 * every 0.3 s, counts down the tap cooldown after a miss shot, and finishes a reload when its
 * countdown reaches zero. Coroutines toggle flags such as UseSomeAnimation, IsAngry, IsImmortal
 * and isReanimate, which the damage and shooting methods read, and LevelLogic's isWin and isPause
 * halt Update's work.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; PlayerHealthBar reads Health and Armor through it, so it holds the most
    /// recently woken controller.
    /// </summary>
    public static PlayerController Instance;

    public ReloadGameBehaviour ReloadGame;

    /// <summary>
    /// Turned to face the target in Shoot and MissShoot; its x angle then picks the shooting
    /// animation in ShootAngle.
    /// </summary>
    public GameObject rotationPart;
    public GameObject[] missObj;
    public Animator anim;
    public Animation AnimOld;
    /// <summary>
    /// GrenaderDamage uses the first four entries as explosion effects and turns on the first
    /// inactive one.
    /// </summary>
    public GameObject[] Explosive;

    public bool CanTap = true;

    private GameObject playerObj;

    public int Health;
    /// <summary>
    /// Copied from Health in Start; Reanimate restores to it, and UseMedKit and ReturnPersentHealth
    /// measure against it.
    /// </summary>
    int healthMax;
    public int Armor;
    int armorMax;
    /// <summary>
    /// Incremented by each MissShoot that fires a round.
    /// </summary>
    int miss;
    private int _ammo;
    public int AmmoFull;

    /// <summary>
    /// True from StartReload until a finished reload or Reanimate clears it; while true,
    /// StartReload does nothing and the damage animations are skipped.
    /// </summary>
    public bool isReloaded;

    public WeaponType CurrWeapon;

    public int MaxDamage;
    public int MinDAmage;

    /// <summary>
    /// The per-level reload duration from config; reloadTimeMax below is the live countdown that
    /// StartReload sets from it and Update decrements.
    /// </summary>
    public float reloadTime;
    public float reloadTimeMax;

    /// <summary>
    /// When true, Shoot does nothing, MissShoot retries after 0.1 s, incoming hits are reduced, and
    /// a finished reload plays the down idle.
    /// </summary>
    public bool isDown;

    public GameObject parentDamage;
    public UILabel barLabel;

    public List<UILabel> damageLabel;
    public List<TweenPosition> damageLabelTweener;

    /// <summary>
    /// One flag per damage label: 1 while the label is showing, set back to 0 by
    /// DeactivateDamageBar.
    /// </summary>
    int[] activatedDamage;
    int currDamageActive;

    public PlayerHealthBar HealthBar;

    public UILabel ReloatTimeDev;

    /// <summary>
    /// Seconds left before CanTap is restored after a miss shot; refilled from TapHoldMax or, while
    /// IsAngry, from the Angry skill bonus.
    /// </summary>
    [SerializeField]
    float TapHold;
    [SerializeField]
    float TapHoldMax;

    /// <summary>
    /// Damage numbers waiting to be shown; AdDamage and GrenaderDamage append, and Update takes the
    /// newest one every 0.3 s.
    /// </summary>
    private List<int> damageNeedActive;


    /// <summary>
    /// Setting it keeps the reload button in step: at AmmoFull the button is hidden, below AmmoFull
    /// it is shown, and a value above AmmoFull leaves it as it is. Start assigns AmmoFull, so
    /// UiController.Instance must exist by then.
    /// </summary>
    public int Ammo
    {
        get { return _ammo; }
        set
        {
            _ammo = value;

            if (_ammo == AmmoFull)
            {
                UiController.Instance.ReloadButtonSetInActive();
            }
            else if (_ammo < AmmoFull)
            {
                UiController.Instance.ReloadButtonSetActive();
            }
        }
    }
   
    /// <summary>
    /// Builds the player from saved choices: the armour's stats are added to the zeroed Health and
    /// Armor, and weapon stats are read from PlayerWeaponConfig at the saved level index. The seven
    /// damage labels are gathered and given tween paths. HealthBar.Init runs after Health and Armor
    /// are set because it takes them as the bar maxima, so the weapon and armour configs must be
    /// loaded before this runs.
    /// </summary>
    void Awake()
    {
        Instance = this;
        Armor = 0;

        Health = 0;

        parentDamage = GameObject.Find("PlayerHealthBar");

        barLabel = parentDamage.transform.FindChild("HealtBar").GetComponent<UILabel>();
        ArmorType CurrArmor = PlayerInfo.Instance.CurrArmor;
        ActivateArmor(BasicParams.ARmorTypeToInt(CurrArmor));
        damageNeedActive = new List<int>();
        Armor += ArmorConfig.Armors[CurrArmor].PlayerArmor;
        Health += ArmorConfig.Armors[CurrArmor].Hp;

        // Found by tag, then hidden at the end of Awake until StartReload shows it.
        ReloadGame = GameObject.FindGameObjectWithTag("ReloadGame").GetComponent<ReloadGameBehaviour>();

        Debug.Log(PlayerInfo.Instance.PlayerWeapon);
        CurrWeapon = PlayerInfo.Instance.PlayerWeapon;
        int weapon = BasicParams.WeaponTypeToInt(CurrWeapon);
        // Upgrade level of the chosen weapon, used as the index into each per-level array of
        // PlayerWeapon.
        int weaponid = PlayerInfo.Instance.Weapons[weapon];

        reloadTime = PlayerWeaponConfig.Weapon[CurrWeapon].reloadTime[weaponid];
        AmmoFull = PlayerWeaponConfig.Weapon[CurrWeapon].ammo[weaponid];
        TapHoldMax = PlayerWeaponConfig.Weapon[CurrWeapon].TapHold[weaponid];

        ActivateWeapon(BasicParams.WeaponTypeToInt(CurrWeapon));

        PlayerWeapon Pweapon = PlayerWeaponConfig.Weapon[CurrWeapon];

        MaxDamage = Pweapon.damageMax[weaponid];
        MinDAmage = Pweapon.damageMin[weaponid];

        AngryHead.SetActive(false);

        damageLabelTweener = new List<TweenPosition>();

        // Expects children named BarDamage 0 to BarDamage 6 under the health bar object; if one is
        // missing, GetComponent is called on null and throws.
        for (int i = 0; i < 7; i++)
        {
            UILabel label = parentDamage.transform.FindChild("BarDamage " + i).GetComponent<UILabel>();

            damageLabel.Add(label);


        }
        for (int i = 0; i < 7; i++)
        {

            TweenPosition TP = damageLabel[i].gameObject.GetComponent<TweenPosition>();
            Vector3 pos = barLabel.transform.localPosition;

            damageLabelTweener.Add(TP);

            // Each label rises from 50 to 130 units above the bar label's local position; for
            // example, a bar at y 0 gives a path from 50 to 130.
            pos.y += 50f;

            TP.from = pos;
            pos.y += 80f;
            TP.to = pos;

            damageLabel[i].gameObject.SetActive(false);
            barLabel.gameObject.SetActive(false);
        }

        // Created after the labels are gathered, so every label index has a flag.
        activatedDamage = new int[damageLabel.Count];

        HealthBar = GetComponent<PlayerHealthBar>();
        HealthBar.Init();
        playerObj = transform.FindChild("skeleton (default)").gameObject;
        ReloadGame.gameObject.SetActive(false);
    }
    public bool UseSomeAnimation = false;
    /// <summary>
    /// Raises UseSomeAnimation for 1.3 s, so the damage triggers, which check this flag, do not cut
    /// off a skill or medkit animation.
    /// </summary>
    public IEnumerator UseSomeAnimationEnum()
    {
        UseSomeAnimation = true;
        yield return new WaitForSeconds(1.3f);
        UseSomeAnimation = false;
    }

    /// <summary>
    /// Runs after every Awake, so the maxima captured here include the armour bonuses added in
    /// Awake.
    /// </summary>
    void Start()
    {
        Ammo = AmmoFull;
        TapHold = TapHoldMax;
        healthMax = Health;
        armorMax = Armor;
    }

    /// <summary>
    /// Shows only the model at index i in Weapons; the index comes from
    /// BasicParams.WeaponTypeToInt, so the array order must match it.
    /// </summary>
    void ActivateWeapon(int i)
    {
        Debug.Log("Weapon :" + i);

        foreach (GameObject obj in Weapons)
        {
            obj.SetActive(false);
        }
        Weapons[i].SetActive(true);
    }

    /// <summary>
    /// Remembers Armors[i] as currArmor and hides every other armour model; the chosen one keeps
    /// whatever active state it already had. ArmorActive and ImmortalEnd swap against currArmor.
    /// </summary>
    void ActivateArmor(int i)
    {
        Debug.Log("Armor :" + i);
        currArmor = Armors[i];
        foreach (GameObject obj in Armors)
        {
            if (currArmor != obj)
            {
                obj.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Toggles the model every 0.2 s, giving a blink, until ReanimateDeactivate clears NeedEffect;
    /// it then leaves the model visible.
    /// </summary>
    IEnumerator PlayerReanimateEffect()
    {
        Debug.Log("START");
        anim.SetBool("reloadcomplet", false);
        anim.ResetTrigger("playIdle");
        yield return new WaitForSeconds(0.2f);
        if (playerObj.activeInHierarchy)
        {
            playerObj.SetActive(false);
        }
        else
        {
            playerObj.SetActive(true);
        }
        if (NeedEffect)
        {
            StartCoroutine(PlayerReanimateEffect());
        }
        else
        {
            playerObj.SetActive(true);
        }
    }

    /// <summary>
    /// Fraction of health left; for example, 30 of 120 gives 0.25.
    /// </summary>
    public float ReturnPersentHealth()
    {
        return (float)Health / (float)healthMax;
    }
    /// <summary>
    /// While true, AdDamage ignores hits; Reanimate sets it and ReanimateDeactivate clears it after
    /// 3 s.
    /// </summary>
    public bool isReanimate = false;

    /// <summary>
    /// Restores health, armour and ammo to their Start values and cancels any reload. It then
    /// starts two timers. LateReanimate unpauses the level and starts the blink after 1.5 s.
    /// ReanimateDeactivate ends the blink and the isReanimate immunity after 3 s, so the model
    /// blinks for roughly the last 1.5 s of that window.
    /// </summary>
    public void Reanimate()
    {
        Debug.Log("REANIMATE");
        Health = healthMax;
        Armor = armorMax;

        HealthBar.ResetHealthBarNotTuttorial();

        ReloadGame.ReloadComplet();
        Ammo = AmmoFull;
        AmmoBehaviour.Instance.UpdateMagazine();
        isReloaded = false;
        isReanimate = true;
        NeedEffect = true;
        anim.ResetTrigger("damage");
        Instance.anim.SetBool("isDead", false);

        StartCoroutine(LateReanimate());
        StartCoroutine(ReanimateDeactivate());
        anim.SetTrigger("isTryAgain");


    }

    /// <summary>
    /// Waits 1.5 s with the level still paused, then lets Update run again and begins the blink
    /// loop.
    /// </summary>
    IEnumerator LateReanimate()
    {
        anim.ResetTrigger("playIdle");
        yield return new WaitForSeconds(1.5f);
        LevelLogic.Instance.isPause = false;
        StartCoroutine(PlayerReanimateEffect());
    }
    IEnumerator ReanimateDeactivate()
    {
        yield return new WaitForSeconds(3);
        Debug.Log("STOP");
        NeedEffect = false;
        // The blink loop ends through NeedEffect; this StopCoroutine call is given a new
        // enumerator, not the running one.
        StopCoroutine(PlayerReanimateEffect());
        isReanimate = false;

    }

    /// <summary>
    /// Frees label slot curr 0.85 s after it was shown and rewinds its tween, so the next use
    /// starts from the low point.
    /// </summary>
    IEnumerator DeactivateDamageBar(int curr)
    {
        yield return new WaitForSeconds(0.85f);
        activatedDamage[curr] = 0;
        damageLabel[curr].gameObject.SetActive(false);
        damageLabelTweener[curr].ResetToBeginning();
    }

    public bool isMedKitUse;

    /// <summary>
    /// Heals by the Medkit skill bonus for the saved skill level, capped at healthMax; for example,
    /// 90 of 100 with bonus 30 gives 100. isMedKitUse and the animator bool stay set for 2 s
    /// through MedKitEnumerator.
    /// </summary>
    public void UseMedKit()
    {

        anim.SetTrigger("useMedkit");
        StartCoroutine(UseSomeAnimationEnum());

        int skill = BasicParams.SkillTypeToInt(SkillType.Medkit);
        int skillLevel = PlayerInfo.Instance.Skills[skill];

        int Bonus = SkillConfig.Skills[SkillType.Medkit].Bonus[skillLevel];

        isMedKitUse = true;
        anim.SetBool("isUseMedKit", true);
        Health += Bonus;

        StartCoroutine(MedKitEnumerator());

        if (Health > healthMax)
        {
            Health = healthMax;
        }
        HealthBar.ChangeBar(1);

    }

    IEnumerator MedKitEnumerator()
    {
        yield return new WaitForSeconds(2f);
        isMedKitUse = false;
        anim.SetBool("isUseMedKit", false);
    }

    /// <summary>
    /// Puts the number on the first checked slot whose flag is 0 and marks that slot busy until
    /// DeactivateDamageBar frees it. If no checked slot is free, the number is dropped.
    /// </summary>
    public void ActivateDamageLabel(int damage)
    {
        for (int i = 0; i < damageLabel.Count - 1; i++)
        {
            if (activatedDamage[i] == 0)
            {
                activatedDamage[i] = 1;
                damageLabel[i].gameObject.SetActive(true);
                damageLabel[i].text = damage.ToString();
                damageLabelTweener[i].Play();
                StartCoroutine(DeactivateDamageBar(i));
                break;
            }
        }
    }

    public GameObject AngryHead;
    public GameObject NormalHead;

    /// <summary>
    /// Keeps PlayerReanimateEffect rescheduling itself; Reanimate sets it and ReanimateDeactivate
    /// clears it.
    /// </summary>
    bool NeedEffect;

    public bool IsAngry;
    public bool IsImmortal;

    /// <summary>
    /// Applies a normal or sniper hit, first reducing it for armour, being down and the Immortal
    /// skill. Armour then takes half of what is left, and health is hit only by sniper shots or
    /// once armour is at zero. Hits are ignored entirely while isReanimate is set.
    /// </summary>
    public void AdDamage(int damage, bool isSniper = false)
    {
        if (!isReanimate)
        {
            if (!UseSomeAnimation && !isReloaded)
                anim.SetBool("damage", true);


            if (!isSniper)
            {
                // With armour left and not down, a normal hit is halved, e.g. 20 becomes 10; the
                // armour step below halves it again, so armour loses 5.
                if (Armor > 0 && !isDown)
                {
                    damage /= 2;
                }
                AudioManager.Instance.PlaySound(36);
                AudioManager.Instance.PlaySound(4);
            }
            else
            {
                AudioManager.Instance.PlaySound(36);
                AudioManager.Instance.PlaySound(9);
            }

            if (isDown)
            {
                if (!isSniper)
                {
                    // The integer overload of Random.Range excludes 20, so the hit keeps 10 to 19
                    // percent, rounded up; for example, 50 at 15 percent gives 8.
                    float fraction = UnityEngine.Random.Range(10, 20);
                    fraction *= 0.01f;
                    damage = (int)Mathf.Ceil(damage * fraction);

                }
                else
                {
                    // Integer division; for example, 10 becomes 3.
                    damage /= 3;

                }
            }

            // Keeps Bonus per hundred of the hit, dividing by 100 first in integers; for example,
            // 300 with Bonus 20 gives 60.
            if (IsImmortal)
            {
                int skill = BasicParams.SkillTypeToInt(SkillType.Immortal);
                int skillLevel = PlayerInfo.Instance.Skills[skill];

                int Bonus = SkillConfig.Skills[SkillType.Immortal].Bonus[skillLevel];
                damage = (damage / 100) * Bonus;
            }

            // Queued before the armour step, so the number shown is the whole hit, not the health
            // lost.
            if (PlayerInfo.Instance.ShowEnemieDamage)
            {
                damageNeedActive.Add(damage);
            }

            if (PlayerInfo.Instance.PlayVibro)
            {
                Handheld.Vibrate();
            }

            // Armour absorbs hits at half rate; once it is used up, the overflow below zero is
            // doubled and taken from health as a hit of its own, e.g. Armor 3 minus 10 / 2 gives
            // -2, so Health loses 4.
            if (Armor > 0 && !isSniper)
            {
                Armor -= damage / 2;

                if (Armor <= 0)
                {
                    damage = Armor * -2;
                    Armor = 0;
                }

            }
            // Also runs right after armour breaks, when damage has become the doubled overflow.
            if (Armor <= 0 || isSniper)
            {
                Health -= damage;


                if (Health > 0)
                {

                    if (!UseSomeAnimation && !isReloaded)
                        anim.SetTrigger("damage");

                    AudioManager.Instance.PlaySound(15);
                }
                else if (Health <= 0)
                {
                    // At CurrLevel 999, health refills instead of the player dying; otherwise the
                    // death is reported to UiController and LevelLogic and the level pauses, which
                    // stops Update's work.
                    if (PlayerInfo.Instance.CurrLevel != 999)
                    {
                        AudioManager.Instance.PlaySound(16);
                        Debug.Log("Die");
                        Health = 0;
                        ReloadGame.ReloadComplet();
                        Instance.anim.SetBool("isDead", true);
                        UiController.Instance.LevelComplet();
                        LevelLogic.Instance.PlayerDeath();
                        Pause();
                    }
                    else
                    {
                        HealthBar.ResetHealthBar();
                        Health = healthMax;
                    }
                }
            }
            // The bar is redrawn differently at CurrLevel 999, where a health at or below zero
            // resets the bar instead.
            if (PlayerInfo.Instance.CurrLevel != 999)
            {
                HealthBar.ChangeBar(damage);
            }


            if (PlayerInfo.Instance.CurrLevel == 999)
            {
                if (Health <= 0)
                {
                    HealthBar.ResetHealthBar();
                    Health = healthMax;
                }
                else
                {
                    HealthBar.ChangeBar(damage);
                }

            }
        }
    }
    /// <summary>
    /// Applies an explosion hit. It shows the first inactive of four explosion effects, or none if
    /// all four are active, then scales and queues the hit as AdDamage does. Armour takes the whole
    /// hit with no halving and no carry-over, and health is hit only when armour is already zero or
    /// for sniper hits.
    /// </summary>
    public void GrenaderDamage(int damage, bool isSniper = false)
    {

        if (!UseSomeAnimation && !isReloaded)
            anim.SetBool("damage", true);

        if (!Explosive[0].activeInHierarchy)
        {
            Explosive[0].SetActive(true);
        }
        else if (!Explosive[1].activeInHierarchy)
        {
            Explosive[1].SetActive(true);
        }
        else if (!Explosive[2].activeInHierarchy)
        {
            Explosive[2].SetActive(true);
        }
        else if (!Explosive[3].activeInHierarchy)
        {
            Explosive[3].SetActive(true);
        }

        AudioManager.Instance.PlaySound(29);

        if (IsImmortal)
        {
            int skill = BasicParams.SkillTypeToInt(SkillType.Immortal);
            int skillLevel = PlayerInfo.Instance.Skills[skill];

            int Bonus = SkillConfig.Skills[SkillType.Immortal].Bonus[skillLevel];
            damage = (damage / 100) * Bonus;
        }
        if (PlayerInfo.Instance.ShowEnemieDamage)
        {
            damageNeedActive.Add(damage);
        }

        if (PlayerInfo.Instance.PlayVibro)
        {
            Handheld.Vibrate();
        }


        // A hit that breaks the armour stops at zero; for example, Armor 5 and damage 12 leaves 0
        // armour and health untouched.
        if (Armor > 0 && !isSniper)
        {
            Armor -= damage;
            if (Armor < 0)
            {
                Armor = 0;
            }
        }
        else
        {
            Health -= damage;
            if (Health > 0)
            {

                if (!UseSomeAnimation && !isReloaded)
                {
                    anim.SetTrigger("damage");

                }
            }
            else if (Health <= 0)
            {
                if (PlayerInfo.Instance.CurrLevel != 999)
                {
                    Debug.Log("Die");
                    Health = 0;
                    ReloadGame.ReloadComplet();
                    Instance.anim.SetBool("isDead", true);
                    UiController.Instance.LevelComplet();
                    LevelLogic.Instance.PlayerDeath();
                    Pause();
                }
                else
                {
                    HealthBar.ResetHealthBar();
                    Health = healthMax;
                }

            }


        }

        HealthBar.ChangeBar(damage);
    }

    /// <summary>
    /// Sets LevelLogic's pause flag, which makes Update skip its work; LateReanimate clears it
    /// again.
    /// </summary>
    void Pause()
    {
        LevelLogic.Instance.isPause = true;
    }

    /// <summary>
    /// Fires one round toward pos unless down. An empty magazine triggers StartReload, as does the
    /// shot that uses the last round, and the body turns to pos before ShootAngle picks an
    /// animation. Unlike MissShoot, it does not start the tap cooldown.
    /// </summary>
    public void Shoot(Vector3 pos)
    {
        if (!isDown)
        {
            if (Ammo > 0)
            {
                Ammo--;
                AmmoBehaviour.Instance.UpdateMagazine();
                if (Ammo == 0)
                {
                    StartReload();
                }

                rotationPart.transform.LookAt(pos);
                ShootAngle();
            }
            else
            {
                StartReload();
            }
        }
    }
    /// <summary>
    /// Begins a reload only when none is running and the magazine is not full. It shows ReloadGame,
    /// sets the animator and starts the reloadTimeMax countdown that Update finishes. When the
    /// magazine is full, it only shows the localized full message.
    /// </summary>
    public void StartReload()
    {
        if (!isReloaded)
        {
            if (Ammo != AmmoFull)
            {

                AudioManager.Instance.PlaySound(3);

                isAdvanceReload = false;
                ReloadGame.gameObject.SetActive(true);
                ReloadGame.Init();

                anim.SetTrigger("reload");
                anim.SetBool("isReload", true);
                anim.SetBool("reloadcomplet", false);

                isReloaded = true;

                UiEfectController.Instance.ShowReload();
                reloadTimeMax = reloadTime;

            }
            else
            {
                UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("Reload Full"), false);
            }
        }
    }

    public void ReloadCompletFromButton()
    {
        ReloadGame.RunnerClickEvent(gameObject);
    }



    /// <summary>
    /// Finishes a reload after reloadTime seconds: it sets the animator, refills ammo and clears
    /// isReloaded.
    /// </summary>
    IEnumerator Reload()
    {
        yield return new WaitForSeconds(reloadTime);
        anim.SetBool("reloadcomplet", true);
        anim.SetBool("isReload", false);
        Ammo = AmmoFull;
        AmmoBehaviour.Instance.UpdateMagazine();

        anim.ResetTrigger("damage");
        isReloaded = false;
    }

    /// <summary>
    /// Works like Shoot, but it also blocks taps until Update's TapHold countdown ends and counts
    /// the shot in miss. While down it does not fire: it reports the click to UiController and
    /// tries again every 0.1 s through LateMiss until isDown clears.
    /// </summary>
    public void MissShoot(Vector3 pos)
    {
        if (!isDown)
        {
            if (Ammo > 0)
            {
                Ammo--;
                AmmoBehaviour.Instance.UpdateMagazine();

                Instance.CanTap = false;

                if (Ammo == 0 && !isReloaded)
                {
                    StartReload();
                }

                rotationPart.transform.LookAt(pos);
                miss++;
                ShootAngle();
            }
            else
            {
                if (!isReloaded)
                {
                    StartReload();
                }
            }

        }
        else
        {

            UiController.Instance.AppClick(gameObject, true);
            StartCoroutine(LateMiss(pos));
        }
    }

    IEnumerator LateMiss(Vector3 pos)
    {
        yield return new WaitForSeconds(0.1f);
        MissShoot(pos);
    }

    /// <summary>
    /// Picks the fire sound by weapon type; a type with no case plays nothing.
    /// </summary>
    void PlayShootSound()
    {
        switch (CurrWeapon)
        {

            case WeaponType.Weapon1:
                AudioManager.Instance.PlaySound(2);
                break;
            case WeaponType.Weapon2:
                AudioManager.Instance.PlaySound(33);
                break;

            case WeaponType.Weapon3:
                AudioManager.Instance.PlaySound(10);
                break;
            case WeaponType.Weapon4:
                AudioManager.Instance.PlaySound(8);
                break;

            case WeaponType.Weapon5:
                AudioManager.Instance.PlaySound(32);
                break;

        }
    }
    public void ShootAngle()
    {
        PlayShootSound();
        // eulerAngles.x lies from 0 to 360, so this ranges from -360 to 0. Tilting up gives x just
        // under 360; for example, 340 gives -20 and shoot30. Level or downward aim gives values
        // near -360 and falls through to shoot0.
        float yAngle = rotationPart.transform.eulerAngles.x - 360;

        anim.SetTrigger("isShoot");

        if (yAngle <= -1 && yAngle >= -12)
        {
             anim.SetTrigger("shoot0");
        }
        else
            if (yAngle < -12 && yAngle >= -35)
            {
                 anim.SetTrigger("shoot30");
            }
            else
                if (yAngle < -35 && yAngle >= -50)
                {
                     anim.SetTrigger("shoot60");
                }
                else
                    if (yAngle < -50 && yAngle >= -100)
                    {
                         anim.SetTrigger("shoot90");
                    }
                    else
                    {
                        anim.SetTrigger("shoot0");
                    }
    }

    /// <summary>
    /// Gate for the damage queue: Update clears it when it shows a number, and
    /// ShowDamageLabelCorutinr sets it again 0.3 s later.
    /// </summary>
    bool canShowDamageLabel = true;

    IEnumerator ShowDamageLabelCorutinr()
    {
        yield return new WaitForSeconds(0.3f);
        canShowDamageLabel = true;
    }
    /// <summary>
    /// Undoes AngryActivation after time seconds by restoring the normal tap cooldown and head
    /// model.
    /// </summary>
    IEnumerator AngryEnd(float time)
    {
        yield return new WaitForSeconds(time);
        TapHold = TapHoldMax;
        AngryHead.SetActive(false);
        NormalHead.SetActive(true);
        IsAngry = false;
    }
    /// <summary>
    /// Hides the immortal armour model, Armors[5], shows currArmor again and stops the damage
    /// scaling.
    /// </summary>
    IEnumerator ImmortalEnd(float time)
    {
        yield return new WaitForSeconds(time);
        Armors[5].SetActive(false);
        currArmor.SetActive(true);
        IsImmortal = false;
    }
    /// <summary>
    /// Shortens the tap cooldown to Bonus / 1000 seconds, e.g. Bonus 150 gives 0.15 s, and swaps in
    /// the angry head. The effect lasts the skill's Duration plus 1.3 s, the length of the
    /// UseSomeAnimation window.
    /// </summary>
    public void AngryActivation()
    {
        StartCoroutine(UseSomeAnimationEnum());

        int skill = BasicParams.SkillTypeToInt(SkillType.Angry);
        int skillLevel = PlayerInfo.Instance.Skills[skill];

        float Duration = SkillConfig.Skills[SkillType.Angry].Duration[skillLevel];

        anim.SetTrigger("isAngry");
        IsAngry = true;
        TapHold = SkillConfig.Skills[SkillType.Angry].Bonus[skillLevel] / 1000f;

        StartCoroutine(AngryEnd(Duration + 1.3f));

        AngryHead.SetActive(true);
        NormalHead.SetActive(false);
    }
    public bool isAdvanceReload;

    /// <summary>
    /// Only sets the flag; StartReload sets it back to false.
    /// </summary>
    public void AdvanceReloadActive()
    {
        isAdvanceReload = true;
    }
    public void AirStriceAnim()
    {
        StartCoroutine(UseSomeAnimationEnum());
        anim.SetTrigger("isAirStrike");
    }
    /// <summary>
    /// Turns on damage scaling at once and swaps to the immortal armour model after 1 s in
    /// ArmorActive. Both end after Duration plus 1.3 s.
    /// </summary>
    public void ImmortalActivation()
    {
        StartCoroutine(UseSomeAnimationEnum());

        int skill = BasicParams.SkillTypeToInt(SkillType.Immortal);
        int skillLevel = PlayerInfo.Instance.Skills[skill];

        float Duration = SkillConfig.Skills[SkillType.Immortal].Duration[skillLevel];

        anim.SetTrigger("isArmor");
        IsImmortal = true;

        StartCoroutine(ImmortalEnd(Duration + 1.3f));
        StartCoroutine(ArmorActive());

    }

    IEnumerator ArmorActive()
    {
        yield return new WaitForSeconds(1f);
        Armors[5].SetActive(true);
        currArmor.SetActive(false);
    }

    /// <summary>
    /// Index order follows BasicParams.WeaponTypeToInt and ARmorTypeToInt; Armors[5] is the model
    /// shown while Immortal is active.
    /// </summary>
    public GameObject[] Weapons;
    public GameObject[] Armors;

    public GameObject currArmor;

    /// <summary>
    /// Does nothing once the level is won or paused.
    /// </summary>
    void Update()
    {

        if (!LevelLogic.Instance.isWin && !LevelLogic.Instance.isPause)
        {
            // Shows at most one queued number per 0.3 s, taking the newest first, so older numbers
            // wait while hits keep arriving.
            if (damageNeedActive.Count > 0 && canShowDamageLabel)
            {
                StartCoroutine("ShowDamageLabelCorutinr");
                canShowDamageLabel = false;

                int n = damageNeedActive.Count - 1;

                int dam = damageNeedActive[n];

                damageNeedActive.RemoveAt(n);

                ActivateDamageLabel(dam);
            }


            if (!CanTap)
            {

                TapHold -= Time.deltaTime;
                if (TapHold <= 0)
                {
                    // While IsAngry, the shorter Angry value is read again each time the cooldown
                    // runs out.
                    if (IsAngry)
                    {
                        int skill = BasicParams.SkillTypeToInt(SkillType.Angry);
                        int skillLevel = PlayerInfo.Instance.Skills[skill];

                        TapHold = SkillConfig.Skills[SkillType.Angry].Bonus[skillLevel] / 1000f;
                    }
                    else
                    {
                        TapHold = TapHoldMax;
                    }
                    CanTap = true;
                }
            }
            if (isReloaded)
            {
                // The reload ends when the countdown from StartReload reaches zero: ammo refills,
                // the reload flag clears, and the animator returns to the standing or down idle.
                reloadTimeMax -= Time.deltaTime;

                if (reloadTimeMax <= 0)
                {
                    UiEfectController.Instance.ReloadComplet();
                    anim.SetBool("reloadcomplet", true);
                    anim.SetBool("isReload", false);
                    Ammo = AmmoFull;
                    AmmoBehaviour.Instance.UpdateMagazine();
                    isReloaded = false;
                    if (isDown)
                    {
                        anim.SetTrigger("playidleDown");
                    }
                    else
                    {
                        anim.SetTrigger("playIdle");
                    }
                }
            }

        }
    }
}
