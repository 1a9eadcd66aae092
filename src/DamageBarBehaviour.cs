/*
 * Floating damage text. SetLabel writes the text into the object's UILabel, and each time the
 * object is enabled a coroutine lifts it 0.01 units per frame.
 */
using System.Collections;
using UnityEngine;

public class DamageBarBehaviour : MonoBehaviour {

    private UILabel label;

    private void Start()
    {
    }

    private void OnEnable()
    {
        StartCoroutine(MoveUp());
    }

    private void OnDisable()
    {
    }

    public void SetLabel(string value)
    {
        label = gameObject.GetComponent<UILabel>();
        label.text = value;
    }

    IEnumerator MoveUp()
    {
        for (int i = 0; i < 40; i++)
        {
            Vector3 pos = transform.position;
             pos.y +=0.01f;
            transform.position = pos;

            // On the 40th frame, after a rise of 0.4 units, the object is passed to Recycle.
            if (i == 39)
            {
                gameObject.Recycle();
            }
            yield return null;
        }
    }

    private void Update () 
	{
	
	}
}
