/*
 * Drives one enemy's on-screen health display. Start finds the enemy's head bone and a UI group
 * named "EnemiesBar" plus the parent's name minus its first five characters, caches that group's
 * bars, labels and seven floating damage labels, and hides them. Each hit arrives through
 * ChangeState (or ChangeStatePrefab). It moves the shared bar label to the head or the Bonus
 * child, updates the radial health/armour dial when PlayerInfo.ShowIndicator is on, and launches a
 * floating damage number when ShowEnemieDamage is on. Coroutines lower the trailing effect rings
 * 0.4 s after the real fill and free a damage label after 0.7 s, while Update hides the dial once
 * the one-second _timer set per hit runs out. Start must run before the public methods, which use
 * the references it caches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemiesHealthBar : MonoBehaviour {

    /// <summary>
    /// Trailing effect bar drawn under the flat health bar; Start replaces whatever is assigned
    /// with the HealthEfect child of that bar.
    /// </summary>
    public UIProgressBar proggresBarEfect;

    private int _allLife;

    private int _allArmor;
    public int allLife
    {
        get{ return _allLife; }
        set { _allLife = value; }
    }

    /// <summary>
    /// Divisor for the radial armour fill (20 of 50 gives 0.4), and any value above zero turns on
    /// the armour background ring on each dial update.
    /// </summary>
    public int allArmor
    {
        get { return _allArmor; }
        set { _allArmor = value; }
    }

    /// <summary>
    /// Set in Start to the matched EnemiesBar group; the seven damage labels are looked up under
    /// it.
    /// </summary>
    public GameObject parentDamage;
    /// <summary>
    /// The "Armor 1" child of the dial, shown only while allArmor is above zero.
    /// </summary>
    GameObject armorBackGround;

	// Use this for initialization
	void Start () {
        damageLabel = new List<UILabel>();

        string parentName = transform.parent.name;

        // String.Remove(0, 5) keeps everything after the fifth character, so a parent with a
        // five-character prefix followed by 12 yields "12" and the group "EnemiesBar12" is used; a
        // shorter name throws ArgumentOutOfRangeException.
        string parentNumber = parentName.Remove(0, 5);

        // Fixed bone path under the "Soldier" child; FindChild returns null for a missing step, so
        // the next call in the chain throws.
        HeadTransform = transform.parent.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("head").FindChild("head_01").FindChild("head_01");
        RootTransform = transform.parent.FindChild("Soldier");
        // GameObject.Find searches the whole scene by name and returns null when nothing matches,
        // which makes the following lines throw.
        GameObject parent = GameObject.Find("EnemiesBar" + parentNumber);
        parentDamage = parent;
        parent.transform.localScale = new Vector3(3, 3, 3);


        healthBar = parent.transform.FindChild("BarHealth").GetComponent<UIProgressBar>();
        armorBar = parent.transform.FindChild("BarArmor").GetComponent<UIProgressBar>();
        // Depth 3 against the effect bar's depth 2 keeps the real fill drawn above the trailing
        // effect.
        healthBar.GetComponent<UISprite>().depth = 3;
        healthBar.gameObject.SetActive(false);
        armorBar.gameObject.SetActive(false);

        barLabel = parent.transform.FindChild("HealtBar").GetComponent<UILabel>();
        barLabel.transform.localScale = new Vector3(0.8f, 0.8f, 1);

        proggresBarEfect = healthBar.transform.FindChild("HealthEfect").GetComponent<UIProgressBar>();
        proggresBarEfect.GetComponent<UISprite>().depth = 2;

        healthBar.value = 1;
        armorBar.value = 1;
        proggresBarEfect.value = 1;


        barLabel.depth = 20;
        // Only an initial placement one unit right and up; ChangeState moves the label to the head
        // or the Bonus child on every hit.
        Vector3 labelPosition = transform.parent.localPosition;
        labelPosition.x += 1;
        labelPosition.y += 1;
        barLabel.transform.position = labelPosition;
        positionToStart = HeadTransform.position;
        barLabel.color = new Color(1, 1, 0);
        barLabel.gameObject.SetActive(false);




        RadialHealthBar = parent.transform.FindChild("BarHealthRadial").gameObject;

        RadialHealth = RadialHealthBar.transform.FindChild("Health").GetComponent<UISprite>();
        RadialHealthEffect = RadialHealthBar.transform.FindChild("HealthEfect").GetComponent<UISprite>();
        RadialArmor = RadialHealthBar.transform.FindChild("Armor").GetComponent<UISprite>();
        RadialArmorEffect = RadialHealthBar.transform.FindChild("ArmorEfect").GetComponent<UISprite>();
        RadialHealthLabel = RadialHealthBar.transform.FindChild("Label").GetComponent<UILabel>();
        // Puts the number just below the dial's centre.
        RadialHealthLabel.transform.localPosition = new Vector3(0, -1, 0);

        armorBackGround = RadialHealthBar.transform.FindChild("Armor 1").gameObject;

        damageLabelTweener = new List<TweenPosition>();


        // Exactly seven slots, so the group needs children "BarDamage 0" to "BarDamage 6"; each
        // also gets a DeactiveteFromTimer component.
        for (int i = 0; i < 7; i++)
        {
            UILabel myLabel = parentDamage.transform.FindChild("BarDamage " + i).GetComponent<UILabel>();
            myLabel.transform.localScale = new Vector3(2, 2, 2);
            myLabel.applyGradient = false;
            myLabel.color = new Color(255, 0, 0);
            damageLabel.Add(myLabel);
            myLabel.depth = 20;
            myLabel.fontSize = 30;
            myLabel.gameObject.AddComponent<DeactiveteFromTimer>();
        }


        // Each damage label must already carry TweenAlpha and TweenPosition; ignoreTimeScale false
        // makes both tweens follow Time.timeScale.
        for (int i = 0; i < 7; i++)
        {
            damageLabel[i].gameObject.GetComponent<TweenAlpha>().ignoreTimeScale = false;
            TweenPosition myPos = damageLabel[i].gameObject.GetComponent<TweenPosition>();
            Vector3 damagePosition = barLabel.transform.localPosition;
            myPos.ignoreTimeScale = false;
            // Default path: from the bar label's local position plus (82, 50), or minus (200, 200)
            // when needDouwnDamageText is set, to 80 units higher; ChangeState overwrites both
            // ends per hit.
            if (needDouwnDamageText)
            {
                damagePosition.x -= 200;
                damagePosition.y -= 200;
            }
            else
            {
                damagePosition.x += 82;
                damagePosition.y += 50;
            }
            myPos.ignoreTimeScale = false;
            myPos.from = damagePosition;
            damagePosition.y += 80;
            myPos.to = damagePosition;
            damageLabel[i].gameObject.SetActive(false);
            damageLabelTweener.Add(myPos);
        }
        // Parallel to damageLabel: 0 marks a free slot, 1 a label still on screen.
        activatedDamage = new int[damageLabel.Count];

        if (!PlayerInfo.Instance.DevRespoun)
        {
            barLabel.gameObject.SetActive(false);
        }

        RadialHealthBar.SetActive(false);

        // Starting empty makes the first armour hit start its effect ring from full.
        RadialArmor.fillAmount = 0;

    }

    /// <summary>
    /// Shows a respawn countdown only with DevRespoun on, rounded to one decimal (2.46 shows
    /// "2.5").
    /// </summary>
    public void ActivationSpoun(float time)
    {
        if (PlayerInfo.Instance.DevRespoun)
        {
            double value = System.Math.Round(time, 1);
            barLabel.gameObject.SetActive(true);
            barLabel.text = value.ToString();
        }
    }

    /// <summary>
    /// StopCoroutine by name only stops the coroutine started by that name; the per-slot label
    /// coroutines keep running and still free their slots.
    /// </summary>
    public void DeactivationSpoun()
    {
        RadialHealthBar.gameObject.SetActive(false);
        StopCoroutine("DeactivateDamageBar");
        barLabel.gameObject.SetActive(false);
        if (PlayerInfo.Instance.DevRespoun)
        {

        }
    }

    /// <summary>
    /// The first call only caches the Bonus child and leaves the label where it is; later calls
    /// move the label onto it before showing the rounded time.
    /// </summary>
    public void ChangeBonusTime(float time)
    {
        if (!Box)
        {
            Box = transform.parent.FindChild("Bonus");
        }
        else
        {
            barLabel.transform.position = Box.position;
        }
        barLabel.gameObject.SetActive(true);
        double value = System.Math.Round(time, 1);
        barLabel.text = value.ToString();
    }

    public void ChangeStatePrefab(int allLife, int CurrLife, int damage, int id, bool isArmor = false, bool isLastActivation = false)
    {
        ChangeState(allLife, CurrLife, damage, id, isArmor, isLastActivation);
    }

    /// <summary>
    /// Flat bars, hidden again by either DeactivateDamageBar coroutine.
    /// </summary>
    UIProgressBar healthBar;
    UIProgressBar armorBar;

    /// <summary>
    /// Shows the flat health or armour bar: the effect bar first jumps to the old value, then
    /// EffectBarChange drops it to the new one after 0.4 s, which gives the trailing loss.
    /// </summary>
    private void HealthBarLogic(int allLife, int CurrLife, int damage, int id, bool isArmor = false)
    {
        if (!isArmor)
        {
            healthBar.gameObject.SetActive(true);
        }
        else
        {
            armorBar.gameObject.SetActive(true);
        }

        if (healthBar.value > 0)
        {
            proggresBarEfect.value = healthBar.value;
        }
        else
        {
            proggresBarEfect.value = 1f;
        }

        float fill = 0;

        if (!isArmor)
        {
            fill = (float)CurrLife / (float)allLife;
            healthBar.value = fill;
        }
        else
        {
            fill = (float)CurrLife / (float)allArmor;
            armorBar.value = fill;
        }

        StartCoroutine(EffectBarChange(fill));


        isMoveUp = true;

        Vector3 barPosition = barLabel.transform.localPosition;
        barPosition.x -= 40f;

        if (!isArmor)
        {
            healthBar.transform.localPosition = barPosition;
        }
        else
        {
            armorBar.transform.localPosition = barPosition;
        }

        // Started by name, so DeactivationSpoun stops it by that name; it hides both flat bars
        // after one second.
        StartCoroutine("DeactivateDamageBar");
    }

    /// <summary>
    /// With isLastActivation true the dial is neither shown nor given a fresh one-second timer, so
    /// the values update without reopening it.
    /// </summary>
    private void RadialHealthBarLogic(int allLife, int CurrLife, int damage, int id, bool isArmor = false, bool isLastActivation = false)
    {
        if (!isLastActivation)
        {
            RadialHealthBar.SetActive(true);
        }

        if (allArmor > 0)
        {
            armorBackGround.SetActive(true);
        }
        else
        {
            armorBackGround.SetActive(false);
        }

        // A health hit empties both armour rings, so from then on the dial shows health only.
        if (!isArmor)
        {
        RadialArmor.fillAmount = 0;
        RadialArmorEffect.fillAmount = 0;
        }


        float fill = 0;

        if (!isLastActivation)
        {
            _timer = 1;
        }

        if (!isArmor)
        {

            // The effect ring starts at the life before this hit: allLife 100, CurrLife 60, damage
            // 15 gives effect 0.75 and fill 0.6, and 0.4 s later the effect drops to 0.6.
            float effectBar = (float)(CurrLife + damage) / (float)allLife;
            RadialHealthEffect.fillAmount = effectBar;

            fill = (float)CurrLife / (float)allLife;
            RadialHealth.fillAmount = fill;


            StartCoroutine(RadialEffectBarChange(fill));

            RadialHealthLabel.text = CurrLife.ToString();
            // CurrLife below zero gives a negative fill, and the label shows "0" instead.
            if (fill < 0)
            {
                RadialHealthLabel.text = "0";
            }
        }
        else
        {
            // During an armour hit the health rings stay full.
            RadialHealth.fillAmount = 1;
            RadialHealthEffect.fillAmount = 1f;

            float effectBar = (float)(CurrLife) + (float)(damage / allLife);
            // The effect ring starts from the previous armour fill, or from full when the ring was
            // empty, as after Start or a health hit.
            if (RadialArmor.fillAmount > 0)
            {
                RadialArmorEffect.fillAmount =RadialArmor.fillAmount ;
            }
            else
            {
                RadialArmorEffect.fillAmount = 1;
            }

            fill = (float)CurrLife / (float)allArmor;

            RadialArmor.fillAmount = fill;

            StartCoroutine(RadialEffectArmorBarChange(fill));
            RadialHealthLabel.text = CurrLife.ToString();

            // Once the armour fill reaches zero the label shows the allLife argument instead of
            // the armour value.
            if (fill <= 0)
            {
                RadialHealthLabel.text = allLife.ToString();
            }
            else {
                RadialHealthLabel.text = CurrLife.ToString();
            }
        }

        isMoveUp = true;

        // Uses the world position ChangeState has just given the bar label.
        Vector3 barPosition = barLabel.transform.position;
        barPosition.x += 1f;

        RadialHealthBar.transform.position = barPosition;


    }

    /// <summary>
    /// Entry point for each hit. It places the bar label, then optionally the dial, then optionally
    /// one floating damage number; the dial and the damage number are each gated by a PlayerInfo
    /// flag.
    /// </summary>
    public void ChangeState(int allLife, int CurrLife, int damage, int id, bool isArmor = false, bool isLastActivation = false)
    {
        positionToStart = HeadTransform.position;

        Debug.LogError("DAMAGE " + isArmor);

        // id 2 anchors to the parent's "Bonus" child, one unit left and up; every other id anchors
        // to the head's current position.
        if (id == 2)
        {
            Vector3 bonusPosition = transform.parent.FindChild("Bonus").position;
            bonusPosition.x -= 1f;
            bonusPosition.y += 1f;
            barLabel.transform.position = bonusPosition;
        }
        else
        {
            barLabel.transform.position = positionToStart;
        }
        // The bar label is hidden in both branches; with DevHealth on it also receives the current
        // life as text.
        if (PlayerInfo.Instance.DevHealth)
        {
            barLabel.gameObject.SetActive(false);
            barLabel.text = CurrLife.ToString();
        }
        else
        {
            barLabel.gameObject.SetActive(false);
        }

        if (PlayerInfo.Instance.ShowIndicator)
        {
            RadialHealthBarLogic(allLife, CurrLife, damage, id, isArmor, isLastActivation);
        }



        if (PlayerInfo.Instance.ShowEnemieDamage)
        {
            // Takes the first free slot of the seven; a hit is dropped when all are busy.
            for (int i = 0; i < damageLabel.Count; i++)
            {
                if (activatedDamage[i] == 0)
                {
                    activatedDamage[i] = 1;
                    damageLabelTweener[i].enabled = true;

                    if (id == 2)
                    {
                        // Bonus path: from base plus (32, 32), or (-68, -208) with
                        // needDouwnDamageText, rising 122 units, or 82 when shifted down; the
                        // label is put at the end point.
                        Vector3 damagePosition = barLabel.transform.localPosition;
                        damagePosition.y += 32;
                        damagePosition.x += 32;
                        if (needDouwnDamageText)
                        {
                            damagePosition.y -= 240;
                            damagePosition.x -= 100;
                        }
                        damageLabelTweener[i].from = damagePosition;

                        damagePosition.y += 120 + 2;
                        if (needDouwnDamageText)
                        {
                            damagePosition.y -= 40;
                        }
                        damageLabelTweener[i].to = damagePosition;
                        damageLabel[i].transform.localPosition = damagePosition;
                    }
                    else
                    {
                        // Other ids: from base plus (25, 70), or (-75, -90) when shifted down,
                        // rising 130 units.
                        Vector3 damagePosition = barLabel.transform.localPosition;
                        damagePosition.y += 70;
                        damagePosition.x += 25;
                        if (needDouwnDamageText)
                        {
                            damagePosition.y -= 160;
                            damagePosition.x -= 100;
                        }


                        damageLabelTweener[i].from = damagePosition;

                        damagePosition.y += 130;
                        damageLabelTweener[i].to = damagePosition;
                        damageLabel[i].transform.position = damagePosition;
                    }


                    damageLabelTweener[i].Play();
                    damageLabel[i].gameObject.SetActive(true);
                    damageLabel[i].text = damage.ToString();

                    // Frees this slot 0.7 s later.
                    StartCoroutine(DeactivateDamageBar(i));
                    break;
                }
            }
        }
    }

    bool isMoveUp;
    float moveUp;
    /// <summary>
    /// Head world position, refreshed at the start of each ChangeState.
    /// </summary>
    Vector3 positionToStart;

    /// <summary>
    /// Hides the radial bar once the one-second timer set in RadialHealthBarLogic has run out.
    /// </summary>
    void Update () {



        // _timer counts down in scaled time; once it is at or below zero the dial is hidden on any
        // frame it is active.
        if (_timer > 0)
        {
            _timer -= Time.deltaTime;
        }
        else
        {
            if (RadialHealthBar.gameObject.activeSelf)
            {
                RadialHealthBar.gameObject.SetActive(false);
            }
        }
        
    }
    public Transform HeadTransform;
    public Transform RootTransform;
    public UILabel barLabel;


    public UILabel barLabelBack;

    /// <summary>
    /// Cached by ChangeBonusTime on its first call.
    /// </summary>
    public Transform Box;

    /// <summary>
    /// damageLabel, damageLabelTweener and activatedDamage share the slot index.
    /// </summary>
    public List<UILabel> damageLabel;

    public List<TweenPosition> damageLabelTweener;

    int[] activatedDamage;
    int currDamageActive;

    UISprite RadialHealth;
    UISprite RadialHealthEffect;
    UISprite RadialArmor;
    UISprite RadialArmorEffect;

    GameObject RadialHealthBar;
    UILabel RadialHealthLabel;

    GameObject oldBar;

    /// <summary>
    /// Each hit starts its own copy; all wait the same 0.4 s, so they finish in start order and the
    /// latest hit's fill is the one left.
    /// </summary>
    IEnumerator RadialEffectBarChange(float fill)
    {
        yield return new WaitForSeconds(0.4f);
        RadialHealthEffect.fillAmount = fill;
    }

    IEnumerator RadialEffectArmorBarChange(float fill)
    {
        yield return new WaitForSeconds(0.4f);
        RadialArmorEffect.fillAmount = fill;
    }

    IEnumerator EffectBarChange(float fill)
    {
        yield return new WaitForSeconds(0.4f);

        proggresBarEfect.value = fill;
    }

    IEnumerator DeactivateRadialBar()
    {
        yield return new WaitForSeconds(1f);

    }

    IEnumerator DeactivateDamageBar()
    {
        yield return new WaitForSeconds(1f);

        healthBar.gameObject.SetActive(false);
        armorBar.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rewinds the slot's tween, hides its label and both flat bars, then marks the slot free.
    /// </summary>
    IEnumerator DeactivateDamageBar(int curr)
    {
        yield return new WaitForSeconds(0.7f);
        damageLabelTweener[curr].ResetToBeginning();
        damageLabel[curr].gameObject.SetActive(false);

        healthBar.gameObject.SetActive(false);
        armorBar.gameObject.SetActive(false);
        activatedDamage[curr] = 0;
    }

    /// <summary>
    /// Set to one second by each dial update not marked as last.
    /// </summary>
    [SerializeField]
    float _timer;

    /// <summary>
    /// Shifts floating damage numbers down and left; Start reads it once for the default tween
    /// paths and ChangeState reads it on every hit.
    /// </summary>
    public bool needDouwnDamageText = false;
}
