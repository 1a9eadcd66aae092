/*
 * Each frame, reads the current weapon's first-entry stats from the weapon config and writes its
 * damage range, crit chance and scaled tap-hold value into the attached label.
 */
using UnityEngine;



public class PlayerDevPArams:MonoBehaviour{
	
	UILabel label;
	
	void Start(){
		
		// Update needs this label cached here; if the component is absent, Update fails when it
		// sets the text.
		label = GetComponent<UILabel>();
	}
	
	void Update(){
		
		WeaponType currWep  = PlayerController.Instance.CurrWeapon;
		
		int dmgMin  =  PlayerWeaponConfig.Weapon[currWep].damageMin[0];
		
		int dmgMax  =  PlayerWeaponConfig.Weapon[currWep].damageMax[0];
		
		float critCh  =  PlayerWeaponConfig.Weapon[currWep].critChance[0];
		
		// The first TapHold entry is multiplied by 1000 before display, so 0.25 shows as 250.
		float tapHold  =  PlayerWeaponConfig.Weapon[currWep].TapHold[0]*1000;
		
		label.text = "DAMAGE :" + dmgMin.ToString()+" - "+dmgMax.ToString() + "\nCrit :" + critCh.ToString() + "%"+"\nweapon_shots_period :" +tapHold;
		
	}
	
}
