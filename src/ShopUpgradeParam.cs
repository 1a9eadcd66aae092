/*
 * Shows a row of ten level cells for a weapon or a skill. A cell is active when its index is at
 * most the current level stored in PlayerInfo, so level 0 lights one cell and level 4 lights five.
 * ShopSkillItem and ShopUpgradePopup call Open or OpenUpgrade each time they refresh, and
 * OpenClosenWeapon hides every cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopUpgradeParam : MonoBehaviour
{

	[SerializeField]
	private List<GameObject> upgradeCell;

	/// <summary>
	/// Replaces any serialized list with the children named UpgradeCell 0 to UpgradeCell 9. Doing
	/// this in Awake fills the list before other objects' Start methods call Open, for objects
	/// active when the scene loads.
	/// </summary>
	void Awake ()
	{

		upgradeCell = new List<GameObject> ();
		for (int i = 0; i < 10; i++) {
			upgradeCell.Add (transform.FindChild ("UpgradeCell " + i).gameObject);
		}
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	public void OpenClosenWeapon (WeaponType type)
	{
		int weaponIndex = BasicParams.WeaponTypeToInt (type);
		int currLevel = PlayerInfo.Instance.Weapons [weaponIndex];
		for (int i = 0; i < upgradeCell.Count; i++) {
			upgradeCell [i].SetActive (false);
		}
	}

	/// <summary>
	/// Both OpenClosenWeapon overloads hide all ten cells whatever the level.
	/// </summary>
	public void OpenClosenWeapon (SkillType type)
	{
		Debug.Log("close");
		for (int i = 0; i < upgradeCell.Count; i++) {
			upgradeCell [i].SetActive (false);
		}
	}


	public void Open (WeaponType type)
	{
		int weaponIndex = BasicParams.WeaponTypeToInt (type);
		int currLevel = PlayerInfo.Instance.Weapons [weaponIndex];
		Debug.Log ("Open: " + currLevel);
		for (int i = 0; i < upgradeCell.Count; i++) {
			// A level of 9 or higher lights all ten cells.
			if (i <= currLevel) {
				upgradeCell [i].SetActive (true);
			} else {
				upgradeCell [i].SetActive (false);
			}
		}
	}

	public void Open (SkillType type)
	{
		int skillIndex = BasicParams.SkillTypeToInt(type);
		int currLevel = PlayerInfo.Instance.Skills[skillIndex];
		Debug.Log("OPen");
		for (int i = 0; i < upgradeCell.Count; i++) {
			if (i <= currLevel) {
				upgradeCell [i].SetActive (true);
			} else {
				upgradeCell [i].SetActive (false);
			}
		}
	}

	public void OpenUpgrade (WeaponType type)
	{
		int weaponIndex = BasicParams.WeaponTypeToInt (type);
		int currLevel = PlayerInfo.Instance.Weapons [weaponIndex];
		Debug.Log ("OPen");
		for (int i = 0; i < upgradeCell.Count; i++) {

			// The next-level cell is hidden like the rest, so the visible result matches Open.
			if (i <= currLevel) {
				upgradeCell [i].SetActive (true);
			} else if (i == currLevel + 1) {
				upgradeCell [i].SetActive (false);
			} else {
				upgradeCell [i].SetActive (false);
			}

		}
	}

	public void OpenUpgrade (SkillType type)
	{
		int skillIndex = BasicParams.SkillTypeToInt(type);
		int currLevel = PlayerInfo.Instance.Skills[skillIndex];

		for (int i = 0; i < upgradeCell.Count; i++) {

			if (i <= currLevel) {
				upgradeCell [i].SetActive (true);
			} else if (i == currLevel + 1) {
				upgradeCell [i].SetActive (false);
			} else {
				upgradeCell [i].SetActive (false);
			}
			
		}
	}


	void UpgradeClick (GameObject go)
	{
		Debug.Log ("click Upgrade");
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
