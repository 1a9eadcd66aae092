using UnityEngine;

/// <summary>
/// Every Unity callback here is empty, so attaching this has no effect.
/// </summary>
public class CameraSound : MonoBehaviour {

    private AudioListener audio;

	// Use this for initialization
	void Awake () {

    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
