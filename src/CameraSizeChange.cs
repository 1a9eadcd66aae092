/*
 * Sets the assigned camera's orthographic size once in Awake from the screen's height-to-width
 * ratio, picking a value by ratio band. A ratio outside every band leaves the size as set in the
 * scene.
 */
using UnityEngine;

public class CameraSizeChange : MonoBehaviour {

    public Camera camera;

	// Use this for initialization
    void Awake()
    {
        int height = Screen.height;
        int width = Screen.width;

        // Example: a 1920x1080 screen gives 1080 / 1920 = 0.5625, which falls in the 0.50–0.57
        // band and sets 5.4, while 1024x768 gives 0.75, which sets 6.8.
        float s = (float)height / (float)width;

        // Bounds are exclusive, and the first matching band wins.
        if (s > 0.7f && s < 0.8f)
        {
            camera.orthographicSize = 6.8f;
        }
        else if (s > 0.62f && s < 0.63f)
        {
            camera.orthographicSize = 5.9f;
        }
        else if (s > 0.59f && s < 0.61f)
        {
            camera.orthographicSize = 5.4f;
        }
        else if (s > 0.50f && s < 0.57f)
        {

            camera.orthographicSize = 5.4f;
        }
        else if (s > 0.65f && s < 0.67f)
        {
            camera.orthographicSize = 6f;
        }
        else if (s > 0.79f && s < 0.71f)
        {
            camera.orthographicSize = 7f;
        }
        else if (s > 0.79f && s < 0.71f)
        {
            camera.orthographicSize = 5.7f;
        }
    }

	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}
}
