/*
 * Drives one skill button: a cooldown read from the skill's config at the player's skill level, a
 * fill sprite showing its progress, and a press handler that fires the skill through
 * PlayerController when the cooldown has run out or a game bonus makes it free. Start decides
 * whether the skill is open and whether the bonus covers it, Update counts the cooldown down, and
 * ActivateSkill restarts it.
 */
using UnityEngine;

public class SkillButtonBehaviour : MonoBehaviour {
    public SkillType Type;
	public UISprite FillSprite;
	public UIEventListener EventListener;
	float timerToClick;
	public float currTimeToClick;
	bool CanUpdate;
	bool isBonusCanUse = false;
	// Use this for initialization
	void Start () {
        int conv = BasicParams.SkillTypeToInt(Type);
        int currSkillLvl = PlayerInfo.Instance.Skills[conv];
        // The button starts on full cooldown, so the skill can't be used at first unless the bonus
        // covers it.
        timerToClick = SkillConfig.Skills[Type].Time[currSkillLvl];
		currTimeToClick = timerToClick;
		EventListener.onPress += SkillButtonPress;
		// With the bonus on, its Add value picks the free skills: 4 frees all three cases, while
		// 3, 2 and 1 free only case 0, 1 or 2.
		int curBonus = 0;
		if(PlayerInfo.Instance.GameBonus1Activate){
			curBonus = GameBonusConfig.Bonuses[GameBonusEnum.Bonus0].Add;
			Debug.Log("Bonus"+curBonus);
		}
		switch(conv){
			case 0:
	        	if(PlayerInfo.Instance.AirStrikeOpen){
	        		CanUpdate = true;
	        	}
	        	if(curBonus == 3 || curBonus == 4){
	        		isBonusCanUse = true;
	        	}
	        break;
			case 1:
	            if(PlayerInfo.Instance.AngryOpen){
	                CanUpdate = true;
	            }
	        	if(curBonus == 2 || curBonus == 4){
	        		isBonusCanUse = true;
	        	}
	        break;
			case 2:
		        if(PlayerInfo.Instance.ImmortalOpen){
		        	CanUpdate = true;
		        }
	        	if(curBonus == 1 || curBonus == 4){
	        		isBonusCanUse = true;
	        	}
	        break;
			default:
				CanUpdate = false;
			break;
		}
	}

	/// <summary>
	/// Only the press-down edge fires the skill; the release is ignored.
	/// </summary>
	void SkillButtonPress(GameObject go, bool state){
		if(state){
			SkillButtonClick(go);
		}
	}

	void ActivateSkill(){
		// Blocked while the player runs another animation or is reloading. AirStrike keeps its
		// cooldown and bonus when NewAirStriceLogick refuses; each other path clears the bonus for
		// the three skills, restarts the full cooldown and starts UseSomeAnimationEnum on
		// PlayerController.
		if(!PlayerController.Instance.UseSomeAnimation && !PlayerController.Instance.isReloaded){
            Debug.Log("click");
			if(Type == SkillType.Angry) {
				isBonusCanUse = false;
				AudioManager.Instance.PlaySound(24);
           		PlayerController.Instance.AngryActivation();
				PlayerInfo.Instance.AllUseSkill += 1;
			} else if(Type == SkillType.Immortal){
				isBonusCanUse = false;
				AudioManager.Instance.PlaySound(5);
				PlayerController.Instance.ImmortalActivation();
				PlayerInfo.Instance.AllUseSkill += 1;
			} else if(Type == SkillType.AirStrike) {
           		Debug.Log("AIR CLICK");
           		if(LevelLogic.Instance.NewAirStriceLogick()) {
					isBonusCanUse = false;
					PlayerInfo.Instance.AllUseSkill += 1;
				} else {
                    UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("CanUseAirStrice"), false);
					return ;
				}
			}
			currTimeToClick = timerToClick;
			PlayerController.Instance.StartCoroutine(PlayerController.Instance.UseSomeAnimationEnum());
		}else {
            UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("CanUseAnimation"), false);
		}
	}
	void SkillButtonClick(GameObject go){
		if(currTimeToClick <= 0){
			ActivateSkill();
		}else if(isBonusCanUse){
			Debug.Log("isBonusCanUse");
			ActivateSkill();
		}else {
			Debug.Log("isBonusCanUse False");
			UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("Level_SkillNotActive"), false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// A pending bonus pins the fill full and the cooldown at its start value. Otherwise an
		// open skill counts down while not paused: timerToClick 10 with 2.5 s left gives a fill of
		// 1 - 2.5 / 10 = 0.75. A skill that isn't open shows an empty fill.
		if(isBonusCanUse) {
			FillSprite.fillAmount = 1;
			currTimeToClick = timerToClick;
		} else if(CanUpdate){
		if(!LevelLogic.Instance.isPause){
			if(currTimeToClick > 0){
				currTimeToClick-= Time.deltaTime;
				FillSprite.fillAmount = (1-(currTimeToClick / timerToClick));
			}else {
				FillSprite.fillAmount = 1;
			}
			}
		}else{ 
			FillSprite.fillAmount = 0;
		}
	}
}
