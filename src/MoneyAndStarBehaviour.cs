using UnityEngine;

/// <summary>
/// Caches its GameObject's name at Start and does nothing else.
/// </summary>
public class MoneyAndStarBehaviour : MonoBehaviour {

	/// <summary>
	/// Hides the inherited name member inside this class.
	/// </summary>
	string name;
	// Use this for initialization
	void Start () {
		name = this.gameObject.name;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
