using UnityEngine;

/// <summary>
/// Scene bootstrap that locks autorotation to landscape and sometimes swaps two objects. It also
/// holds helpers that reset dev toggles and mark tutorials complete from saved progress.
/// </summary>
public class TEstScript : MonoBehaviour 
{
	public bool isDevVersion;
	
	public GameObject Obj1;
	public GameObject Obj2;
	
	void ResetDevFlags()
	{
		// Outside dev builds only the dev bar stays on, and every other dev toggle is cleared.
		if(!isDevVersion)
		{
		PlayerInfo.Instance.DevBar = true;
		PlayerInfo.Instance.DevUserInfo = false;
		PlayerInfo.Instance.DevRespoun= false;
		PlayerInfo.Instance.DevBarReload= false;
		PlayerInfo.Instance.DevBarMoney = false;
		PlayerInfo.Instance.DevHealth= false;
		PlayerInfo.Instance.DevHeadShot= false;
		PlayerInfo.Instance.DevLevelProgress= false;
		PlayerInfo.Instance.DevPauseShadow= false;
		}
	}
	
    void Start()
    {
        if (PlayerInfo.Instance.CurrLevel == 1)
        {
            Debug.Log("Curr Level = 1");

        }

        Debug.Log(Application.systemLanguage);
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    void Awake()
    {
        // Integer Range gives 1–9, so the swap happens one time in nine.
        int rand = UnityEngine.Random.Range(1, 10);
        if (rand == 2)
        {
            Obj1.SetActive(true);
            Obj2.SetActive(false);
        }
    }
	
	void CheckTutorial()
	{
		// A best score on level 1 with the level tutorial incomplete marks the remaining tutorials
		// done.
		if(!PlayerInfo.Instance.TutorialLevelComplet && PlayerInfo.Instance.LevelBestScore[1] > 0)
		{
			PlayerInfo.Instance.TutorialLocationComplet = true;
			PlayerInfo.Instance.TutorialBankComplet = true;
			PlayerInfo.Instance.TutorialShopComplet = true;
			PlayerInfo.Instance.TutorialSearchComplet = true;
			PlayerInfo.Instance.TutorialLevelCompletSecond = true;
		}
	}
}
