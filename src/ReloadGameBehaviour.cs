/*
 * Runs a timed reload minigame drawn as a ring of 24 petal sprites. Init gives each petal a state
 * (a fixed layout on level 999, a random one otherwise) and starts Timer, which calls RunChamomile
 * once per step to light one petal and dim the one before it, going round the ring.
 * RunnerClickEvent scores a tap against the lit petal, clears isStart so stepping stops, and
 * starts WaittoClose to hide the ring. Update and ReloadComplet deactivate the object once
 * PlayerController's reloadTimeMax is at or below zero, and the shared isStart flag decides
 * whether stepping and tap scoring still run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReloadGameBehaviour : MonoBehaviour {
	public GameObject TutorialCursor;
	public GameObject TutorialCircle;
	public UISprite Runner;
	public UIEventListener RunnerClick;
	UIScrollBar scroll;
	[SerializeField]float value;
	[SerializeField]float speed;
	bool isStart;
	/// <summary>
	/// Counts reloads hit in a row: each state 2 or state 3 hit adds one, and a miss sets it back
	/// to 1.
	/// </summary>
	int reloadSuccess = 1;
	float curReload;
	/// <summary>
	/// Petal budgets whose defaults Awake replaces with the current weapon's config: greenSize is
	/// spent on state 2 petals, orangeSize on state 3, whiteSize on state 1, and complexity is how
	/// many adjacent petals each painted block covers.
	/// </summary>
	int greenSize = 8;
	int orangeSize = 4;
	int complexity = 2;
	int whiteSize = 12;
	bool reverse;
	
	SkillButtonBehaviour skill1;
	SkillButtonBehaviour skill2;
	SkillButtonBehaviour skill3;
	int vector;

	/// <summary>
	/// Offset taken off a petal's local position when it lights and added back when it dims, so
	/// only the lit petal sits shifted by minus this vector.
	/// </summary>
	public float Xpos;
	public float Ypos;
	public float Zpos;
	
	public List<UISprite> petals;
	/// <summary>
	/// Step delay in fixed timesteps: Timer waits time * Time.fixedDeltaTime between petals.
	/// </summary>
	public float time;
	public GameObject Fon;
	/// <summary>
	/// Petal codes: 0 blank, 1 drawn with reload_1 sprites, 2 with reload_3 sprites (a plain
	/// reload), 3 with reload_2 sprites (the advanced reload).
	/// </summary>
	public int[] petalsState;
	/// <summary>
	/// Index of the next petal RunChamomile lights, kept in 0..23; Init does not reset it, so a new
	/// round starts where the last one stopped.
	/// </summary>
	int currpetals;
	void Awake(){
		RunnerClick = GetComponent<UIEventListener>();
		scroll = transform.GetComponent<UIScrollBar>();	
		petals = new List<UISprite>();
		for(int i = 0; i < 24; i++){
			UISprite spr = transform.FindChild("petals"+i).GetComponent<UISprite>();
			petals.Add(spr);
		}
		Fon = transform.FindChild("Sprite 1").gameObject;
		// One state per petal, indexed like petals; both must stay 24 long because RunChamomile
		// wraps to index 23 directly.
		petalsState = new int[24];
		int level = PlayerInfo.Instance.CurrLevel;
		// Level 999 makes Init use the fixed tutorial layout.
		if(level == 999){
			isTutorial = true;
		}else if(level < 7){
			isFirstLocation = true;
		}
		
		WeaponType weapon = PlayerInfo.Instance.PlayerWeapon;
		greenSize = PlayerWeaponConfig.Weapon[weapon].GreenLepets;
		orangeSize = PlayerWeaponConfig.Weapon[weapon].OrangeLepets;
		complexity = PlayerWeaponConfig.Weapon[weapon].Complexity;
		whiteSize = PlayerWeaponConfig.Weapon[weapon].WiteLepets;
		time = PlayerWeaponConfig.Weapon[weapon].Speed;
		Debug.LogError("COMPLEXITY"+complexity);
	}

	// Use this for initialization
	void Start () {
	}
	/// <summary>
	/// The tap is judged against the lit petal, the one before currpetals, since RunChamomile has
	/// already advanced currpetals past it.
	/// </summary>
	public void RunnerClickEvent(GameObject go){
		Debug.Log("click");
		if(isStart){
			int lit = currpetals > 0 ? currpetals - 1 : 23;
			// State 2 ends the reload at once and adds 25 to reloadAll; state 3 adds 50 and also
			// starts the advanced reload.
			if(petalsState[lit] == 2){
				PlayerController.Instance.reloadTimeMax = 0;
				UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("Reload Complet"), false);
				UiController.Instance.reloadAll += 25;
				reloadSuccess++;
				isStart = false;
			}
			else if(petalsState[lit] == 3){
				PlayerController.Instance.reloadTimeMax = 0;
				UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("Reload Complet Advance"), false);
				UiController.Instance.reloadAll += 50;
				reloadSuccess+=1;
				PlayerController.Instance.AdvanceReloadActive();
				isStart = false;
			}else {
				// A miss costs min(Score, 100) from reloadAll: a Score of 250 takes off 100, a
				// Score of 40 takes off 40.
				int i = UiController.Instance.Score;
				if(i > 100){
					i = 100;
					UiController.Instance.reloadAll -= i;
				}else if(i <= 100){
					UiController.Instance.reloadAll -= i;
				}
				// A miss adds 2.0 to reloadTimeMax and sets needToHide, so WaittoClose leaves the
				// object active and Update deactivates it only once reloadTimeMax is at or below
				// zero.
				PlayerController.Instance.reloadTimeMax += 2.0f;
				UiEfectController.Instance.ReloadTextActiv(LocalizationUI.Request("Reload Fail"), true);
				reloadSuccess = 1;
				isStart =  false;
				needToHide = true;
				AudioManager.Instance.PlaySound(0);
			}
			Debug.Log("Double click");
			// isStart is already false here, so Timer stops rescheduling itself after its current
			// wait.
			StartCoroutine("WaittoClose");
		}
		// On the tutorial level's first reload any tap, even one outside a round, ends the
		// tutorial step and hides the ring at once.
		if(PlayerInfo.Instance.CurrLevel == 999)
		if(TutorialBehaviour.Instance.firstReload)
		{
			TutorialBehaviour.Instance.FirstReloadDeactivate();
			for(int i=0; i<petals.Count; i++)
			{
				petals[i].gameObject.SetActive(false);
			}
			TutorialCircle.SetActive(false);
			TutorialCursor.SetActive(false);
			gameObject.SetActive(false);
			TutorialCircle.SetActive(false);
			TutorialCursor.SetActive(false);
		}
	}
	private bool needToHide;
	/// <summary>
	/// After 0.5 s hides every petal, the tutorial marks and the background; the object itself is
	/// deactivated here only after a hit, and after a miss needToHide leaves that to Update.
	/// </summary>
	IEnumerator WaittoClose(){
		yield return new WaitForSeconds(0.5f);
		for(int i = 0; i < petals.Count; i++){		
			petals[i].gameObject.SetActive(false);	
			TutorialCircle.SetActive(false);
			TutorialCursor.SetActive(false);		
		}	
		Fon.SetActive(false);
		if(!needToHide){			
			gameObject.SetActive(false);
			TutorialCircle.SetActive(false);
			TutorialCursor.SetActive(false);
		}
	}
	/// <summary>
	/// Ends the reload outside the tap path: zeroes reloadTimeMax and stops stepping, and
	/// deactivating the object also stops its coroutines.
	/// </summary>
	public void ReloadComplet(){
		PlayerController.Instance.reloadTimeMax = 0;
		UiEfectController.Instance.ReloadComplet();
		isStart = false;
		gameObject.SetActive(false);
	}

	private bool isTutorial;
	private bool isFirstLocation;

	#region SortPetals
	/// <summary>
	/// Fixed tutorial layout: petals 0 to 6 and 20 to 23 get state 3, petals 7 to 17 state 2,
	/// petals 18 and 19 state 1, and petal 5 starts drawn lit.
	/// </summary>
	void SortPetalsTutorial(){
		if(TutorialBehaviour.Instance.firstReload){
			TutorialBehaviour.Instance.FirstReload();
		}
		int i = 16;
		int j = 6;
		int complex = complexity;
		int w = 2;
		Fon.SetActive(true);
		for(int k = 0; k < petals.Count; k++){
			try{	
				petals[k].gameObject.SetActive(true);
				if(k>=0 && k<=6){
					petalsState[k] = 3;
					petals[k].spriteName = "reload_2_empty";
					petals[k].width =  18;
					petals[k].height = 61;
					// Petals 0 to 6 are shifted here and petal 5 shifted back, matching the offset
					// RunChamomile takes off when it lights a petal and puts back when it dims
					// one.
					petals[k].transform.localPosition += new Vector3(Xpos,Ypos,Zpos);
					if(k == 5){ 
						petals[k].spriteName = "reload_2_effect";
						petals[k].width =  25;
						petals[k].height = 61;
						petals[k].transform.localPosition -= new Vector3(Xpos,Ypos,Zpos);
					}
				}else if(k<=17){
					petalsState[k] = 2;
					petals[k].spriteName = "reload_3_empty";
				}else if(k==18  || k== 19){
					petalsState[k] = 1;
					petals[k].spriteName = "reload_1_empty";
				}else {
					petalsState[k] = 3;
					petals[k].spriteName = "reload_2_empty";
				}
			}catch{
				Debug.Log(k);
			}
		}
	}

	/// <summary>
	/// Random layout: every petal starts at state 0, then each pass over the ring paints a block of
	/// complexity petals wherever a blank petal is followed by another blank one, taking one unit
	/// from that colour's budget per petal. Passes stop once any budget is at or below zero, or
	/// after 99 passes. RunChamomile never lights a petal left at 0, and a tap on one counts as a
	/// miss.
	/// </summary>
	void SortPetalsFirstLocation(){
		int i = greenSize;
		int j = orangeSize;
		int complex = complexity;
		int w = whiteSize;
		Fon.SetActive(true);
		for(int k = 0; k < petals.Count; k++){
			try{	
				petals[k].gameObject.SetActive(true);
				petalsState[k] = 0;			
			}catch{
				Debug.Log(k);
			}
			petals[k].spriteName = "reload_1_empty";
		}
		int x = petals.Count - complex - 1;
		int o = 100;
		// The budgets are checked here only between passes; within a pass the fallbacks in each
		// case keep painting from whatever budgets remain. With greenSize 8 and complexity 2, for
		// example, at most four state 2 blocks of two petals are painted.
		while(i > 0 && ( w> 0 && j > 0)){
			o--;		
			if(o<=0){
				break;
			}
			for(int k = 0; k < petals.Count; k++){
				if(petalsState[k] == 0 && petalsState[k+1] == 0){
					// Random.Range with int bounds excludes the maximum, so q is 2 or 3: case 2
					// tries a state 2 block first and case 3 a state 3 block first, each falling
					// back to the other budgets.
					int q = Random.Range(2,4);
					Debug.Log(q);
					switch(q){
						case 1:
							if(w > 0){
								for(int m = 0; m < complex; m++){		
									petalsState[k + m] = 1;
									petals[k + m].spriteName = "reload_1_empty";
									w--;
								}
							}else if(i > 0){
								for(int m = 0; m < complex; m++){
									petalsState[k + m] = 2;
									petals[k + m].spriteName = "reload_3_empty";
									i--;	
								}
							}else if(j > 0){
								for(int m = 0; m < complex; m++){
									petalsState[k + m] = 3;
									petals[k + m].spriteName = "reload_2_empty";
									j--;	
								}
							}
							break;
						case 2:
							if(i > 0){
								for(int m = 0; m < complex; m++){
									petalsState[k + m] = 2;
									petals[k + m].spriteName = "reload_3_empty";
									i--;	
								}
							}else if(w > 0){
								for(int m = 0; m < complex; m++){		
									petalsState[k + m] = 1;
									petals[k + m].spriteName = "reload_1_empty";
									w--;
								}
							}else if(j > 0){
								for(int m = 0; m < complex; m++){
									petalsState[k + m] = 3;
									petals[k + m].spriteName = "reload_2_empty";
									j--;	
								}
							}
							break;
						case 3:
							if(j > 0){
								for(int m = 0; m < complex; m++){
									petalsState[k + m] = 3;
									petals[k + m].spriteName = "reload_2_empty";
									j--;	
								}
							}else if(w > 0){
								for(int m = 0; m < complex; m++){		
									petalsState[k + m] = 1;
									petals[k + m].spriteName = "reload_1_empty";
									w--;
								}
							}
							else if(i > 0){
								for(int m = 0; m < complex; m++){
									petalsState[k + m] = 2;
									petals[k + m].spriteName = "reload_3_empty";
									i--;	
								}
							}
							break;
					}
				}
			}
		}
	}
	/// <summary>
	/// Alternative random layout: all petals start at state 1, and each pass rolls 0 to 4 for every
	/// state 1 petal, painting a state 2 block on 2 and a state 3 block on 3; only the green budget
	/// or the 19-pass limit ends it.
	/// </summary>
	void SortPetals(){
		int i = greenSize;
		int j = orangeSize;
		
		int complex = complexity;
		int w = whiteSize;
		Debug.LogError("COMPLEXITY"+complex);
		Fon.SetActive(true);
		for(int k = 0; k < petals.Count; k++){
			try{	
				petals[k].gameObject.SetActive(true);
				petalsState[k] = 1;			
			}catch{
				Debug.Log(k);
			}
			petals[k].spriteName = "reload_1_empty";
		}
		int x = petals.Count - complex - 1;
		int o = 20;
		Debug.LogError(i);
		while(i > 0){
			Debug.LogError("while /" + complex);
			o--;
			if(o<=0){
				break;
			}
			for(int k = 0; k < petals.Count; k++){
				Debug.LogError("for /");
				if(petalsState[k] == 1){
					Debug.LogError("if /"+petalsState[k]);
					int l = Random.Range(0,5);
					switch(l){
					case 2:
						if(i > 0){
							for(int m = 0; m < complex; m++){
								petalsState[k + m] = 2;
								petals[k + m].spriteName = "reload_3_empty";
								i--;	
						}
						}
						break;
					case 3:
						if(j > 0){
							for(int m = 0; m < complex; m++){
								petalsState[k + m] = 3;
								petals[k + m].spriteName = "reload_2_empty";
								j--;	
							}
						}
						break;
					}
				}
			}
		}
	}
	#endregion
	/// <summary>
	/// Starts a round: sets isStart so taps are scored, lays out the petals, shows the circle (and
	/// the cursor below level 6) and schedules the first step.
	/// </summary>
	public void Init(){
		isStart = true;
		value = 0;	
		speed = 1;
		curReload = 0;
		// Every level except the tutorial uses SortPetalsFirstLocation here.
		if(isTutorial){
			SortPetalsTutorial();
		}else {
			SortPetalsFirstLocation();
		}
		TutorialCircle.SetActive(true);
		if(PlayerInfo.Instance.CurrLevel < 6)
		TutorialCursor.SetActive(true);
		StartCoroutine("Timer");
	}
	/// <summary>
	/// Moves the runner one petal: the petal at currpetals gets its effect sprite, width 25 and the
	/// offset removed, and the previous one gets its empty sprite, width 18 and the offset
	/// restored. Petals in state 0 match no case and are left as they are. From index 0 the
	/// previous petal is 23, so the ring wraps, and currpetals goes back to 0 after 23.
	/// </summary>
	void RunChamomile(){
		switch(petalsState[currpetals]){
			case 1:
				petals[currpetals].spriteName = "reload_1_effect";
				petals[currpetals].width =  25;
				petals[currpetals].height = 61;
				petals[currpetals].transform.localPosition -= new Vector3(Xpos,Ypos,Zpos);
				break;
			case 2:
				petals[currpetals].spriteName = "reload_3_effect";
				petals[currpetals].width =  25;
				petals[currpetals].height = 61;
				petals[currpetals].transform.localPosition -= new Vector3(Xpos,Ypos,Zpos);
				break;
			case 3:
				petals[currpetals].spriteName = "reload_2_effect";
				petals[currpetals].width =  25;
				petals[currpetals].height = 61;
				petals[currpetals].transform.localPosition -= new Vector3(Xpos,Ypos,Zpos);
				break;
		}
		if(currpetals > 0){
			switch(petalsState[currpetals - 1]){
				case 1:
					petals[currpetals-1].spriteName = "reload_1_empty";
					petals[currpetals-1].width = 18;
					petals[currpetals-1].height = 61;
					petals[currpetals-1].transform.localPosition += new Vector3(Xpos,Ypos,Zpos);
					break;
				case 2:
					petals[currpetals-1].spriteName = "reload_3_empty";
					petals[currpetals-1].width = 18;
					petals[currpetals-1].height = 61;
					petals[currpetals-1].transform.localPosition += new Vector3(Xpos,Ypos,Zpos);
					break;
				case 3:
					petals[currpetals-1].spriteName = "reload_2_empty";
					petals[currpetals-1].width = 18;
					petals[currpetals-1].height = 61;
					petals[currpetals-1].transform.localPosition += new Vector3(Xpos,Ypos,Zpos);
					break;
			}
		}else {
			switch(petalsState[23]){
				case 1:
					petals[23].spriteName = "reload_1_empty";
					petals[23].width = 18;
					petals[23].height = 61;
					petals[23].transform.localPosition += new Vector3(Xpos,Ypos,Zpos);
					break;
				case 2:
					petals[23].spriteName = "reload_3_empty";
					petals[23].width = 18;
					petals[23].height = 61;
					petals[23].transform.localPosition += new Vector3(Xpos,Ypos,Zpos);
					break;
				case 3:
					petals[23].spriteName = "reload_2_empty";
					petals[23].width = 18;
					petals[23].height = 61;
					petals[23].transform.localPosition += new Vector3(Xpos,Ypos,Zpos);
					break;
			}
		}
		currpetals++;
		if(currpetals >= petals.Count){
			currpetals = 0;
		}
	}
	IEnumerator Timer(){
		// With time 5 and a fixedDeltaTime of 0.02, each step waits 0.1 s. The chain restarts only
		// while isStart holds, so after a tap it ends once its current step has run.
		yield return new WaitForSeconds(time*Time.fixedDeltaTime);
		RunChamomile();
		if(isStart){
			StartCoroutine("Timer");	
		}
	}
	void Update(){
		// Nothing here runs while paused. During a round the ring hides once reloadTimeMax is at
		// or below zero; after a miss, needToHide keeps checking for that and then clears itself.
		if(!LevelLogic.Instance.isPause){
			if(isStart){
					curReload += Time.deltaTime;
					if(PlayerController.Instance.reloadTimeMax <= 0){
						gameObject.SetActive(false);
						TutorialCircle.SetActive(false);
					TutorialCursor.SetActive(false);
						
					}
			}else if(needToHide){
					curReload += Time.deltaTime;
					if(PlayerController.Instance.reloadTimeMax <= 0){		
						needToHide = false;
						gameObject.SetActive(false);
						TutorialCircle.SetActive(false);
						TutorialCursor.SetActive(false);
					}
			}
		}
	}
}
