using UnityEngine;

public class ButtonEffectMAnager : MonoBehaviour {

    [SerializeField]
    private TweenPosition tweener;

	// Use this for initialization
	void Start () {
        
	}

    void OnEnable()
    {
        tweener.Play();
    }

    void OnDisable()
    {
        // Rewinding here makes the tween replay from its start each time the button is shown
        // again.
        tweener.ResetToBeginning();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
