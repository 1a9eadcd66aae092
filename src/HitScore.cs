/*
 * Keeps an array of score objects and can hide them all together: Deactivate waits one second,
 * then deactivates every entry in scores.
 */
using UnityEngine;
using System.Collections;

public class HitScore : MonoBehaviour
{
    public GameObject[] scores;

    void Start()
    {
        
    }

    public void Activate(int i) {
        
    }

    IEnumerator Deactivate()
    {
        yield return new WaitForSeconds(1);
        foreach (var score in scores)
        {
            score.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
	
    }
}
