/*
 * When Check is ticked, the next Update, in the editor or in play, gives every UILabel under this
 * object the chosen font, letter spacing 1 and a 0.5 outline.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FontFinder : MonoBehaviour {

    public UILabel[] Fonts;
    public bool Check = false;
    public UIFont font;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (Check == true)
        {
            Fonts = transform.GetComponentsInChildren<UILabel>();
            for (int i = 0; i < Fonts.Length; i++)
            {
                Fonts[i].font = font;
                Fonts[i].spacingX = 1;
                Fonts[i].effectStyle = UILabel.Effect.Outline;
                Fonts[i].effectDistance = new Vector2(0.5f, 0.5f);
            }
            // Clearing the flag makes each tick apply only once.
            Check = false;
        }
	}
}
