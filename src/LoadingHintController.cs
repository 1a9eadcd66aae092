/*
 * In Awake, sets this object's label to the localized hint named by the current level's location
 * config.
 */
using UnityEngine;
public class LoadingHintController : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        int lvl = PlayerInfo.Instance.CurrLevel;
        if (lvl == 999) lvl = 1;
        // Levels are 1-based, so level 1 reads index 0; 999 is treated as level 1.
        int advice = LocationConfig.Locations[lvl-1].Advice;
     GetComponent<UILabel>().text = LocalizationUI.Request("LoadingHint" + advice);
    }
	
    void Start()
    {
	
    }

    void Update()
    {
	
    }
}
