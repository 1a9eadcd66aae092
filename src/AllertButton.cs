/*
 * Runs a looping highlight around a ring of petal sprites and reports clicks to InfoController,
 * but only after the tutorial level is complete. OnEnable starts a Timer coroutine that restarts
 * itself, advancing the highlight every 0.082 s, and OnDisable stops it.
 */
using UnityEngine;
using System.Collections;

public class AllertButton : MonoBehaviour {

    [SerializeField]
    private UISprite[] petals;

    private int currPetal=0;
    public UIEventListener Button;

    private void Start()
    {
        Button.onClick += ClickButton;
        
    }

    private void ClickButton(GameObject go)
    {
          InfoController.Instance.AddmoneyClick(gameObject,true);
      
        
    }


    private void OnEnable()
    {
        // Before the tutorial is complete the object deactivates itself, so it stays hidden until
        // something enables it again.
        if (!PlayerInfo.Instance.TutorialLevelComplet)
            gameObject.SetActive(false);
        else
            StartCoroutine("Timer");
    }

    private void OnDisable()
    {
        
        StopAllCoroutines();
    }


    /// <summary>
    /// The current petal turns red at 27x27 and the previous one returns to yellow at 19x19,
    /// wrapping from index 0 to the last. With 4 petals the red one moves 0,1,2,3,0; petals must
    /// not be empty.
    /// </summary>
    private void RunChamomile()
    {
        petals[currPetal].spriteName = "icon_free_red";
        petals[currPetal].width = 27;
        petals[currPetal].height = 27;


        if (currPetal > 0)
        {
            petals[currPetal - 1].spriteName = "icon_free_yellow";
            petals[currPetal - 1].width = 19;
            petals[currPetal - 1].height = 19;
        }
        else
        {
            petals[petals.Length - 1].spriteName = "icon_free_yellow";
            petals[petals.Length - 1].width = 19;
            petals[petals.Length - 1].height = 19;
        }
            
        currPetal++;
        if (currPetal >= petals.Length)
            currPetal = 0;

    }

    private IEnumerator Timer()
    {
        yield return new WaitForSeconds(0.082f);
        RunChamomile();
        // Each pass schedules the next one, so stepping continues until OnDisable stops all
        // coroutines.
        StartCoroutine("Timer");
    }


	// Update is called once per frame
	void Update () {
	
	}
}
