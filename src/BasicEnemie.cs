/*
 * Runs one on-screen enemy through activation, a brief peek, player taps, damage, hiding, a
 * vulnerable state and death. Activation calls fill the stats from EnemieConfig for the type
 * given, pick the soldier, sniper or grenader model by activID, and start the vulnerability roll.
 * OnMouseDown is the player's shot. It calls Damage, which uses CalculateDamage to reduce armor
 * before health. Lethal damage stops every coroutine and runs Die, which awards score, money and
 * fuel, then chains into Deactivate to hide the model and free its spawn count. Many coroutines
 * are started by string name, so StopCoroutine and StopAllCoroutines can stop them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public abstract class BasicEnemie : MonoBehaviour, IEnemie
{
#region Param

	/// <summary>
	/// Maximum health, loaded in ActivateEnemies; _health is the current value that Damage reduces.
	/// </summary>
	public int Health = 1;
	public bool CanDieRight;	
	public bool CanDieLeft;	
	public bool HideDown;	
	public bool HideLeft;	
	public bool HideRight;	

	public bool BonusSpoun;

	public GameObject soldier;
	public GameObject sniper;
	public GameObject grenader;

	public float TimerToShoot;
	/// <summary>
	/// Reset to zero on activation and read by CalculateScore and ColorChange; smaller values give
	/// a higher score.
	/// </summary>
	public float _timerToShoot;

	public EnemiesHealthBar Bar;

	public GameObject Bonus;

	public GameObject HitEffect;
	public GameObject DeathEffect;

	public GameObject CrossHair;
	public GameObject ScoreText;

	public int _health;
	public int damage;
	public int agro;
	public int ammo;
	public int ammoMax;
	public int armor;
	
	public Animator anim;

	public float CrosHairTime;

	public GameObject enemieChild;

	public bool _needToHide;
	public float _needToUp;
	public bool isHide;
	public float _hideTime = 999f;
	public GameObject _HideEfect;

	public bool isActivated;
	public bool activationTimer;
	public float timerTime;
	public int activID;
	public int TypeID;
	public float bonusTime;
	public bool bonusNeedToDeactivate;
	/// <summary>
	/// ActivateEnemies sets this to 1, which lets PreActivate peeks take reduced damage; while it
	/// is 3, Damage ignores every hit.
	/// </summary>
	public int CurrActivIDType;

	public float shootAmmoT;
	public float shootAmmoTCurr;

	public float reloadTime;
	public float reloadTimeCurr;
	public bool isReload;

	public BoxCollider2D boxMain;
	public BoxCollider2D boxHead;

	public int Score;
	public int Money;
	public int MoneyType;

	public bool isPreActive;
	public bool _isFirsAnim;

	/// <summary>
	/// The recolour and fade loops walk the renderers filled by FindPart; DieAlphaChange reads
	/// index 1, so at least two are required.
	/// </summary>
	public List<MeshRenderer> EnemiePart;

	public bool isShootEfect;

	private bool isDie;

	public bool isVulnerable;
	public bool isNeedToVulnerable;
	
	public Vector3 startPosition;
	public bool needVulnerubleCorutine;
	public int vulnerableValue = 50;
	public int currBehabiour;
	public int FuelDropChance;
	public int FuelDropped;

#endregion

#region Init
	public virtual void Start()
	{		
		boxMain = GetComponent<BoxCollider2D>();
		// Collider size is fixed here and enlarged by 1.3 on screens narrower than 1000 pixels,
		// giving 2.379 by 1.56.
		boxMain.size = new Vector2(1.83f, 1.2f);
		
		if(Screen.width < 1000){
			boxMain.size = boxMain.size * 1.3f;
		}
        
		Bar = transform.FindChild("Bar").GetComponent<EnemiesHealthBar>();

		// Subclasses fill EnemiePart here; this must run before anything recolours parts.
		FindPart();

		if(DeathEffect)
		{
			DeathEffect.SetActive(false);
		}

		startPosition = this.transform.position;

        // soldier must already be assigned by the inspector or a subclass before base.Start runs.
        soldier.SetActive(false);

	}
	
	public virtual void FindPart()
	{
		
	}
	#endregion
	
	#region Behaviour	

	 public virtual IEnumerator VurnelableCheck()
	{
		// Rolls every five seconds until it succeeds; with vulnerableValue 50 the roll 0–99
		// succeeds half the time, and it only flags isNeedToVulnerable for ActivateVulneruble to
		// act on.
		yield return new WaitForSeconds(5f);
		int random = UnityEngine.Random.Range(0, 100);
		if (random < vulnerableValue) {
			isNeedToVulnerable = true;
		}
		else {
			StartCoroutine("VurnelableCheck");
		}
		
	}
	

	public void AnimDie()
	{
		if(CanDieLeft)
		{
			anim.SetTrigger("isDead");
		}
		else if(CanDieRight)
		{
			anim.SetTrigger("isDead2");
		}
		else
		{		
			// Range is max-exclusive, so rand is 0–4 and "isDead" plays three times in five.
			int rand = UnityEngine.Random.Range(0, 5);
			if(rand < 3)
			{
				anim.SetTrigger("isDead");
			}
			else 
			{
				anim.SetTrigger("isDead2");
			}
		}
	}
	
	public virtual void Damage(int damage = 0, bool isHeadshot = false)
	{	
		// Hits are ignored while the game is paused through a zero time scale.
		if(Time.timeScale!=0)
		{
			if(CurrActivIDType == 3)
				return;
				
			if(_health > 0)	
			{
				int DamageToDeal;	
	
				// A zero damage means a player tap, computed from the weapon and reported to
				// PlayerController.Shoot. Any other value is applied as given and is not reported.
				if(damage == 0)
				{
					DamageToDeal = CalculateDamage(isHeadshot);
				}
				else
				{
					DamageToDeal = damage;
				}
				
				if(armor > 0)
				{
					_needToHide = true;
					// Armor absorbs first; e.g. armor 5 and 8 damage leave armor −3, and the
					// overflow is added to _health, so health drops by 3. If armor lands exactly
					// on zero, health is untouched.
					armor -= DamageToDeal;
					Bar.ChangeStatePrefab(Health, armor, DamageToDeal, TypeID, true, false);
					if(armor < 0)
					{
						if(!isHide)
						{
							anim.SetTrigger("isDamage");
						}
					
						_health += armor;
						Bar.ChangeStatePrefab(Health, _health, DamageToDeal, TypeID, false, false);
						if(damage == 0)
						{
							PlayerController.Instance.Shoot(transform.position);
						}
						
						if(_health <= 0)
						{
							// Stopping all coroutines first cancels hide and vulnerability loops
							// so they cannot run during Die.
							StopAllCoroutines();
							StartCoroutine("Die");
							AnimDie();
						}
					}
					else if(damage == 0)
					{
						PlayerController.Instance.Shoot(transform.position);
					}
				
				}
				else
				{
					if(_health > 0)
					{
						_needToHide = true;
						_health -= DamageToDeal;

						if(_health <= 0)
						{
							StopAllCoroutines();
							StartCoroutine("Die");
							AnimDie();
						}
						else
						{
							if(!isHide){
								anim.SetTrigger("isDamage");
							}
						}
						
						Bar.ChangeStatePrefab(Health, _health, DamageToDeal, TypeID, false, false);
						if(damage == 0)
						{
							PlayerController.Instance.Shoot(transform.position);
						}
					}
				}		
			}
		}
	}

	public virtual int CalculateDamage(bool isHead)
	{
		var currWeapon = PlayerWeaponConfig.Weapon[PlayerController.Instance.CurrWeapon];
		// Integer Range excludes damageMax, so rolls run from damageMin to damageMax−1.
		int DamageToDeal = UnityEngine.Random.Range(currWeapon.damageMin[0], currWeapon.damageMax[0]);
		int chance = 0;
		if (isHead)
		{
			// A headshot roll is 50–99, so it crits only when critChance exceeds 50; a body roll
			// of 0–99 crits critChance percent of the time.
			chance = UnityEngine.Random.Range(50, 100);
		}
		else
		{
			chance = UnityEngine.Random.Range(0, 100);
		}

		if (chance < currWeapon.critChance[0])
		{
			UiEfectController.Instance.ShowCritShoot(transform.position);
			DamageToDeal = DamageToDeal * 2;
		}
		if (isVulnerable) {
			DamageToDeal = DamageToDeal * 2;
		}
		if (PlayerController.Instance.isAdvanceReload) {
			// Adds 30% rounded up: 10 becomes 10 + ceil(3.0) = 13.
			DamageToDeal = DamageToDeal + (int)Mathf.Ceil((DamageToDeal * 0.3f));
		}
		if (CurrActivIDType == 1 && isPreActive)
		{
			
			// Integer Range gives 25–49, so a peeking enemy takes 25–49% of the damage, rounded
			// up; 13 at 0.25 gives ceil(3.25) = 4.
			float random = UnityEngine.Random.Range(25, 50);
			random = random * 0.01f;

			DamageToDeal = (int)Mathf.Ceil(DamageToDeal * random);
			return DamageToDeal;
		}
		else
		{
			if (isHide)
			{
				// The same 25–49% reduction applies while hidden.
				float random = UnityEngine.Random.Range(25, 50);
				random = random / 100;

				DamageToDeal = (int)Mathf.Ceil(DamageToDeal * random);
				return DamageToDeal;
			}
			else 
			{
				return DamageToDeal;
			}
		}
	}

	public void OnMouseDown()
	{
	
		Debug.Log("clickBody");
		
		// Taps count only while the player is alive, the level is neither won nor paused.
		if (PlayerController.Instance.Health > 0)
		{
			if (!LevelLogic.Instance.isWin)
			{	
				if (!LevelLogic.Instance.isPause)
				{				
		if (isActivated)
		{					
			if (PlayerController.Instance.Ammo > 0 && !PlayerController.Instance.isReloaded)
			{	
				if(PlayerController.Instance.CanTap)
				{		
					
					
					// While the player is down, the tap is registered with UiController and
					// retried every 0.1 s through LateShoot until the player is up.
					if(!PlayerController.Instance.isDown){
						Bar.barLabel.gameObject.SetActive(true);
						 Damage();						 
						// Clearing CanTap makes one tap deal damage only once.
						PlayerController.Instance.CanTap = false;
					}
					else
					{
						UiController.Instance.AppClick(this.gameObject, true);
						StartCoroutine(LateShoot());
					}
					
				}
				
				
			}
			else
			{
				// An empty magazine or an active reload turns the tap into a reload request.
				PlayerController.Instance.StartReload();
				
			}			
		}
		else
		{			
			if (!PlayerController.Instance.isReloaded)
			{
				
				// Tapping an inactive enemy counts as a miss unless the player is reloading.
				PlayerController.Instance.MissShoot(Input.mousePosition);				
			}
		}
				}
			}
		}
	}
	
	public IEnumerator LateShoot()
	{
		yield return new WaitForSeconds(0.1f);
		this.OnMouseDown();
	}
	
	private int CalculateScore()
	{
		// e.g. Score 100: timer 4 gives 200, 7 gives 100, 12 gives 50, 18 gives 25, 25 gives 10.
		if (_timerToShoot <= 5)
		{
			return Score * 2;
		}
		
		if (_timerToShoot <= 10)
		{
			return Score; 
		}
		
		if (_timerToShoot <= 15)
		{
			return Mathf.RoundToInt(Score * 0.5f);
		}
		
		if (_timerToShoot <= 20)
		{
			return Mathf.RoundToInt(Score * 0.25f);
		}
		
		return Mathf.RoundToInt(Score * 0.1f);
	}

	public virtual IEnumerator Die()
	{
		isDie = true;
		LevelLogic.Instance.KillCurr++;
		if(activationTimer)
		{
			activationTimer = false;
			EnemiesSpounController.Instance.CanActivation = true;
		}
		
		CrossHair.SetActive(false);
		UiController.Instance.killsAll += CalculateScore();

		int rand = UnityEngine.Random.Range(0, 100);
		// Range gives 0–99, so FuelDropChance 30 drops fuel 30% of the time.
		if (FuelDropChance > rand) {
			Debug.Log("Fuel Dropped");
			UiController.Instance.Fuel += FuelDropped;
		}

		// MoneyType 1 pays Money; any other value pays RealMoney.
		if (MoneyType == 1)
		{
			UiController.Instance.Money += Money;
		}
		else
		{
			UiController.Instance.RealMoney += Money;
		}
		
		if(LevelLogic.Instance.isAirStrike)
		{
			// An enemy marked for an air strike but killed first returns its strike charge.
			if(LevelLogic.Instance.AirTargets.Remove(this))
			{
				LevelLogic.Instance.AirStrikeAmmo++;
			}
		}
		
		yield return new WaitForSeconds(0.9f);
		// Deactivate waits one more second, so the model hides about 1.9 s after death.
		StartCoroutine("Deactivate");		
		
		ScoreText.SendMessageUpwards("Activate", CalculateScore());
		
		Bar.barLabel.gameObject.SetActive(false);
		_hideTime = 999f;
		_needToHide = false;
		_isFirsAnim = false;
	}

	public void DeactivateVungle()
	{
		Debug.Log("Deactivate");
		this.StopCoroutine("VurnelableCheck");
		
		isVulnerable = false;
		CrossHair.SetActive(false);
		needVulnerubleCorutine = true;
	}

	public void DieAlphaChange()
	{	
		
		// Every part takes the fading alpha of part 1 and its colour is reset to white, so calling
		// this each frame fades the whole body evenly by 0.008.
		float alpha = EnemiePart[1].material.color.a;
		alpha -= 0.008f;

		foreach (var part in EnemiePart) {
			part.material.color = new Color(1, 1, 1, alpha);	
		}
	}

	IEnumerator Deactivate()
	{		
		yield return new WaitForSeconds(1);
		
		Debug.Log("DEACTIVATE");
		isActivated = false;

		enemieChild.SetActive(false);		
		// Balances the spawn count; this runs once per death.
		EnemiesSpounController.Instance.SpounCurr --;		

		if(DeathEffect)
		{
			DeathEffect.SetActive(false);
		}
	}	


	IEnumerator ColorChange()
	{
		int i = 0;
		while (i < 500)
		{
			// e.g. agro 10 and timer 9.8 give 0.2, clamped to 0.5, tinting parts red as the shot
			// nears; the loop lasts 500 frames.
			var timeLeft = (agro - _timerToShoot);
			
			if (timeLeft < 0.5f)
			{
				timeLeft = 0.5f;
			}
			
			foreach (var part in EnemiePart) {
				part.material.color = new Color(1, timeLeft, timeLeft);
			}
			
			yield return null;
			++i;
		}
	}

	IEnumerator CrossHairActive()
	{
		yield return new WaitForSeconds(CrosHairTime);
		isShootEfect = true;
	}


	IEnumerator CrossHairActiveWithShoot()
	{
		yield return new WaitForSeconds(shootAmmoT);
	}

	public void Hide()
	{
		if (HideLeft)
		{
			_needToHide = false;

			anim.SetTrigger("isLeft");	
			isHide = true;		
			_hideTime = 999f;
			// The sum is divided as integers before storing: health 25 and agro 10 give 35/10 = 3.
			// An agro of zero throws.
			_needToUp =  (_health + 10) / agro;	
			StartCoroutine("LeftHide");
		}
		else
		if (HideRight)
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
			_needToUp=  (_health + 10) / agro;
		}
	}

	public IEnumerator RightHide()
	{
		int i = 0;
		// Twenty frames of 0.05 move the enemy one unit right; RightShow moves it back the same
		// distance.
		while (i < 20)
		{		
			Vector3 pos = transform.position;
			pos.x += 0.05f;
			transform.position = pos;
			yield return null;
			++i;
		}		
	}

	public IEnumerator RightShow()
	{
		int i = 0;
		while (i < 20)
		{
			Vector3 pos = transform.position;
			pos.x -= 0.05f;
			transform.position = pos;
			yield return null;

			++i;
		}
	}

	public IEnumerator LeftHide()
	{
		int i = 0;
		while (i < 20)
		{		
			Vector3 pos = transform.position;
			pos.x -= 0.05f;
			transform.position = pos;
			yield return null;
			++i;
		}		
	}

	public IEnumerator LeftShow()
	{
		int i = 0;
		while (i < 20)
		{
			Vector3 pos = transform.position;
			pos.x += 0.05f;
			transform.position = pos;
			yield return null;
			++i;
		}
	}
	
	public IEnumerator Reloading()
	{
		yield return new WaitForSeconds(reloadTime);
			// After reloadTime the crosshair timer restarts, and isShootEfect is set after
			// CrosHairTime more seconds.
			isReload = false;
			StartCoroutine("CrossHairActive");
	}
	
	public void AirStrikeBehaviour()
	{
		if(LevelLogic.Instance.AirStrikeAmmo > 0)
		{
			CrossHair.SetActive(true);			
			// The strike ammo is spent on marking; Die refunds it when the target is still listed.
			LevelLogic.Instance.AirTargets.Add(this);
			LevelLogic.Instance.AirStrikeAmmo--;	
		}
	}
	
	
		private IEnumerator HidePreActivate()
		{
			yield return new WaitForSeconds(2.6f);
				if (activID < 11)
					{
						soldier.SetActive(false);
					}
					else if (activID == 11)
					{
						sniper.SetActive(false);
					}
					else
					{
						grenader.SetActive(false);
					}
  
			// Ends the peek, so taps after 2.6 s count as misses until the enemy is activated
			// again.
			isActivated = false;
			isPreActive = false;
		}

#endregion
	#region Activation

	public virtual void ActivateEnemies(int _type) {

		var _enemyType = BasicParams.IntToType(_type);
		Money = EnemieConfig.Enemies[_enemyType].Money;
		Score = EnemieConfig.Enemies[_enemyType].Points;
		damage = EnemieConfig.Enemies[_enemyType].Damage;
		Health = EnemieConfig.Enemies[_enemyType].Health;
		agro = EnemieConfig.Enemies[_enemyType].Agro;
		ammoMax = EnemieConfig.Enemies[_enemyType].Shots;
		armor = EnemieConfig.Enemies[_enemyType].Armor;
		reloadTime = EnemieConfig.Enemies[_enemyType].ShootTime;
		MoneyType = EnemieConfig.Enemies[_enemyType].MoneyType;

		// The crosshair appears this many seconds before agro, e.g. agro 10 and CroshairTime 3
		// give 7.
		var crosshairTime = agro - EnemieConfig.Enemies[_enemyType].CroshairTime;
		shootAmmoT = EnemieConfig.Enemies[_enemyType].ShootAmmoTime;
		CrosHairTime = crosshairTime;
		vulnerableValue = EnemieConfig.Enemies[_enemyType].VulnerableChance;
		
		FuelDropChance = EnemieConfig.Enemies[_enemyType].FuelDropChance;
		FuelDropped = EnemieConfig.Enemies[_enemyType].FuelDropped;

		// The model follows activID rather than the _type argument: below 11 is soldier, 11 is
		// sniper, above is grenader.
		if(activID < 11)
		{
			soldier.SetActive(true);
			anim = soldier.GetComponent<Animator>();
			enemieChild = soldier.transform.FindChild("root").gameObject;
		}
		else if(activID == 11)
		{
			sniper.SetActive(true);
			anim = sniper.GetComponent<Animator>();
			enemieChild = sniper.transform.FindChild("root").gameObject;			
		}
		else
		{
			grenader.SetActive(true);
			anim = grenader.GetComponent<Animator>();
			enemieChild = grenader.transform.FindChild("root").gameObject;			
		}
		
		// Clears any damage trigger left from earlier hits so the new activation starts clean.
		anim.ResetTrigger("isDamage");
		enemieChild.SetActive(true);
		
		ammo = ammoMax;
		_timerToShoot = 0f;		
		_health = Health;		
		reloadTimeCurr = reloadTime;
		isReload= false;
		
		Bar.gameObject.SetActive(true);
		Bar.allLife = _health;
		Bar.allArmor = armor;
		
		// The vulnerability roll starts with every activation and is stopped only by
		// DeactivateVungle or StopAllCoroutines.
		StartCoroutine("VurnelableCheck");
		
		CurrActivIDType = 1;

		foreach (var part in EnemiePart) {
			part.material.color = new Color(1, 1, 1, 1);
		}
	}
	
	public IEnumerator ShowSecondPreActivate()
	{ 
		isPreActive = true;
		yield return new WaitForSeconds(2);		
		PreActivate();
	}
	
	public virtual void ActivateOzerParam()
	{
		if (activID < 11)
		{
			soldier.SetActive(true);
		}
		else if (activID == 11)
		{
			sniper.SetActive(true);
		}
		else
		{
			grenader.SetActive(true);
		}
		
		enemieChild.SetActive(true);
		StartCoroutine("CrossHairActive");	
	}

	//активация по кд
	public virtual void ActivateLast()
	{
		// Reuses the anim and enemieChild set by the earlier ActivateEnemies call; the show
		// animation mirrors the hide side, so a left hider plays "isRight" and slides back one
		// unit.
		anim.ResetTrigger("isDamage");
		EnemiesSpounController.Instance.CanActivation = true;
		CrossHair.SetActive(false);
		Bar.DeactivationSpoun();
		activationTimer = false;
		isActivated = true;
		if (TypeID == 1)
		{
			ActivateOzerParam();
			
			if(HideLeft){
				anim.SetTrigger("isRight");
				StartCoroutine("LeftShow");
			}
			else
			if(HideRight){
				anim.SetTrigger("isLeft");
				
				StartCoroutine("RightShow");
			}
			else{
				anim.SetBool("LookUp", false);
				anim.SetTrigger("isUp");
			}
			
			
		}
		
		if (TypeID == 3)
		{
			Debug.Log("ActivBonus");
		}
	}

	public virtual void PreActivate()
	{
		if (TypeID == 1)
		{
			// A peek loads full stats and sets isActivated, so taps during it deal damage, reduced
			// by CalculateDamage while isPreActive holds.
			ActivateEnemies(activID);
			if(HideLeft){
				anim.SetTrigger("LookRight");
				StartCoroutine(HidePreActivate());
				isActivated = true;
			}
			else
			if(HideRight){
				anim.SetTrigger("LookLeft");	
				StartCoroutine(HidePreActivate());
				isActivated = true;
			}
			else{
				
				anim.SetBool("LookUp", true);
				StartCoroutine(HidePreActivate());
				isActivated = true;
			}
		}
		isPreActive = true;
	}
	
	public void ActivateVulneruble()
	{
		// Health is halved as an integer: Health 11 gives 5, so _health must be at least 6.
		if(	isNeedToVulnerable&& !activationTimer && Health/ 2 < _health){
				isVulnerable = true;
				isNeedToVulnerable = false;
				CrossHair.SetActive(true);
				anim.SetTrigger("isVurneluble");
			}
	}
	#endregion

	public void Update()
	{
		
	}
}
