/*
 * Drives the tutorial for one scene and exposes itself through the static Instance. Awake fills
 * the localization cache with nine help keys. Start wires three buttons that page from Tutorial1
 * to Tutorial2 to Tutorial3 and then show TapToStart. The public methods mostly come in pairs: one
 * shows a panel and sets Time.timeScale to 0, and its partner hides the panel and sets it back to
 * 1. The first* flags and the canShoot and VaitFirstHideDamage fields are changed along the way.
 */
using UnityEngine;

public class TutorialBehaviour : MonoBehaviour {

    public static TutorialBehaviour Instance;

    public GameObject Tutorial1;
    public UIEventListener TutorialButton1;
    public GameObject Tutorial2;
    public UIEventListener TutorialButton2;
    public GameObject Tutorial3;
    public UIEventListener TutorialButton3;
    public GameObject TapToStart;
    public GameObject FirstEnemieStep;
    public GameObject FirsAngryStep;
    public GameObject FirstInveruable;
    public GameObject FirstHide;
    public UIEventListener FirstHideButton;
    public GameObject ReloadStep;
    public GameObject DownButton;

    /// <summary>
    /// True only between FirstHideStep and FirstHideButtonClick.
    /// </summary>
    public bool VaitFirstHideDamage;

    public bool isTutorial = true;
    public bool firstEnemie = true;
    public bool firstAngry = true;
    public bool firstHide = true;
    public bool firstReload = true;
    public bool firstInvurable = true;

    /// <summary>
    /// FirstEnemie, FirsInverubleEvent and FirstHideStep set this true; their closing methods set
    /// it false, except FirstHideButtonClick, which leaves it true.
    /// </summary>
    public bool canShoot;

    void Awake()
    {
        Instance = this;
        // These calls only fill LocalizationUI's cache for the current language; a later language
        // change clears it.
        LocalizationUI.Request("help_level_20");
        LocalizationUI.Request("help_level_21");
        LocalizationUI.Request("help_level_22");
        LocalizationUI.Request("help_level_23");
        LocalizationUI.Request("help_level_24");
        LocalizationUI.Request("help_level_25");
        LocalizationUI.Request("help_level_26");
        LocalizationUI.Request("help_level_27");
        LocalizationUI.Request("help_level_28");
    }

	// Use this for initialization
	void Start () {

        // Start runs once per component, so each handler is added only once.
        TutorialButton1.onClick += TutorialStep1Click;
        TutorialButton2.onClick += TutorialStep2Click;
        TutorialButton3.onClick += TutorialStep3Click;

        FirstStep();

        // This is set after FirstStep, so shooting starts disabled while the first page is shown.
        canShoot = false;

	}

    public void FirstReload()
    {
        // FirstReload can pause the game again and again until FirstReloadDeactivate clears
        // firstReload; after that, both methods do nothing.
        if (firstReload == true)
        {
            Time.timeScale = 0;
            ReloadStep.SetActive(true);

        }
    }
    public void FirstReloadDeactivate()
    {
        if (firstReload == true)
        {
            Time.timeScale = 1;
            ReloadStep.SetActive(false);
            firstReload = false;
        }
    }

    public void FirstHideButtonClick()
    {
        Time.timeScale = 1;
        FirstHide.SetActive(false);
        canShoot = true;
        VaitFirstHideDamage = false;
    }
    public void FirsAngryClick()
    {
        Time.timeScale = 1;
        FirsAngryStep.SetActive(false);
    }
    public void FirsAngryEvent()
    {
        Time.timeScale = 0;
        FirsAngryStep.SetActive(true);
    }
    public void FirstInverubleClick()
    {
        Time.timeScale = 1;
        FirstInveruable.SetActive(false);
        // Each flag is cleared at a different point: firstInvurable when its panel closes,
        // firstEnemie on exit, firstHide when its panel opens, and firstAngry in FirstAngry.
        firstInvurable = false;
        canShoot = false;
    }
    public void FirsInverubleEvent()
    {
        Time.timeScale = 0;
        FirstInveruable.SetActive(true);
        canShoot = true;
    }
    public void FirstEnemie()
    {
        Time.timeScale = 0;
        FirstEnemieStep.SetActive(true);
        canShoot = true;
    }
    public void FirstEnemiesExit()
    {
        Time.timeScale = 1;
        FirstEnemieStep.SetActive(false);
        // This is the same object as this one, as long as Instance still points here.
        Instance.firstEnemie = false;
        canShoot = false;
    }
    /// <summary>
    /// Unlike FirsAngryEvent, this clears firstAngry and also shows DownButton.
    /// </summary>
    public void FirstAngry()
    {
        FirsAngryStep.SetActive(true);
        Time.timeScale = 0;
        firstAngry = false;
        DownButton.SetActive(true);
    }
    public void DeactivateFirstAngry()
    {
        Time.timeScale = 1;
        FirsAngryStep.SetActive(false);
    }

    /// <summary>
    /// Shows the first page and its button, and hides FirstHide, TapToStart and the later pages.
    /// </summary>
    void FirstStep()
    {
        TapToStart.gameObject.SetActive(false);
        Tutorial1.SetActive(true);
        TutorialButton1.gameObject.SetActive(true);
        FirstHide.SetActive(false);



        Tutorial2.SetActive(false);
        Tutorial3.SetActive(false);
    }
    public void FirstHideStep()
    {
        Time.timeScale = 0;
        FirstHide.SetActive(true);
        Instance.firstHide = false;
        canShoot = true;
        VaitFirstHideDamage = true;
    }

    void TutorialStep2Click(GameObject go)
    {
        Tutorial2.SetActive(false);
        Tutorial3.SetActive(true);
        TutorialButton2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Swaps the buttons so that only TutorialButton2 is active; TutorialButton3 is never toggled
    /// in this class.
    /// </summary>
    void TutorialStep1Click(GameObject go)
    {
        Tutorial1.SetActive(false);
        Tutorial2.SetActive(true);
        TutorialButton2.gameObject.SetActive(true);
        TutorialButton1.gameObject.SetActive(false);
    }

    /// <summary>
    /// The last page leaves Time.timeScale and canShoot unchanged.
    /// </summary>
    void TutorialStep3Click(GameObject go)
    {
        TapToStart.SetActive(true);
        Tutorial3.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
