using UnityEngine;

/// <summary>
/// Hides the object once TimeToDeactivate runs out.
/// </summary>
public class Deactivated : MonoBehaviour
{
    public float TimeToDeactivate;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        TimeToDeactivate -= Time.deltaTime;

        // The value is not reset, so a reactivated object hides again on its next frame.
        if (TimeToDeactivate <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
