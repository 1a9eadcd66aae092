/*
 * Runs one spawn point that can host an enemy of one of three kinds or a bonus box, from its spawn
 * countdown to its death and reset. ActivationPosition starts the countdown that Update runs.
 * ActivateEnemies then loads config values, and PreActivate and ActivateLast bring the model out.
 * After that, Update advances the aim timer, tints the body and fires shots, while coroutines roll
 * the hide, return and vulnerability chances. Taps arrive through OnRaycastHit or
 * OnRaycastHitHeadshot and pass through Damage and CalculateDamage; a kill runs Die, which pays
 * rewards and chains into Deactivate. Shared flags such as isHide, isHideAnim, isShootEfect,
 * isPreActive and GrenaderCanAttack let Update and the coroutines gate one another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpounPosition : MonoBehaviour, IEnemie
{

    //  enemie params
    public bool NotGrenader;
    /// <summary>
    /// When true, CalculateDamage skips its crit roll and its hit sound.
    /// </summary>
    public bool isBonus;
    /// <summary>
    /// Sorting order for the SpriteRenderer, applied in Awake; when it is 0, Awake afterwards sets
    /// the field from the Soldier child's EEnemieLayer value.
    /// </summary>
    public int Layer;
    /// <summary>
    /// AnimDie checks CanDieLeft first, so with both set the enemy plays "isDead"; with neither set
    /// the death animation is picked at random.
    /// </summary>
    public bool CanDieRight;
    public bool CanDieLeft;
    /// <summary>
    /// Shown by Damage when a hit carries an explicit damage value or lands on an armed grenader.
    /// </summary>
    public GameObject Explosive;
    /// <summary>
    /// Marker shown while this enemy is an air-strike target; Damage hides it on explicit-damage
    /// and armed-grenader hits, and Die hides it, as does Update while the player has no health.
    /// </summary>
    public GameObject AirStricke;


    public bool HideDown;
    /// <summary>
    /// Side cover: with HideLeft the enemy slides left to hide and right to return, with HideRight
    /// the reverse, and with neither it crouches with "isDown" and stands with "isUp". HideLeft
    /// wins when both are set.
    /// </summary>
    public bool HideLeft;
    public bool HideRight;

    /// <summary>
    /// True while taps count as hits on this point; PreActivate sets it early for enemies so they
    /// can be hit during the look-out, and for enemies LateDeactivationCoroutine clears it two
    /// seconds after the model is hidden.
    /// </summary>
    public bool isActivated;
    public bool BonusSpoun;



    public GameObject soldier;
    public GameObject sniper;
    public GameObject grenader;

    public float TimerToShoot;
    /// <summary>
    /// Seconds spent aiming in the current cycle; it grows only while the enemy is visible and not
    /// reloading, and firing starts once it reaches agro.
    /// </summary>
    [SerializeField]
    private float _timerToShoot;
    public EnemiesHealthBar Bar;



    public GameObject Bonus;
    // Effect params
    public GameObject HitEffect;
    public GameObject DeathEffect;
    public GameObject CrossHair;
    public GameObject ScoreText;
    
    /// <summary>
    /// Full health from config, kept for the health bar and for the percentage and half-health
    /// checks; _health holds the current value.
    /// </summary>
    private int Health = 1;
   [SerializeField] public int _health;
    private int damage;
    /// <summary>
    /// Aim time in whole seconds before the first shot of a cycle; it also drives the red tint and
    /// divides _health in Hide.
    /// </summary>
    [SerializeField] private int agro;
    private int ammo;
    private int ammoMax;
    /// <summary>
    /// Armour absorbs hits before health; Damage decides how any overflow is charged to health.
    /// </summary>
    [SerializeField] private int armor;
    [SerializeField]private float _hideTime = 999f;


    public Animator anim;
    /// <summary>
    /// Delay from the start of CrossHairActive until isShootEfect is set, computed in
    /// ActivateEnemies as agro minus the configured crosshair time.
    /// </summary>
    [SerializeField]
    private float CrosHairTime;
    /// <summary>
    /// The "root" child of the active model; Deactivate hides it and activation shows it again.
    /// </summary>
    private GameObject enemyChild;
    private bool _needToHide;
    /// <summary>
    /// Set in Hide from (_health + 10) / agro, computed with integer division.
    /// </summary>
    [SerializeField]private float _needToUp;

    /// <summary>
    /// True while crouched or behind side cover, and during the look-out; a hidden enemy does not
    /// aim and takes reduced damage.
    /// </summary>
    public bool isHide;
    private GameObject _HideEffect;
    /// <summary>
    /// True from ActivationPosition until ActivateLast or Die; while set, Update counts timerTime
    /// down.
    /// </summary>
    public bool activationTimer;
    // additional params
    [SerializeField]
    private float timerTime;
    /// <summary>
    /// Enemy ID: below 11 the Gunner model, 11 to 20 the sniper, 21 and above the grenader;
    /// grenaders skip the vulnerability loop and attack through the armed-shell path.
    /// </summary>
    private int activID;
    /// <summary>
    /// 1 for an enemy and 3 for a bonus box; any other value runs neither branch of ActivateLast.
    /// </summary>
    private int TypeID;
    /// <summary>
    /// Seconds left before an untouched box disappears; Update counts it down only when
    /// bonusNeedToDeactivate is set.
    /// </summary>
    private float bonusTime;
    private bool bonusNeedToDeactivate;
    // Active type base
    //3 - bonus

    private int CurrActivIDType;

    /// <summary>
    /// Seconds between shots within one clip; shootAmmoTCurr counts down to the next shot.
    /// </summary>
    private float shootAmmoT;
    private float shootAmmoTCurr;

    /// <summary>
    /// Pause after an empty clip before Reloading restarts CrossHairActive.
    /// </summary>
    private float  reloadTime;
    private float reloadTimeCurr;
    /// <summary>
    /// While true, the aim timer is frozen.
    /// </summary>
    private bool isReload;

    /// <summary>
    /// The hit collider; Start disables it until an activation call turns it back on.
    /// </summary>
    private BoxCollider2D boxMain;
    private BoxCollider2D boxHead;

    /// <summary>
    /// Base points from the enemy or box config, scaled by ScoreTimer in CalculateScore or
    /// CalculateScoreBonus.
    /// </summary>
    private int Score;
    private int Money;
    /// <summary>
    /// A value of 1 pays into Money; any other value pays into RealMoney.
    /// </summary>
    private int MoneyType;



    /// <summary>
    /// Set during the look-out before full activation; CalculateDamage cuts damage to 25–49% for
    /// enemies, and the "isDamage" reaction then also requires that the enemy not use side cover.
    /// </summary>
    public bool isPreActive;
    public bool _isFirsAnim;
    /// <summary>
    /// Every renderer that is tinted together for the aim warning, the death fade and resets;
    /// FindPart fills it, and element 1 supplies the alpha for the fade and the vulnerability
    /// check.
    /// </summary>
    public List<MeshRenderer> EnemiePart;
    /// <summary>
    /// Set when the crosshair delay ends and cleared when the clip runs out; while set, the body is
    /// tinted by the time left and the enemy can neither hide nor become vulnerable.
    /// </summary>
    [SerializeField]
    private bool isShootEfect;
    /// <summary>
    /// Grenader only: true while the shell is shown and the next shot will call GrenaderDamage. A
    /// hit on an armed grenader takes full damage and cancels the attack.
    /// </summary>
    private bool GrenaderCanAttack;
    /// <summary>
    /// Doubles computed damage; ActivateVulnerable or the tutorial sets it, and
    /// DeactivateVulnerable or Hide clears it.
    /// </summary>
    [SerializeField]
    private bool isVulnerable;
    /// <summary>
    /// Set when VurnelableCheck succeeds; Update waits for the conditions in ActivateVulnerable
    /// before acting on it.
    /// </summary>
    private bool isNeedToVulnerable;
    /// <summary>
    /// Percentage chance for each five-second VurnelableCheck roll.
    /// </summary>
    private int vulnerableValue = 50;
    /// <summary>
    /// Position captured in Start; Deactivate and ActivationPosition move the point back here,
    /// which undoes any side-cover slide.
    /// </summary>
    private Vector3 startPosition;
    /// <summary>
    /// Set by DeactivateVulnerable so that the next shot restarts VurnelableCheck.
    /// </summary>
    private bool NeedVulnerableCoroutine;
    private int currBehaviour;

    /// <summary>
    /// Percentage chance in Die that FuelDropped is added to UiController.Fuel.
    /// </summary>
    private int FuelDropChance;
    private int FuelDropped;


    /// <summary>
    /// Percentage chance on each two-second ChecIsNeedHide roll that the enemy takes cover.
    /// </summary>
    private int activityChance;
    /// <summary>
    /// Seconds since activation, reset on each activation and advanced in Update while the player
    /// lives; a faster kill scores more.
    /// </summary>
    [SerializeField]
    private float ScoreTimer;

    /// <summary>
    /// Shell model held by the grenader, shown only while it is armed.
    /// </summary>
    private GameObject GrenaderAmmo;
    /// <summary>
    /// Percentage chance in Die that an enemy with TypeID 1 pays money.
    /// </summary>
    private int _moneyChance;
    private BoxCollider2D MyBoxCollider;

    /// <summary>
    /// Set in Start when the current level is 999; it switches in fixed health, money and drop
    /// values plus the tutorial callbacks.
    /// </summary>
    private bool isTutorial;
    /// <summary>
    /// One-second window after a grenader's attack is cancelled, during which further hits do not
    /// trigger "isDamage".
    /// </summary>
    private bool isGrenaderPlayDamage;
    /// <summary>
    /// Set by Die and cleared only by ActivationPosition; while set, Update fades the body every
    /// frame.
    /// </summary>
    [SerializeField]private bool isDie;
    /// <summary>
    /// Set by GrenaderActivate once the reload animation has been triggered; CrossHairActive arms
    /// the grenader only when this is set.
    /// </summary>
    private bool grenaderIsReloaded;
    /// <summary>
    /// True while a slide into or out of cover runs, and for a grenader from its reload until it
    /// arms; while set, the enemy cannot hide and does not play the "isDamage" reaction.
    /// </summary>
    [SerializeField] public bool isHideAnim;
    /// <summary>
    /// Number of one-second CheckCanStay checks spent in cover; a return is rolled only at counts 2
    /// to 6 and is forced after 6.
    /// </summary>
    private int stayCheckCount;
    private bool isCanAnimDamage;
    /// <summary>
    /// The sorting order is applied first; when Layer is 0, the field then takes the Soldier
    /// child's EEnemieLayer value.
    /// </summary>
    void Awake()
    {
        GetComponent<SpriteRenderer>().sortingOrder = Layer;

        if(Layer == 0)
        {
            Layer = transform.FindChild("Soldier").GetComponent<EEnemieLayer>().variable;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Caches the three models and the bonus object and sizes the colliders. It leaves
        // everything hidden, with the hit collider off, until an activation call.
        soldier = transform.FindChild("Soldier").gameObject;
        soldier.SetActive(false);
        // The "Soldier" child is switched off, and the soldier field then refers to the "Gunner"
        // child, which is the model used for IDs below 11.
        soldier = transform.FindChild("Gunner").gameObject;
        sniper = transform.FindChild("Sniper").gameObject;
        grenader = transform.FindChild("Greanader").gameObject;

        boxMain = GetComponent<BoxCollider2D>();
        boxMain.size = new Vector2(1.4f, 1.4f);

        var box = transform.FindChild("Bonus").GetComponent<BoxCollider2D>();

        box.size = new Vector2(1.25f, 1.15f);

        int curr = PlayerInfo.Instance.CurrLevel;
        // Level number 999 turns on the tutorial paths.
        if(curr == 999)
        {
            isTutorial = true;
        }

        float _screenSizeX = Screen.width;

        // Screens narrower than 1000 pixels get a hit box 20% larger, so 1.4 becomes 1.68 per
        // side.
        if (_screenSizeX < 1000)
        {
            boxMain.size = boxMain.size * 1.2f;
        }

        Bar = transform.FindChild("Bar").GetComponent<EnemiesHealthBar>();
        // anim and enemyChild start on the Gunner model, so they are set before ActivateEnemies
        // picks the actual model.
        enemyChild = soldier.transform.FindChild("root").gameObject;
        anim = soldier.GetComponent<Animator>();
       
        Bonus = transform.FindChild("Bonus").gameObject;
        FindPart();
        soldier.SetActive(false);
        sniper.SetActive(false);
        grenader.SetActive(false);
        if (DeathEffect)
        {
            DeathEffect.SetActive(false);
        }
        startPosition = transform.position;

        // Stays off until ActivationPosition, ActivateBonus, ActivateEnemies or ActivateOzerParam
        // turns it on.
        boxMain.enabled = false;

    }
    /// <summary>
    /// Collects the renderers that tint and fade together: every MeshRenderer under Gunner, then
    /// named sniper and grenader parts reached by explicit child paths. Any path that does not
    /// match the hierarchy makes the chain throw, because FindChild returns null.
    /// </summary>
    void FindPart()
    {
        
        EnemiePart = new List<MeshRenderer>();
        MeshRenderer[] parts = transform.FindChild("Gunner").gameObject.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in parts)
        {
            EnemiePart.Add(mr);
        }

        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("thidh_L").FindChild("calf_L").FindChild("foot_L").FindChild("foot_L_01").FindChild("foot_L_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("thigh_R").FindChild("calf_R").FindChild("foot_R").FindChild("foot_R_01").FindChild("foot_R_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("thidh_L").FindChild("thigh_L_01").FindChild("thigh_L_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("pelvis_01").FindChild("pelvis_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("thigh_R").FindChild("calf_R").FindChild("calf_R_01").FindChild("calf_R_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("thidh_L").FindChild("calf_L").FindChild("calf_L_01").FindChild("calf_L_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("torso_01").FindChild("torso_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").FindChild("arm_R").FindChild("arm_R_01").FindChild("arm_R_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").FindChild("shoulder_R_01").FindChild("shoulder_R_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").FindChild("arm_R").FindChild("hand_R").FindChild("hand_R_01").FindChild("hand_R_02").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").FindChild("shoulder_L_01").FindChild("shoulder_L_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").FindChild("arm_L").FindChild("arm_L_01").FindChild("arm_L_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").FindChild("arm_L").FindChild("hand_L").FindChild("hand_L_01").FindChild("hand_L_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("head").FindChild("head_01").FindChild("head_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("shadow_01").FindChild("shadow_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").FindChild("arm_R").FindChild("hand_R").FindChild("weapon").FindChild("weapon_01").FindChild("weapon_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").FindChild("arm_R").FindChild("hand_R").FindChild("weapon_R").FindChild("weapon_02").FindChild("weapon_02").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").FindChild("arm_R").FindChild("hand_R").FindChild("weapon").FindChild("weapon_2").FindChild("weapon_02").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").FindChild("arm_R").FindChild("hand_R").FindChild("weapon").FindChild("sight").FindChild("sight").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Sniper").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("torso_02").FindChild("torso_02").gameObject.GetComponent<MeshRenderer>());

        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("thigh_R").FindChild("calf_R").FindChild("foot_R").FindChild("foot_R_01").FindChild("foot_R_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("thigh_L").FindChild("calf_L").FindChild("foot_L").FindChild("foot_L_01").FindChild("foot_L_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("thigh_R").FindChild("thigh_R_01").FindChild("thigh_R_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("thigh_L").FindChild("thigh_L_01").FindChild("thigh_L_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("pelvis_01").FindChild("pelvis_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("thigh_R").FindChild("calf_R").FindChild("calf_R_01").FindChild("calf_R_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("thigh_L").FindChild("calf_L").FindChild("calf_L_01").FindChild("calf_L_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("torso_01").FindChild("torso_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("torso_02").FindChild("torso_02").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").FindChild("arm_R").FindChild("arm_R_01").FindChild("arm_R_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").FindChild("shoulder_R_01").FindChild("shoulder_R_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").FindChild("arm_R").FindChild("hand_R").FindChild("hand_R_03").FindChild("hand_R_03").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").FindChild("shoulder_L_01").FindChild("shoulder_L_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").FindChild("arm_L").FindChild("arm_L_01").FindChild("arm_L_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").FindChild("arm_L").FindChild("hand_L").FindChild("hand_L_01").FindChild("hand_L_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("head").FindChild("head_01").FindChild("head_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("shadow_01").FindChild("shadow_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").FindChild("arm_L").FindChild("hand_L").FindChild("weapon").FindChild("weapon_01").FindChild("weapon_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").FindChild("arm_R").FindChild("hand_R").FindChild("weapon_R").FindChild("shell_01").FindChild("shell_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").FindChild("arm_L").FindChild("hand_L").FindChild("weapon").FindChild("weapon_05").FindChild("weapon_05").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").FindChild("arm_L").FindChild("hand_L").FindChild("weapon").FindChild("weapon_2").FindChild("weapon_02").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").FindChild("arm_L").FindChild("hand_L").FindChild("weapon").FindChild("weapon_03").FindChild("weapon_03").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").FindChild("arm_L").FindChild("hand_L").FindChild("weapon").FindChild("weapon_04").FindChild("weapon_04").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shell_01").FindChild("shell_3").FindChild("shell_2").FindChild("shell_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shell_01").FindChild("shell_02").FindChild("shell_1").FindChild("shell_01").gameObject.GetComponent<MeshRenderer>());
        EnemiePart.Add(transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").FindChild("arm_L").FindChild("hand_L").FindChild("hand_L_01").FindChild("hand_L_02").gameObject.GetComponent<MeshRenderer>());
        // The grenader's shell stays hidden until CrossHairActive arms the grenader.
        GrenaderAmmo = transform.FindChild("Greanader").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").FindChild("arm_L").FindChild("hand_L").FindChild("weapon").FindChild("weapon_06").FindChild("weapon_03").gameObject;
        GrenaderAmmo.SetActive(false);
    }
    IEnumerator AggressiveColorActivated()
    {
        yield return new WaitForSeconds(1);
    }
    /// <summary>
    /// Starts a spawn. It resets the death state, position and crosshair and hands Timer to the
    /// countdown in Update, which later calls ActivateEnemies with ID; typeId then selects the
    /// enemy (1) or box (3) branch in ActivateLast.
    /// </summary>
    public void ActivationPosition(float Timer, int ID, int typeId)
    {
        boxMain.enabled = true;
        var type = BasicParams.IntToType(ID);
        currBehaviour = EnemieConfig.Enemies[type].Behaviour;

        // Both death bools are cleared so that a reused point does not start in a death pose.
        anim.SetBool("isDie2", false);
        anim.SetBool("isDie", false);
        isDie = false;
        activationTimer = true;
        timerTime = Timer;
        activID = ID;
        TypeID = typeId;
        CrossHair.SetActive(false);
        // Clearing _isFirsAnim lets Update run ActivateEnemies and PreActivate again on the next
        // countdown.
        _isFirsAnim = false;
        transform.position = startPosition;
    }
    /// <summary>
    /// Destroys a bonus box. It sends "Die" to the Bonus object, waits two seconds, lowers the
    /// controller's spounBox and sets CanSpounBox, then clears the box state and awards the
    /// time-scaled box score.
    /// </summary>
    IEnumerator BonusDead()
    {
        Debug.Log("BonusDieActive");
        AudioManager.Instance.PlaySound(1);


        Bonus.SendMessage("Die");
        yield return new WaitForSeconds(2f);
        EnemiesSpounController.Instance.spounBox -= 1;
        EnemiesSpounController.Instance.CanSpounBox = true;
        Debug.Log("BonusDieEnd");
        isActivated = false;
        CurrActivIDType = 0;
        Bonus.SetActive(false);
        isBonus = false;
        UiController.Instance.bonusAll += CalculateScoreBonus();
        ScoreText.SendMessageUpwards("Activate", CalculateScoreBonus());
        Bar.barLabel.gameObject.SetActive(false);
    }


    /// <summary>
    /// Used both when a box is shot down to zero health and when Update finds its timer expired.
    /// </summary>
    public void DeactivateBonus()
    {
        Debug.Log("BpnusDeactivate");
     StartCoroutine(BonusDead());
    }

    /// <summary>
    /// Turns this point into a bonus box of type _type. Health, points and lifetime come from
    /// BoxConfig, and CurrActivIDType 3 routes every hit to BonusDamage.
    /// </summary>
    public void ActivateBonus(int _type)
    {
        Debug.LogError("BonusActivate");
        isBonus = true;
        bonusTime = 0;
        var type = BasicParams.BonusTypeFromint(_type);
        Health =   BoxConfig.Bonuses[type].Health;
        Score =    BoxConfig.Bonuses[type].Points;
        _health =  Health;
        bonusTime =BoxConfig.Bonuses[type].Timer;


        // A positive timer makes the box vanish on its own once Update counts it down to zero;
        // zero or less keeps the box until it is destroyed.
        if (bonusTime > 0)
        {
            bonusNeedToDeactivate = true;


        }
        else
        {
            bonusNeedToDeactivate = false;
        }


        isActivated = true;
        CurrActivIDType = 3;

        Bonus.SetActive(true);
        Bonus.SendMessage("Activate");
        ScoreTimer = 0;
        boxMain.enabled = true;
        EnemiesSpounController.Instance.CanSpounBox = true;

    }
    /// <summary>
    /// Loads all combat values from config for enemy type _type and shows the matching model. This
    /// must run before ActivateLast or PreActivate, which rely on anim and enemyChild being set.
    /// </summary>
    public void ActivateEnemies(int _type)
    {
        var type = BasicParams.IntToType(_type);
        isNeedToVulnerable = false;
        isHideAnim = false;
        isHide = false;
        Money = EnemieConfig.Enemies[type].Money;
        Score = EnemieConfig.Enemies[type].Points;
        damage = EnemieConfig.Enemies[type].Damage;
        Health = EnemieConfig.Enemies[type].Health;
        agro = EnemieConfig.Enemies[type].Agro;
        ammoMax = EnemieConfig.Enemies[type].Shots;
        armor = EnemieConfig.Enemies[type].Armor;
        reloadTime = EnemieConfig.Enemies[type].ShootTime;
        MoneyType = EnemieConfig.Enemies[type].MoneyType;
        // Example: agro 5 and a configured crosshair time of 2 give CrosHairTime 3, so the
        // crosshair stage starts 3 seconds into each aim cycle and a grenader begins its reload at
        // 2 seconds.
        float crosshairTime = agro - EnemieConfig.Enemies[type].CroshairTime;
        shootAmmoT = EnemieConfig.Enemies[type].ShootAmmoTime;
        CrosHairTime = crosshairTime;
        vulnerableValue = EnemieConfig.Enemies[type].VulnerableChance;
        activityChance = EnemieConfig.Enemies[type].Activity;
        FuelDropChance = EnemieConfig.Enemies[type].FuelDropChance;
        FuelDropped = EnemieConfig.Enemies[type].FuelDropped;
        _moneyChance = EnemieConfig.Enemies[type].MoneyChance;
        // The ID range picks the model; anim and enemyChild are switched so that later triggers
        // and hiding act on that model.
        if (activID < 11)
        {
            soldier.SetActive(true);
            anim = soldier.GetComponent<Animator>();
            enemyChild = soldier.transform.FindChild("root").gameObject;

        }
        else
        {
           if(activID >= 11 && activID < 21)
            {
                sniper.SetActive(true);
                anim = sniper.GetComponent<Animator>();
                enemyChild = sniper.transform.FindChild("root").gameObject;

            }else 
           if(activID >=21)
            {

                grenader.SetActive(true);
                anim = grenader.GetComponent<Animator>();
                enemyChild = grenader.transform.FindChild("root").gameObject;
            }
        }
        // Damage triggers left over from the previous life are cleared so the new model does not
        // open with a hit reaction.
        anim.ResetTrigger("isDamage");
        anim.ResetTrigger("grenaderDamage");
        enemyChild.SetActive(true);

        ammo = ammoMax;
        _timerToShoot = 0;
        _health = Health;

        reloadTimeCurr = reloadTime;
        isReload = false;
        Bar.gameObject.SetActive(true);
        Bar.allLife = _health;
        Bar.allArmor = armor;
        // Only the Gunner and sniper ID ranges roll for vulnerability.
        if (activID < 21)
        {
            StartCoroutine("VurnelableCheck");
        }
      
        ScoreTimer = 0;
        // Enemies are added to LevelLogic.activeEnemies once; boxes stay out of the list.
        if(TypeID != 3)
        {
            if(!LevelLogic.Instance.activeEnemies.Contains(this))
            {
                LevelLogic.Instance.activeEnemies.Add(this);
            }
        }

        CurrActivIDType = 1;

        // Resets both the aim tint and the death fade to opaque white.
        for(int i = 0; i < EnemiePart.Count; i++)
        {
            EnemiePart[i].material.color = new Color(1, 1, 1, 1);
        }
        boxMain.enabled = true;
        isShootEfect = false;
        // Tutorial overrides set fixed values of 10 health and 5 money, and the tutorial's current
        // step decides which scripted sequence starts.
        if(isTutorial)
        {
            _health = 10;
            Money = 5;
            if (TutorialBehaviour.Instance.firstEnemie)
            {
                TutorialBehaviour.Instance.FirstEnemie();
            }else
            if (TutorialBehaviour.Instance.firstAngry)
            {
                // The enemy for the angry step gets 5 health and runs TutorialAngry 0.8 seconds
                // later.
                _health = 5;
                Invoke("TutorialAngry", 0.8f);
            }
            else
            if (!TutorialBehaviour.Instance.firstAngry && TutorialBehaviour.Instance.firstHide && !TutorialBehaviour.Instance.firstInvurable)
            {
                isPreActive = true;
                TutorialHide();
            }
        }
    }

   
    /// <summary>
    /// Tutorial step: forces the vulnerable state and shows the crosshair, then reports to
    /// TutorialBehaviour.
    /// </summary>
    void TutorialInvurable()
    {
        isVulnerable = true;
        isNeedToVulnerable = false;
        CrossHair.SetActive(true);
        TutorialBehaviour.Instance.FirsInverubleEvent();
    }
    /// <summary>
    /// Tutorial step: tints the body red, fires one shot 1 second later and makes the enemy
    /// vulnerable 2 seconds later, which is 1.8 and 2.8 seconds after activation.
    /// </summary>
    void TutorialAngry()
    {
        
        TutorialBehaviour.Instance.FirstAngry();
        for (int i = 0; i < EnemiePart.Count; i++)
        {
            EnemiePart[i].material.color = new Color(1, 0.5f, 0.5f);
        }

        Invoke("TutorialDamage", 1f);
        Invoke("TutorialInvurable", 2f);
    }
    /// <summary>
    /// Fires one shot at the player with this enemy's damage, using the non-sniper flag.
    /// </summary>
    void TutorialDamage()
    {
        anim.SetTrigger("isShoot");
        PlayerController.Instance.AdDamage(damage, false);
    }

    /// <summary>
    /// Re-shows the model chosen by ActivateEnemies and starts the hide-roll and crosshair timers.
    /// It relies on enemyChild already being assigned.
    /// </summary>
    public void ActivateOzerParam()
    {
        boxMain.enabled = true;
        isNeedToVulnerable = false;
        if (activID < 11)
        {
            soldier.SetActive(true);

        }
        else
        {
            if (activID >= 11 && activID < 21)
            {
                sniper.SetActive(true);

            }
            else
            if (activID >= 21)
            {

                grenader.SetActive(true);
            }
        }
        // Starts the two-second hide rolls and the crosshair timer for a new aim cycle.
        StartCoroutine(ChecIsNeedHide());
        enemyChild.SetActive(true);
        isHide = false;
        StartCoroutine("CrossHairActive");
        _timerToShoot = 0;
        ScoreTimer = 0;
    }

    /// <summary>
    /// Every 5 seconds, rolls 0–99 against vulnerableValue. A success sets isNeedToVulnerable and
    /// ends the loop; otherwise the coroutine restarts itself. With vulnerableValue 50, rolls of
    /// 0–49 succeed, provided the enemy is active, alive and not in its shooting stage.
    /// </summary>
    IEnumerator VurnelableCheck()
    {

        yield return new WaitForSeconds(5);
        int random = Random.Range(0, 100);
        if (random < vulnerableValue && isActivated && !isDie && !isShootEfect)
        {
            isNeedToVulnerable = true;
        }
        else
        {
            StartCoroutine("VurnelableCheck");
        }
    }

    
    IEnumerator TestDie()
    {
        yield return new WaitForEndOfFrame();
        StopAllCoroutines();
        StartCoroutine("Die");
        Bar.ChangeStatePrefab(Health, _health, 10, TypeID,true, true);
    }

    /// <summary>
    /// Handles a tap on a bonus box. It needs a loaded weapon, no player animation and a free tap;
    /// if the player is down, it first calls AppClick and retries 0.1 seconds later.
    /// </summary>
    public void BonusDamage()
    {
        if (!PlayerController.Instance.isReloaded)
        {
            if (!PlayerController.Instance.UseSomeAnimation)
            {
                if (PlayerController.Instance.CanTap)
                {
                    if (!PlayerController.Instance.isDown)
                    {
                        AudioManager.Instance.PlaySound(7);
                        if (_health > 0)
                        {
                            // Box hits go through CalculateDamage without the headshot bias, and
                            // isBonus keeps the crit roll out.
                            int _damage = CalculateDamage(false);
                            _health -= _damage;
                            PlayerController.Instance.Shoot(transform.position);
                            PlayerController.Instance.CanTap = false;
                            if (_health <= 0)
                            {
                                // A destroyed box awards one medkit item.
                                UiController.Instance.MedKitItem++;
                                isActivated = false;
                                StopAllCoroutines();
                                DeactivateBonus();
                                // The health bar uses type 2 for box hits.
                                Bar.ChangeStatePrefab(Health, _health, _damage, 2, false, true);
                            }
                            else
                            {
                                Bar.ChangeStatePrefab(Health, _health, _damage, 2, false, false);
                            }
                        }
                    }
                    else
                    {
                        UiController.Instance.AppClick(this.gameObject, true);
                      StartCoroutine(LateBonusDamage());
                    }
                }
            }
            else
            {
                UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("CanUseAnimation"), false);
            }
        }
    }

    /// <summary>
    /// Retries BonusDamage after the player's down state; CanTap is checked again on the retry.
    /// </summary>
    IEnumerator LateBonusDamage()
    {
        yield return new WaitForSeconds(0.1f);
        BonusDamage();
    }


    /// <summary>
    /// Picks the death animation. A crouched enemy without side cover uses "isDeadDown". Otherwise
    /// CanDieLeft or CanDieRight forces a side, and with neither set a 0–4 roll gives "isDead" for
    /// 0–2 (60%) and "isDead2" for 3–4 (40%).
    /// </summary>
    public void AnimDie()
    {
        anim.SetBool("LookUp", false);
        if (isHide && !HideLeft && !HideRight)
        {
            anim.SetTrigger("isDeadDown");
        }
        else
        {
            anim.SetBool("isDie", true);
            if (CanDieLeft)
            {
                anim.SetTrigger("isDead");
            }else if (CanDieRight)
            {
                anim.SetTrigger("isDead2");
            }
            else
            {
                int rand = Random.Range(0, 5);
                if (rand < 3)
                {
                    anim.SetTrigger("isDead");
                }
                else
                {
                    anim.SetTrigger("isDead2");
                }
            }
        }
    }

    /// <summary>
    /// For one second, keeps "isDamage" from overriding the grenader's cancelled-attack reaction.
    /// </summary>
    IEnumerator ResetGrenaderDamage()
    {
        isGrenaderPlayDamage = true;
        yield return new WaitForSeconds(1);
        isGrenaderPlayDamage = false;
    }
    /// <summary>
    /// Applies one hit. A damage of 0 marks a player shot, so the amount comes from CalculateDamage
    /// and PlayerController.Shoot follows; a non-zero damage is used as given, shows Explosive and
    /// fires no shot. Boxes go to BonusDamage, and tutorial steps are reported before any damage.
    /// Armour is spent before health.
    /// </summary>
    public void Damage(int damage = 0, bool isHeadshot = false)
    {
        if (CurrActivIDType == 3)
        {
            BonusDamage();
        }else
        {
            // Tutorial hits advance the current step even when the hit does nothing else.
            if(isTutorial)
            {
                if(TutorialBehaviour.Instance.firstEnemie)
                {
                    TutorialBehaviour.Instance.FirstEnemiesExit();
                }
                else
                if(isVulnerable && TutorialBehaviour.Instance.firstInvurable)
                    {
                    TutorialBehaviour.Instance.FirstInverubleClick();
                }else
                 if (TutorialBehaviour.Instance.VaitFirstHideDamage)
                {
                    TutorialBehaviour.Instance.FirstHideButtonClick();
                }
            }
            if (_health > 0)
            {
                int _damage;
                if(damage == 0)
                {
                    _damage = CalculateDamage(isHeadshot);
                }
                else
                {
                    _damage = damage;
                    Explosive.SetActive(true);
                    AirStricke.SetActive(false);
                }
                if (activID >= 21)
                {
                    // CalculateDamage above ran while GrenaderCanAttack was still true, so this
                    // hit was not cut to 10–20%. The hit cancels the attack: colours reset, the
                    // shell hides, the clip refills and a reload starts, after which
                    // CrossHairActive runs again.
                    if(GrenaderCanAttack)
                    {
                        anim.ResetTrigger("isDamage");
                        anim.SetTrigger("grenaderDamage");
                        StartCoroutine("ResetGrenaderDamage");
                       

                        Explosive.SetActive(true);
                        AirStricke.SetActive(false);
                        StopCoroutine(ColorChange());
                        for (int i = 0; i < EnemiePart.Count; i++)
                        {
                            EnemiePart[i].material.color = new Color(1, 1, 1, 1);
                        }

                        shootAmmoTCurr = shootAmmoT;
                        isReload = true;
                        StartCoroutine("Reloading");
                        _timerToShoot = 0;
                        ammo = ammoMax;
                        CrossHair.SetActive(false);
                        GrenaderAmmo.SetActive(false);

                        grenaderIsReloaded = false;
                        GrenaderCanAttack = false;
                    }
                    else
                    {
                        // An unarmed grenader plays "isDamage" only when it is not sliding and not
                        // in its one-second cancelled window; during a look-out it must also not
                        // use side cover.
                        anim.ResetTrigger("grenaderDamage");
                        if (!isPreActive)
                        {
                            if (!isHideAnim && !isGrenaderPlayDamage)
                            {
                                anim.SetTrigger("isDamage");
                            }
                           
                        }
                        else
                        {
                            if (!HideLeft && !HideRight && !isHideAnim)
                            {
                                anim.SetTrigger("isDamage");
                            }
                           
                        }
                    }
                   
                }
                // Non-grenaders lose armour at half the damage and grenaders at full damage.
                // Example for a non-grenader: armour 10 and damage 30 leave armour at -5; the
                // deficit is charged to health doubled, so health falls by 10 and the bar shows 15
                // + 10 = 25.
                if (armor > 0)
                {
                    int armorOut = 0;
                    _needToHide = true;
                    if (activID < 21)
                    {
                        if (!isPreActive)
                        {
                            if (!isHideAnim && !isVulnerable)
                            {
                                anim.SetTrigger("isDamage");
                            }
                            
                        }
                        else
                        {
                            if (!HideLeft && !HideRight && !isHideAnim && !isVulnerable)
                            {
                                anim.SetTrigger("isDamage");
                            }
                           
                        }
                        // Integer division: a damage of 7 removes 3 armour.
                        armor -= _damage / 2;
                        armorOut = _damage / 2;
                    }
                    else
                    {
                        armor -= _damage;
                        armorOut = _damage;
                    }

                    // A hit that breaks the armour plays its shot below, with the overflow.
                    if (damage == 0 && armor >= 0)
                    {
                        PlayerController.Instance.Shoot(transform.position);
                    }
                    // Armour has gone below zero, so the negative remainder is carried over to
                    // health, doubled for non-grenaders to undo the halving.
                    if (armor < 0)
                    {
                        if (activID < 21)
                        {
                            if (!isPreActive)
                            {
                                if (!isHideAnim && !isVulnerable)
                                {
                                    anim.SetTrigger("isDamage");
                                }
                               
                            }
                            else
                            {
                                if (!HideLeft && !HideRight && !isHideAnim && !isVulnerable)
                                {
                                    anim.SetTrigger("isDamage");
                                }
                               
                            }
                        }
                        if (activID < 21)
                        {
                            _health += armor * 2;
                            armorOut += armor * 2 * (-1);
                        }
                        else
                        {
                            _health += armor;
                            armorOut += armor * (-1);
                        }
                        if (damage == 0)
                        {
                            PlayerController.Instance.Shoot(transform.position);
                        }
                        if (_health <= 0)
                        {
                            // StopAllCoroutines ends the aim, hide, slide and vulnerability loops
                            // before Die starts.
                            StopAllCoroutines();
                            StartCoroutine("Die");
                            Bar.ChangeStatePrefab(Health, _health, armorOut, TypeID, true, true);

                        }
                        else
                        {
                            Bar.ChangeStatePrefab(Health, _health, armorOut, TypeID, false, false);
                        }

                    }
                    else
                    {
                        // While armour holds, the bar is updated with the armour value in place of
                        // health.
                        Bar.ChangeStatePrefab(Health, armor, armorOut, TypeID, true, false);
                    }
                }
                else
                {
                    // With no armour left, damage comes straight off health.
                    if (_health > 0)
                    {
                        _needToHide = true;
                       _health -= _damage;
                        if (_health <= 0)
                        {
                            StopAllCoroutines();
                            StartCoroutine("Die");

                            Bar.ChangeStatePrefab(Health, _health, _damage, TypeID, false, true);
                        }
                        else
                        {
                            Bar.ChangeStatePrefab(Health, _health, _damage, TypeID, false, false);

                            if (activID < 21)
                            {
                                if (!isPreActive)
                                {
                                    if (!isHideAnim && !isVulnerable)
                                    {
                                        anim.SetTrigger("isDamage");
                                    }
                                   
                                }
                                else
                                {
                                    if (!HideLeft && !HideRight && !isHideAnim && !isVulnerable)
                                    {
                                        anim.SetTrigger("isDamage");
                                    }
                                   
                                }
                            }
                        }
                        if (damage == 0)
                        {
                            PlayerController.Instance.Shoot(transform.position);
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Builds the damage for one player shot. The base is a whole number from MinDAmage to
    /// MaxDamage inclusive. A crit doubles it when a 0–99 roll (50–99 for a headshot) falls below
    /// the weapon's first crit chance. Vulnerability then doubles it, unarmed grenaders cut it,
    /// advance reload adds 30%, and hiding or a look-out cuts it to 25–49%. Example: 12 damage on a
    /// visible unarmed grenader becomes ceil(2.4) = 3.
    /// </summary>
    int CalculateDamage(bool isHead)
    {
        var weapon = PlayerWeaponConfig.Weapon[PlayerController.Instance.CurrWeapon];
        int _Min = PlayerController.Instance.MinDAmage;
        int _Max = PlayerController.Instance.MaxDamage;

        int curDamage = Random.Range(_Min, _Max + 1);
        int damageOut = curDamage;
        int curChance = 0;
        if(isHead)
        {
            curChance = Random.Range(50, 100);
        }
        else
        {
            curChance = Random.Range(0, 100);
        }

        // Boxes get neither a crit roll nor a hit sound.
        if (!isBonus)
        {
            if (curChance < weapon.critChance[0])
            {
                UiEfectController.Instance.ShowCritShoot(transform.position);
                damageOut = curDamage * 2;
                AudioManager.Instance.PlaySound(36);
            }
            else
            {
                AudioManager.Instance.PlaySound(21);
            }
        }
        if(isVulnerable)
        {
            damageOut = damageOut * 2;
        }
        
        // An unarmed grenader takes 10% while hidden and 20% otherwise, rounded up, so any
        // positive damage still deals at least 1.
        if(activID >= 21 && !GrenaderCanAttack)
        {
            if(isHide)
            {
                damageOut = (int)Mathf.Ceil(damageOut * 0.1f);
            } else
            {
             damageOut = (int)Mathf.Ceil(damageOut * 0.2f);
            }
        }

        // Adds 30%, rounded up: 10 becomes 13.
        if (PlayerController.Instance.isAdvanceReload)
        {
            damageOut += (int)Mathf.Ceil(damageOut * 0.3f);
        }

        // Look-out enemies take the random 25–49% cut and return early, so the hidden cut below is
        // not applied on top of it.
        if(CurrActivIDType == 1)
        {
            if (isPreActive)
            {
                // The integer overload of Random.Range excludes 50, so the multiplier ranges from
                // 0.25 to 0.49.
                float multiplier = Random.Range(25, 50);
                multiplier *= 0.01f;
                damageOut = (int)Mathf.Ceil(damageOut * multiplier);
                return damageOut;
            }
        }
        if (isHide)
        {
            float multiplier = Random.Range(25, 50);
            multiplier /= 100;
            damageOut = (int)Mathf.Ceil(damageOut * multiplier);
            return damageOut;
        }
        else
        {
            return damageOut;
        }

       
    }

    /// <summary>
    /// The hit goes through OnRaycastHit; the headshot UI is shown only when DevHeadShot is set.
    /// </summary>
    public void HeadShot()
    {
        Debug.LogError("HeadShot");
        OnRaycastHit();
        if (PlayerInfo.Instance.DevHeadShot)
        {
            UiController.Instance.HeadShoot.SetActive(true);
        }
    }
    /// <summary>
    /// Tap handler for the head collider. It makes the same checks as OnRaycastHit and passes
    /// isHeadshot false to Damage, but it also counts AllHeadShot.
    /// </summary>
    public void OnRaycastHitHeadshot()
    {
        if (PlayerController.Instance.Health > 0 && !LevelLogic.Instance.isWin && !LevelLogic.Instance.isPause)
        {
            if (!PlayerController.Instance.UseSomeAnimation)
            {
          
               if (isActivated)
                {
                    if (PlayerController.Instance.Ammo > 0)
                    {

                        if (!PlayerController.Instance.isReloaded)
                        {
                             if (PlayerController.Instance.CanTap)
                            {
                                
                                if (!PlayerController.Instance.isDown)
                                {
                                    Debug.LogError("DAMAGEHEAD");
                                     Damage(0,false);
                                    PlayerInfo.Instance.AllHeadShot++;
                                    PlayerController.Instance.CanTap = false;
                                }
                                else
                                {

                                    UiController.Instance.AppClick(this.gameObject, true);
                                    // The retry goes through OnRaycastHit, so a delayed tap is not
                                    // counted as a headshot.
                                    StartCoroutine(LateShoot());
                                }
                            }
                        }
                        else
                        {
                            PlayerController.Instance.StartReload();
                        }
                    }
                    else
                    {
                        PlayerController.Instance.StartReload();
                    }
                }
                else
                {
                    // A tap on an inactive point counts as a miss at the pointer position, unless
                    // a reload is running or the tap is blocked.
                    if (!PlayerController.Instance.isReloaded)
                    {
                        if (PlayerController.Instance.CanTap)
                        {
                            PlayerController.Instance.MissShoot(Input.mousePosition);
                        }

                    }
                }
            } else
            {
                UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("CanUseAnimation"), false);
            }
        }
    }
    /// <summary>
    /// Main tap handler. CanTap is cleared after Damage, so that one tap deals one hit and a box's
    /// BonusDamage, which checks CanTap itself, still takes the tap.
    /// </summary>
    public void OnRaycastHit()
    {
        if (PlayerController.Instance.Health > 0 && !LevelLogic.Instance.isWin && !LevelLogic.Instance.isPause)
        {
            if (!PlayerController.Instance.UseSomeAnimation)
            {
               
                
                if (isActivated)
                {
                    // An empty weapon or a reload in progress turns the tap into a reload.
                    if (PlayerController.Instance.Ammo > 0 && !PlayerController.Instance.isReloaded )
                    {

                            if (PlayerController.Instance.CanTap)
                            {
                                
                                if (!PlayerController.Instance.isDown)
                                {
                                    Debug.LogError("DAMAGE");
                                    Damage();
                                    PlayerController.Instance.CanTap = false;
                                }
                                else
                                {

                                    // When the player is down, the tap is replayed 0.1 seconds
                                    // later through LateShoot.
                                    UiController.Instance.AppClick(this.gameObject, true);
                                    StartCoroutine(LateShoot());
                                }
                            }

                    }
                    else
                    {
                        PlayerController.Instance.StartReload();
                    }
                }
                else
                {
                    if (!PlayerController.Instance.isReloaded)
                    {
                        if (PlayerController.Instance.CanTap)
                        {
                            PlayerController.Instance.MissShoot(Input.mousePosition);
                        }

                    }

                }
            } else
            {
                UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("CanUseAnimation"), false);
            }
        }
    }

    /// <summary>
    /// Retries a tap 0.1 seconds after the player's down state.
    /// </summary>
    IEnumerator LateShoot()
    {
        // timeScale is set to 1 first because WaitForSeconds runs on scaled time and would never
        // finish while time is stopped.
        Time.timeScale = 1;
        yield return new WaitForSeconds(0.1f);
        OnRaycastHit();
    }

    /// <summary>
    /// Kill score by ScoreTimer: up to 3 s doubles Score, over 4 to 5 s gives Score, over 5 to 8 s
    /// gives half and over 9 to 15 s a quarter. Every other time, such as 3.5 s or 20 s, gives a
    /// tenth. Example: Score 40 at 6 s gives 20.
    /// </summary>
    int CalculateScore()
    {
        if(ScoreTimer <= 3)
        {
            return Score * 2;
        }else
        if(ScoreTimer > 4 && ScoreTimer <= 5)
        {
            return Score;
        }else
        if(ScoreTimer > 5 && ScoreTimer <= 8)
        {
            return Mathf.RoundToInt(Score * 0.5f); 
        }else
        if(ScoreTimer > 9 && ScoreTimer <= 15)
        {
            return Mathf.RoundToInt(Score * 0.25f);
        }

        return Mathf.RoundToInt(Score * 0.1f);
    }

    /// <summary>
    /// Box score by ScoreTimer: under 5 s doubles Score, between 5 and 8 s gives Score, between 8
    /// and 15 s gives 70% and over 15 to 20 s half. Everything else gives a quarter, including
    /// exactly 5, 8 or 15 s. Example: Score 100 at 10 s gives 70.
    /// </summary>
    int CalculateScoreBonus()
    {
        if (ScoreTimer < 5)
        {
            return Score * 2;
        }
        else
        if (ScoreTimer > 5 && ScoreTimer < 8)
        {
            return Score ;
        }
        else
        if (ScoreTimer > 8 && ScoreTimer < 15)
        {
            return Mathf.RoundToInt(Score * 0.7f);
        }
        else
        if (ScoreTimer > 15 && ScoreTimer <= 20)
        {
            return Mathf.RoundToInt(Score * 0.5f);
        }

        return Mathf.RoundToInt(Score * 0.25f);
    }
    /// <summary>
    /// Death sequence: unregisters the enemy, plays the death animation and pays score, fuel and
    /// money. After 0.9 seconds it starts Deactivate and clears the kill-wave entry. Damage stops
    /// all coroutines before starting it.
    /// </summary>
    IEnumerator Die()
    {
        LevelLogic.Instance.activeEnemies.Remove(this);
        StopCoroutine("CrossHairActive");
        isDie = true;
        AnimDie();
        StopCoroutine("VurnelableCheck");
        isNeedToVulnerable = false;
        AudioManager.Instance.PlaySound(22);

        AirStricke.SetActive(false);

        // A kill during the countdown sets the controller's CanActivation, which ActivateLast
        // would otherwise set.
        if (activationTimer)
        {
            activationTimer = false;
            EnemiesSpounController.Instance.CanActivation = true;
        }

        CrossHair.SetActive(false);
        UiController.Instance.killsAll += CalculateScore();



        // Fuel drop: FuelDropChance 30 drops on rolls of 0–29, that is 30% of the time; the
        // tutorial forces a drop.
        int rand = Random.Range(0, 100);

        if(isTutorial)
        {
            rand = 1;
            FuelDropChance = 100;
        }

        if (FuelDropChance > rand)
        {
            UiController.Instance.Fuel += FuelDropped;
        }

        int randMoney = Random.Range(0, 100);

        if (isTutorial)
        {
            randMoney = 0;
        }

        // Regular enemies (TypeID 1) pay only when a 0–99 roll falls below _moneyChance, while
        // other types always pay; the tutorial forces the roll to 0.
        if (TypeID == 1)
        {
            if (randMoney < _moneyChance)
            {
                if (MoneyType == 1)
                {
                    if (PlayerInfo.Instance.GameBonus2Activate)
                    {
                        // With GameBonus2Activate set, Money is multiplied by the Add value of the
                        // Bonus1 config entry.
                        var bonusMultiplier = GameBonusConfig.Bonuses[GameBonusEnum.Bonus1].Add;

                        UiController.Instance.Money += Money * bonusMultiplier;
                    }
                    else
                    {
                        UiController.Instance.Money += Money;
                    }
                    
                }
                else
                {
                    UiController.Instance.RealMoney += Money;
                }
            }
        }
        else
        {
            if (MoneyType == 1)
            {
                UiController.Instance.Money += Money;
            }
            else
            {
                UiController.Instance.RealMoney += Money;

            }
        }
        if(LevelLogic.Instance.isAirStrike)
        {
            LevelLogic.Instance.AirTargets.Remove(this);
        }

        StopCoroutine(ChecIsNeedHide());
        StopCoroutine(CheckCanStay());
        LevelLogic.Instance.KillCurr += 1;
        isHide = false;
        // The delay lets the death animation play. Deactivate waits a further second, so the model
        // is hidden about 1.9 seconds after the kill.
        yield return new WaitForSeconds(0.9f);
        StartCoroutine("Deactivate");

        // When this object is one of the wave's required kills and the list becomes empty, the
        // controller stops waiting for the wave.
        for (int i = 0; i < LevelLogic.Instance.NeedKIllObject.Count; i++)
        {
            if (LevelLogic.Instance.NeedKIllObject[i] == this.gameObject)
            {
                LevelLogic.Instance.NeedKIllObject.Remove(this.gameObject);
                if (LevelLogic.Instance.NeedKIllObject.Count == 0)
                {
                    EnemiesSpounController.Instance.WaitToKillWavel = false;
                }
            }
        }
        
        Bar.barLabel.gameObject.SetActive(false);
        _hideTime = 999f;
        _needToHide = false;
        _isFirsAnim = false;
    }

    /// <summary>
    /// Ends the vulnerable window: the collider stays on, so the enemy can still be hit, and a new
    /// vulnerability check starts after the next shot.
    /// </summary>
    void DeactivateVulnerable()
    {
        StopCoroutine("VurnelableCheck");
        anim.SetTrigger("isIdle");
        isVulnerable = false;
        CrossHair.SetActive(false);
        boxMain.enabled = true;
        NeedVulnerableCoroutine = true;
    }


    /// <summary>
    /// Called every frame while isDie is set: it reads the alpha of part 1, lowers it by 0.008 and
    /// writes white with that alpha to every part. The fade is frame-based, so at 60 fps going from
    /// 1 to 0 takes about 125 frames, roughly 2 seconds.
    /// </summary>
    void DieAlphaChange()
    {


        StopCoroutine(ColorChange());
        float alpha = EnemiePart[1].material.color.a;
        alpha -= 0.008f;
        for (int i = 0; i < EnemiePart.Count; i++)
        {


            EnemiePart[i].material.color = new Color(1, 1, 1, alpha);
        }
    }
    /// <summary>
    /// One second after it starts, counts the kill in PlayerInfo, returns to the start position,
    /// hides the model and lowers the controller's SpounCurr by one; LateDeactivationCoroutine
    /// clears isActivated two seconds later.
    /// </summary>
    IEnumerator Deactivate()
    {
        yield return new WaitForSeconds(1f);
        PlayerInfo.Instance.AllKill++;
        int kill = PlayerInfo.Instance.AllKill;

        transform.position = startPosition;

        StartCoroutine(LateDeactivationCoroutine());

        enemyChild.SetActive(false);
        EnemiesSpounController.Instance.SpounCurr -= 1;


        CrossHair.SetActive(false);
        if (DeathEffect)
        {
            DeathEffect.SetActive(false);
        }
    }
    /// <summary>
    /// Keeps the point marked active for two more seconds after the model is hidden.
    /// </summary>
    IEnumerator LateDeactivationCoroutine()
    {
        
        yield return new WaitForSeconds(2);
        isActivated = false;
    }

    IEnumerator ColorChange()
    {
        for (int i = 0; i < 500; i++)
        {
            float timeLeft = agro - _timerToShoot;
            if(timeLeft < 0.5f)
            {
                timeLeft = 0.5f;

            }

          

            foreach (MeshRenderer part in EnemiePart)
            {
                part.material.color = new Color(1, timeLeft, timeLeft);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Grenader reload: one second before the crosshair stage, if the grenader is not armed and not
    /// hidden, plays "isReload" and marks it reloaded. isHideAnim stays set until CrossHairActive
    /// arms it, which blocks hiding in between. With CrosHairTime 3, the reload starts at 2 s.
    /// </summary>
    IEnumerator GrenaderActivate()
    {

        yield return new WaitForSeconds(CrosHairTime - 1f);
        if (!GrenaderCanAttack && !isHide && !isHideAnim)
        {
            grenaderIsReloaded = true;
            StopCoroutine(GrenaderActivate());
            isHideAnim = true;
            anim.SetTrigger("isReload");



        }
       

    }

    /// <summary>
    /// After CrosHairTime the enemy enters its shooting phase. A grenader only arms if the reload
    /// in GrenaderActivate ran and it is not hidden.
    /// </summary>
    IEnumerator CrossHairActive()
    {
        // For grenaders, the reload timer runs in parallel, one second ahead of the crosshair
        // stage.
        if(activID >= 21)
        {
            StartCoroutine(GrenaderActivate());
        }
        
        yield return new WaitForSeconds(CrosHairTime);
        isShootEfect = true;
        // Arming needs both a finished reload and the grenader being out of cover at this moment.
        if(activID >= 21 && !isHide && grenaderIsReloaded)
        {
            isHideAnim = false;
            CrossHair.SetActive(true);
                GrenaderCanAttack = true;
            GrenaderAmmo.SetActive(true);

        }
    }
    IEnumerator CrossHairActiveWithShoot()
    {
        yield return new WaitForSeconds(shootAmmoT);

    }

    /// <summary>
    /// In the tutorial only: plays the scripted hide while the tutorial is at its first-hide step.
    /// </summary>
    void TutorialHide()
    {
        if(isTutorial)
        {
            if(TutorialBehaviour.Instance.firstHide)
            {
                anim.ResetTrigger("isUp");
                anim.SetTrigger("tutorialHide");
                TutorialBehaviour.Instance.FirstHideStep();
            }
        }
    }
    /// <summary>
    /// Takes cover. It stops the crosshair timer, clears the tint and vulnerability, and plays the
    /// cover animation for its side (sliding with HideLeft or HideRight). Outside the first
    /// tutorial hide step, it starts the once-a-second CheckCanStay loop that brings the enemy
    /// back.
    /// </summary>
    void Hide()
    {
        StopCoroutine("CrossHairActive");
        for (int i = 0; i < EnemiePart.Count; i++)
        {
            EnemiePart[i].material.color = new Color(1, 1, 1);
        }
        if (HideLeft)
        {
            _needToHide = false;
            anim.SetTrigger("isLeft");
            isHide = true;
            _hideTime = 999f;
            // Integer division: _health 30 and agro 4 give 40 / 4 = 10.
            _needToUp = (_health + 10) / agro;
            StartCoroutine("LeftHide");
            
        }
        else
        {
            if(HideRight)
            {
                _needToHide = false;
                anim.SetTrigger("isRight");
                isHide = true;
                _hideTime = 999f;
                _needToUp = (_health + 10) / agro;
                StartCoroutine("RightHide");
            }
            else
            {
                _needToHide = false;
                anim.SetTrigger("isDown");
                isHide = true;
                _hideTime = 999f;
                _needToUp = (_health + 10) / agro;
            }
        }
        isVulnerable = false;

        CrossHair.SetActive(false);

        // While the tutorial waits for the first hide damage, the enemy stays in cover as a
        // look-out target instead of rolling to come back.
        if (isTutorial)
        {
            if(TutorialBehaviour.Instance.VaitFirstHideDamage)
            {
                isPreActive = true;

            }else
            {
                StartCoroutine(CheckCanStay());
            }
        }
        else
        {
            StartCoroutine(CheckCanStay());
        }
    }
    /// <summary>
    /// Once a second while in cover, rolls 0–99 against the health percentage. Only counts 2 to 6
    /// can succeed and count 7 forces a return, so the earliest return comes after 3 s and the
    /// latest after about 8 s. At 60% health, each eligible check returns with a 60% chance. A
    /// return plays the show animation, restarts the crosshair and hide loops and resets the aim
    /// timer.
    /// </summary>
    IEnumerator CheckCanStay()
    {
        yield return new WaitForSeconds(1.0f);
        // Health as a percentage of the full value: 45 out of 60 gives 75.
        float healthPercent = (float)_health / (float)Health;
        healthPercent *= 100;
        float random = Random.Range(0, 100);
        if (random < healthPercent && stayCheckCount > 1 && stayCheckCount < 7)
        {
            if (HideLeft)
            {
                anim.SetTrigger("isRight");
                StartCoroutine("LeftShow");
                
            }
            else
            {
                if (HideRight)
                {
                    anim.SetTrigger("isLeft");
                    StartCoroutine("RightShow");
                }
                else
                {
                    anim.SetTrigger("isUp");
                    // Side cover clears isHide when LeftShow or RightShow finishes; a crouch
                    // clears it here.
                    isHide = false;

                }

            }
            StartCoroutine("CrossHairActive");
            _timerToShoot = 0;
            _needToHide = false;
            StartCoroutine("ChecIsNeedHide");
            stayCheckCount = 0;

        }
        else
        {
            if (stayCheckCount > 6)
            {
                if (HideLeft)
                {
                    anim.SetTrigger("isRight");
                    StartCoroutine("LeftShow");
                }
                else
                {
                    if (HideRight)
                    {
                        anim.SetTrigger("isLeft");
                        StartCoroutine("RightShow");
                    }
                    else
                    {
                        anim.SetTrigger("isUp");
                    }
                }
                StartCoroutine("CrossHairActive");
                _timerToShoot = 0;
                isHide = false;
                _needToHide = false;
                StartCoroutine("ChecIsNeedHide");
                stayCheckCount = 0;
            }
            else
            {
                stayCheckCount++;
                StartCoroutine(CheckCanStay());
            }
        }
        
    }

    /// <summary>
    /// Every 2 seconds, rolls 0–99 against activityChance and hides on a success. No hide happens
    /// while the enemy is in the shooting stage, already hidden, armed or sliding; the coroutine
    /// then restarts itself.
    /// </summary>
    IEnumerator ChecIsNeedHide()
    {
        yield return new WaitForSeconds(2f);
        int random = Random.Range(0, 100);
        if (random < activityChance && !isShootEfect && !isHide && !GrenaderCanAttack && !isHideAnim)
        {
            Hide();
        }
        else
        {
            StartCoroutine("ChecIsNeedHide");
        }

    }

    /// <summary>
    /// Slides 0.05 units per frame for 20 frames, 1 unit to the right, and RightShow moves it back;
    /// the distance is per frame, not per second.
    /// </summary>
    IEnumerator RightHide()
    {
        isHideAnim = true;
        for (int i = 0; i < 20; i++)
        {
            Vector3 pos = transform.position;
            pos.x += 0.05f;
            transform.position = pos;
            yield return null;
        }
        isHideAnim = false;
    }
    /// <summary>
    /// Moves back 1 unit to the left, then ends cover.
    /// </summary>
    IEnumerator RightShow()
    {
        isHideAnim = true;
        for (int i = 0; i < 20; i++)
        {
            Vector3 pos = transform.position;
            pos.x -= 0.05f;
            transform.position = pos;
            yield return null;
        }
        isHide = false;
        isHideAnim = false;
    }
    /// <summary>
    /// Slides 1.2 units to the left (0.06 × 20 frames); LeftShow reverses it.
    /// </summary>
    IEnumerator LeftHide()
    {
        isHideAnim = true;
        for (int i = 0; i < 20; i++)
        {
            Vector3 pos = transform.position;
            pos.x -= 0.06f;
            transform.position = pos;
            yield return null;
        }
        isHideAnim = false;
    }
    /// <summary>
    /// Moves back 1.2 units to the right, then ends cover.
    /// </summary>
    IEnumerator LeftShow()
    {
        isHideAnim = true;
        for (int i = 0; i < 20; i++)
        {
            Vector3 pos = transform.position;
            pos.x += 0.06f;
            transform.position = pos;
            yield return null;
        }
        isHide = false;
        isHideAnim = false;
    }
    /// <summary>
    /// Waits reloadTime, then unfreezes the aim timer and restarts the crosshair stage for the next
    /// cycle.
    /// </summary>
    IEnumerator Reloading()
    {
        yield return new WaitForSeconds(reloadTime);
        isReload = false;
        StartCoroutine("CrossHairActive");
    }

    /// <summary>
    /// End of the spawn countdown. It sets the controller's CanActivation, clears the countdown
    /// state and marks the point active. It then either brings the enemy out of its look-out pose
    /// or turns the point into a box.
    /// </summary>
    void ActivateLast()
    {
        anim.ResetTrigger("isDamage");
        anim.ResetTrigger("grenaderDamage");
        EnemiesSpounController.Instance.CanActivation = true;
        CrossHair.SetActive(false);
        Bar.DeactivationSpoun();
        activationTimer = false;
        isActivated = true;
        isCanAnimDamage = true;
        isHide = false;
        if (TypeID == 1)
        {
            ActivateOzerParam();
            if (HideLeft)
            {
                anim.SetTrigger("isRight");
                StartCoroutine("LeftShow");

            }
            else
            {
                if (HideRight)
                {
                    anim.SetTrigger("isLeft");
                    StartCoroutine("RightShow");
                }
                else
                {

                    anim.SetBool("LookUp", false);
                    anim.SetTrigger("isUp");

                }

            }
        }
        else
        {
            if (TypeID == 3)
            {
                Debug.Log("ActivBonus");
                // For boxes, the ID passed to ActivationPosition is used as the bonus type.
                ActivateBonus(activID);
            }
        }
    }

    /// <summary>
    /// Look-out before full activation: enemies play a look animation toward their cover side and
    /// become hittable at reduced damage, and HidePreActivate clears isPreActive 2.6 seconds later.
    /// </summary>
    void PreActivate()
    {
        if(TypeID == 1)
        {
            if (HideLeft)
            {
                anim.SetTrigger("LookRight");
                StartCoroutine(HidePreActivate());
                isActivated = true;

            }
            else
            {
                if (HideRight)
                {
                    anim.SetTrigger("LookLeft");
                    StartCoroutine(HidePreActivate());
                    isActivated = true;

                }
                else
                {

 
                    anim.SetTrigger("LookUpTrigger");
                    anim.SetBool("LookUp", true);
                    StartCoroutine(HidePreActivate());
                    isActivated = true;
               



                }

            }
        }
        // Applies to boxes too; isHide keeps the enemy from aiming during the countdown.
        isHide = true;
        isPreActive = true;
    }

    /// <summary>
    /// Marks this enemy as an air-strike target and spends one charge on it. Update calls it during
    /// an air strike only while the enemy is not yet a target, so each is added once.
    /// </summary>
    public void AirStrikeBehaviour()
    {
        LevelLogic.Instance.AirTargets.Add(this);
        LevelLogic.Instance.AirStrikeAmmo -= 1;

            AirStricke.SetActive(true);
        
    }
    /// <summary>
    /// Ends one look-out after 2.6 seconds, after which Update can start another.
    /// </summary>
    IEnumerator HidePreActivate()
    {
        yield return new WaitForSeconds(2.6f);

        isPreActive = false;

    }

    /// <summary>
    /// Sets isPreActive at once so that Update does not start this again each frame, then repeats
    /// PreActivate after 2 seconds. Together with HidePreActivate, this gives a look-out every 4.6
    /// seconds while more than 5 seconds of countdown remain.
    /// </summary>
    IEnumerator ShowSecondPreActivate()
    {
        isPreActive = true;
        yield return new WaitForSeconds(2f);
        PreActivate();
    }

    /// <summary>
    /// Enters the vulnerable pose once VurnelableCheck has asked for it, provided the body is fully
    /// opaque and the enemy is visible, alive, past its countdown, outside its shooting stage and
    /// above half health.
    /// </summary>
    void ActivateVulnerable()
    {

        float alpha = EnemiePart[1].material.color.a;
        // Integer halving: a full health of 25 requires _health above 12.
        if (alpha == 1 && isNeedToVulnerable && !activationTimer && !isHide && !isDie && !isShootEfect && Health / 2 < _health)
        {
            isVulnerable = true;
            isNeedToVulnerable = false;
            CrossHair.SetActive(true);
            anim.SetTrigger("isVurneluble");
        }
    }
    // Update is called once per frame
    void Update()
    {
        // All logic pauses while time is stopped or the level is paused.
        if (Time.timeScale > 0 && !LevelLogic.Instance.isPause)
        {
            // Spawn countdown. While more than 2.97 seconds remain, the first frame activates the
            // enemy into a look-out, and further look-outs follow while more than 5 seconds
            // remain; a shorter Timer skips the look-out entirely. At zero, ActivateEnemies runs
            // unless the point is already active, and ActivateLast runs once because it clears
            // activationTimer.
            if (activationTimer)
            {
                timerTime -= Time.deltaTime;
                Bar.ActivationSpoun(timerTime);
                if (timerTime >= 2.97f)
                {
                    if (!_isFirsAnim)
                    {
                        ActivateEnemies(activID);
                        PreActivate();
                        _isFirsAnim = true;
                       

                    }
                    else
                    {
                        if (!isPreActive && timerTime > 5)
                        {
                            StartCoroutine(ShowSecondPreActivate());
                        }
                    }
                }
                else
                {
                    if (timerTime <= 0)
                    {
                        if (!isActivated)
                        {
                            ActivateEnemies(activID);
                        }
                        ActivateLast();
                    }
                }
            }
            // While the player is dead, the only work done is hiding the air-strike marker.
            if (PlayerController.Instance.Health > 0)
            {
                if(isDie)
                {
                    DieAlphaChange();
                }
                ScoreTimer += Time.deltaTime;

                if (isActivated && CurrActivIDType == 1)
                {
                    // During an air strike, each living active enemy adds itself as a target once.
                    if(LevelLogic.Instance.isAirStrike && !isDie && !LevelLogic.Instance.AirTargets.Contains(this))
                    {
                        AirStrikeBehaviour();
                    }
                    // Aim cycle: the timer runs only while the enemy is visible and not reloading.
                    if (!isHide && !isReload)
                    {
                            _timerToShoot += Time.deltaTime;

                            if (isShootEfect)
                            {
                                // Tint by time left: agro 5 at 4 s gives 5/4 - 1 + 0.3 = 0.55 for
                                // green and blue, a red tint, while at 2.5 s the value is 1.3 and
                                // is capped to 1 (no tint). Values below 0.1 become 0.2.
                                float percent = agro / _timerToShoot - 1 + 0.3f;
                                if (percent > 1)
                                {
                                    percent = 1;

                                }
                                else
                                if (percent < 0.1f)
                                {
                                    percent = 0.2f;
                                }else
                                if(isVulnerable)
                                {
                                    // Reached only when the tint value lies between 0.1 and 1; the
                                    // shooting stage ends any vulnerability.
                                    DeactivateVulnerable();
                                }
                                if (!isDie)
                                {
                                for (int i = 0; i < EnemiePart.Count; i++)
                                {
                           
                                    EnemiePart[i].material.color = new Color(1, percent, percent);
                                }
                            }
                        }
                        else
                            {
                                // Outside the shooting stage, a pending vulnerability is retried
                                // every frame.
                                if (isNeedToVulnerable && !activationTimer)
                                {
                                    if (!isShootEfect)
                                    {
                                        ActivateVulnerable();
                                    }
                                }
                            }

                            // Firing: once the aim time is reached, shots come every shootAmmoT
                            // seconds until the clip is empty. The countdown starts from whatever
                            // shootAmmoTCurr holds, so the first shot of a life can land at agro
                            // itself. In a later cycle, agro 4 with 3 shots 0.5 s apart gives
                            // shots at 4.5, 5 and 5.5 s.
                            if (_timerToShoot >= agro)
                            {
                                shootAmmoTCurr -= Time.deltaTime;
                                 if (shootAmmoTCurr <= 0 && !isDie)
                                 {
                                     StopCoroutine(ColorChange());
                                     anim.SetTrigger("isShoot");

                                     shootAmmoTCurr = shootAmmoT;
                                     // Gunner shots pass false to AdDamage and sniper shots pass
                                     // true.
                                     if (activID < 11)
                                     {
                                         PlayerController.Instance.AdDamage(damage, false);
                                     }
                                     else
                                     {
                                         if (activID >= 11 && activID < 21)
                                         {
                                             PlayerController.Instance.AdDamage(damage,true);
                                         }
                                         else
                                         if (activID >= 21)
                                         {
                                            // An unarmed grenader plays "isShoot" without damaging
                                            // the player, then goes straight to reload because its
                                            // ammo is set to 0.
                                            if(GrenaderCanAttack)
                                            {
                                                PlayerController.Instance.GrenaderDamage(damage, false);
                                                GrenaderAmmo.SetActive(false);
                                                GrenaderCanAttack = false;
                                                grenaderIsReloaded = false;
                                            }
                                                 CrossHair.SetActive(false);
                                         }
                                     }
                                     // Restarts the vulnerability loop that DeactivateVulnerable
                                     // stopped.
                                     if (NeedVulnerableCoroutine && activID < 21)
                                     {
                                         StartCoroutine("VurnelableCheck");
                                         NeedVulnerableCoroutine = false;
                                     }
                                     ammo -= 1;
                                     if (activID >= 21)
                                     {
                                         ammo = 0;
                                     }

                                     // Empty clip: the tint is cleared, a reload starts, and the
                                     // timer and clip are reset.
                                     if (ammo <= 0)
                                     {

                                         isShootEfect = false;


                                          for (int i = 0; i < EnemiePart.Count; i++)
                                          {
                                             EnemiePart[i].material.color = new Color(1, 1, 1);
                                          }
                                         isReload = true;
                                         StartCoroutine("Reloading");

                                         _timerToShoot = 0;
                                         ammo = ammoMax;
                                     }
                                 }
                             }
                    }
                }
                // Box lifetime countdown; on expiry the box is removed through DeactivateBonus and
                // the countdown bar is hidden.
                if (isActivated && CurrActivIDType == 3 && bonusNeedToDeactivate)
                {
                    bonusTime -= Time.deltaTime;
                    Bar.ChangeBonusTime(bonusTime);
                    if (bonusTime <= 0)
                    {
                        DeactivateBonus();
                        bonusNeedToDeactivate = false;
                        CurrActivIDType = 0;
                        isActivated = false;

                        Bar.DeactivationSpoun();
                    }
                }

            }
           else
            {
                AirStricke.SetActive(false);
            }
    
        }
    }
}
