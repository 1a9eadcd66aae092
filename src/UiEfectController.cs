/*
 * Shows short-lived HUD pop-ups: a status message, "+bonus" medkit labels, headshot and crit
 * markers, and a reload indicator. Each is switched on by a public call and switched off by a
 * coroutine after a fixed delay. activatedMedKit tracks the medkit labels as a pool so overlapping
 * heals use separate labels. Instance is set in Start, so callers before then see null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UiEfectController : MonoBehaviour 
{
	public static UiEfectController Instance;
	public UILabel Headshoot;
	public UISprite Reload;
	public UILabel[] MedKit;
	public GameObject TweenerCrit;


	int[] activatedMedKit;
	int currMedkitActive;

	public UILabel ReloadGameText;
	float reloadTime;

	// Use this for initialization
	void Start () 
	{
		Instance = this;
		// Read once from the first reloadTime entry of the weapon equipped at Start.
		reloadTime = PlayerWeaponConfig.Weapon[PlayerController.Instance.CurrWeapon].reloadTime[0];
		activatedMedKit = new int[MedKit.Length];
	}
	
	public void ReloadTextActiv(string text, bool changeColor = false)
	{
		ReloadGameText.gameObject.SetActive(true);
		ReloadGameText.text = text;
		StartCoroutine("ReloadGameTexrHude");
	}

	IEnumerator ReloadGameTexrHude()
	{
		yield return new WaitForSeconds(1);
		ReloadGameText.gameObject.SetActive(false);
	}

	/// <summary>
	/// The bonus text comes from the player's current Medkit skill level. It takes the first label
	/// not in use, and if all labels are busy, nothing is shown.
	/// </summary>
	public void ShowMedKit()
	{
		var id = BasicParams.SkillTypeToInt(SkillType.Medkit);
		var skillLvl = PlayerInfo.Instance.Skills[id];
		var skillBonus = SkillConfig.Skills[SkillType.Medkit].Bonus[skillLvl];

		for (int i = 0; i < MedKit.Length; i++)
		{
			if (activatedMedKit[i] == 0)
			{
				activatedMedKit[i] = 1;
				MedKit[i].text = "+" + skillBonus;
				MedKit[i].gameObject.SetActive(true);
				StartCoroutine(HideMedKit(i));
				break;
			}
		}
	}

	IEnumerator HideMedKit(int medKit)
	{
		yield return new WaitForSeconds(0.89f);
		activatedMedKit[medKit] = 0;
		MedKit[medKit].gameObject.SetActive(false);
	}

	public void ReloadComplet()
	{
		Reload.gameObject.SetActive(false);
	}

	public void ShowReload()
	{
		Reload.gameObject.SetActive(true);
	}

	IEnumerator HideReload()
	{
		yield return new WaitForSeconds(reloadTime);
		Reload.gameObject.SetActive(false);
	}

	public void ShowHeadShot()
	{
		Headshoot.gameObject.SetActive(true);
		// Stopping before starting restarts the two-second timer, so the label stays up until two
		// seconds after the last headshot.
		StopCoroutine("HideHead");
		StartCoroutine("HideHead");
	}

	public void ShowCritShoot(Vector3 pos)
	{
		TweenerCrit.SetActive(true);
		pos.x += 1;
		pos.y += 0.5f;
		TweenerCrit.transform.position = pos;

		StopCoroutine("HideCrit");
		StartCoroutine("HideCrit");
	}

	IEnumerator HideCrit()
	{
		yield return new WaitForSeconds(0.90f);
		TweenerCrit.SetActive(false);
	}

	IEnumerator HideHead()
	{
		yield return new WaitForSeconds(2);
		Headshoot.gameObject.SetActive(false);
	}

}
