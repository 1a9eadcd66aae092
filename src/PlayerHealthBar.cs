/*
 * Shows the player's health and armour as two progress bars whose values are the current amount
 * divided by the maximum, both read from PlayerController.Instance. Init must run after the
 * controller has set Health and Armor, since it takes them as the maxima and fills both bars;
 * PlayerController.Awake calls it at that point. ChangeBar redraws from the controller's live
 * values after each change, and the two reset coroutines step the bars back up toward full.
 * ChangeBar and the finished reset coroutines call StopAllCoroutines, so a new change cancels any
 * refill in progress.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealthBar : MonoBehaviour
{
    public UIProgressBar HealthBar;
    public UIProgressBar ArmorBar;

    public UIProgressBar HealthBarEfect;
    public UIProgressBar ArmorBarEfect;

    public GameObject HealthBarBack;
    public GameObject ArmorBarBack;

    public UISprite HealthEfect;
    public UISprite ArmorEfect;

    public UILabel HealthLabel;
    public UILabel ArmorLabel;

    float _healthMax;
    float _armorMax;

    float _lastHealth;
    float _lastArmor;

    bool _armorActivation;
    [SerializeField]
    bool _healthActivation;


    /// <summary>
    /// Makes the same lookups as Init; each effect bar is the Foreground child of its main bar.
    /// </summary>
    void Start()
    {
        HealthBar = GameObject.FindGameObjectWithTag("PlayerHealthBar").GetComponent<UIProgressBar>();
        ArmorBar = GameObject.FindGameObjectWithTag("PlayerArmorBar").GetComponent<UIProgressBar>();

        HealthBarEfect = HealthBar.transform.FindChild("Foreground").GetComponent<UIProgressBar>();
        ArmorBarEfect = ArmorBar.transform.FindChild("Foreground").GetComponent<UIProgressBar>();

        // The effect foreground sits below the main bar; EffectBarChange lifts it by the same
        // amounts for one second.
        HealthBarEfect.foregroundWidget.depth = HealthBarEfect.foregroundWidget.depth - 2;
        ArmorBarEfect.foregroundWidget.depth = ArmorBarEfect.foregroundWidget.depth - 3;

    }

    public void Init()
    {
        HealthBar = GameObject.FindGameObjectWithTag("PlayerHealthBar").GetComponent<UIProgressBar>();
        ArmorBar = GameObject.FindGameObjectWithTag("PlayerArmorBar").GetComponent<UIProgressBar>();

        HealthBarEfect = HealthBar.transform.FindChild("Foreground").GetComponent<UIProgressBar>();
        ArmorBarEfect = ArmorBar.transform.FindChild("Foreground").GetComponent<UIProgressBar>();

        HealthBarEfect.foregroundWidget.depth = HealthBarEfect.foregroundWidget.depth - 2;
        ArmorBarEfect.foregroundWidget.depth = ArmorBarEfect.foregroundWidget.depth - 3;


        _healthMax = PlayerController.Instance.Health;
        _armorMax = PlayerController.Instance.Armor;

        _lastHealth = _healthMax;
        _lastArmor = _armorMax;

        HealthBar.value = 1;
        ArmorBar.value = 1;

        HealthBarEfect.value = 0;
        ArmorBarEfect.value = 0;
    }


    public void ResetHealthBar()
    {
        StartCoroutine("HealthBarTweenAll");
    }

    /// <summary>
    /// Adds 0.1 every 0.01 s, which is at least one frame per step, so about ten steps take an
    /// empty bar to full. On reaching 1 it stops every coroutine on this component.
    /// </summary>
    IEnumerator HealthBarTweenAll()
    {
        yield return new WaitForSeconds(0.01f);
        HealthBar.value += 0.1f;

        if (HealthBar.value < 1f)
        {
            StartCoroutine("HealthBarTweenAll");
        }
        else
        {
            StopAllCoroutines();
        }
    }

    public void ResetHealthBarNotTuttorial()
    {
        StartCoroutine("HealthBarTweenAllNotTuttorial");
    }

    /// <summary>
    /// Takes the same steps and raises armour too, but only the health value decides when to stop.
    /// </summary>
    IEnumerator HealthBarTweenAllNotTuttorial()
    {
        yield return new WaitForSeconds(0.01f);
        HealthBar.value += 0.1f;
        ArmorBar.value += 0.1f;

        if (HealthBar.value < 1f)
        {
            StartCoroutine("HealthBarTweenAllNotTuttorial");
        }
        else
        {
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Moves obj back to its bar, choosing the armour bar only for an object named BarArmor, then
    /// re-enables its alpha tween and hides it.
    /// </summary>
    public void DeactivateBar(GameObject obj, TweenAlpha alpha)
    {
        if (obj.name == "BarArmor")
        {
            obj.transform.position = ArmorBar.transform.position;
        }
        else
        {
            obj.transform.position = HealthBar.transform.position;
        }
        alpha.enabled = true;
        
        obj.SetActive(false);
    }

    /// <summary>
    /// Lifts the effect foregrounds for one second by the same depth amounts Start lowered them,
    /// then lowers them again and sets them to the given values.
    /// </summary>
    IEnumerator EffectBarChange(float armor, float health)
    {
        HealthBarEfect.foregroundWidget.depth = HealthBarEfect.foregroundWidget.depth + 2;
        ArmorBarEfect.foregroundWidget.depth = ArmorBarEfect.foregroundWidget.depth + 3;

        yield return new WaitForSeconds(1);

        HealthBarEfect.foregroundWidget.depth = HealthBarEfect.foregroundWidget.depth - 2;
        ArmorBarEfect.foregroundWidget.depth = ArmorBarEfect.foregroundWidget.depth - 3;

        HealthBarEfect.value = health;
        ArmorBarEfect.value = armor;
    }
    /// <summary>
    /// The damage argument is not used: the bars just show current / max from the controller, e.g.
    /// 60 / 120 = 0.5. With zero max armour, the armour bar shows 0.
    /// </summary>
    public void ChangeBar(int damage, bool needShow = true)
    {
        // Cancels any refill tween so it cannot overwrite the values set here.
        StopAllCoroutines();
        float _healthLast = PlayerController.Instance.Health;
        float _armorLast = PlayerController.Instance.Armor;

        _lastHealth = _healthLast;
        _lastArmor = _armorLast;

        float _healthCurr = _healthLast / _healthMax;
        float _armorCurr = _armorMax > 0 ? _armorLast / _armorMax : 0;


        HealthBar.value = _healthCurr;
        ArmorBar.value = _armorCurr;
    }

    void Update()
    {
    }
}
