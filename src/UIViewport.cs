using UnityEngine;

// Viewport camera controller script makes it possible to tie an orthographic camera to an object in the world.
// As the object moves, so will the camera controller.

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    /// <summary>
    /// Falls back to Camera.main in Start when left empty; the corners are projected through this
    /// camera.
    /// </summary>
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    /// <summary>
    /// Runs after Update, so the corners have already moved this frame.
    /// </summary>
    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Calculate the normalized rectangle
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
                (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

            // Calculate the orthographic size
            float size = fullSize * rect.height;

            // Update the camera's values
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
