using UnityEngine;

public class DeactiveteFromTimer : MonoBehaviour {

    private float _timer;
    public float Deactivate = 0.7f;

	// Use this for initialization
	private void Start ()
	{
	    // The countdown starts on Start and repeats: after hiding, the timer is reset for the next
	    // activation.
	    _timer = Deactivate;
	}
	
	// Update is called once per frame
	private void Update ()
	{
        // Counts down only while the object is active.
        _timer -= Time.deltaTime;

        if (_timer <= 0)
        {
            _timer = Deactivate;
            gameObject.SetActive(false);
        }
	}
}
