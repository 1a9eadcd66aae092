/*
 * Survives scene loads and saves player info when it is destroyed.
 */
using UnityEngine;

public class SaveBehaviour : MonoBehaviour
{
    private void Start()
    {
        DontDestroyOnLoad(this);
    }

    private void OnDestroy()
    {
        Debug.Log("SAVE");
        PlayerInfo.Instance.Save();
    }

    private void Update()
    {

    }
}
