using UnityEngine;

/// <summary>
/// This script, when attached to a camera, handles resizing it according to the specified rules.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;



    /// <summary>
    /// Cache the camera.
    /// </summary>
	
	void Start()
    {
        mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
    }

    /// <summary>
    /// Update the camera's properties when the screen dimensions change.
    /// </summary>

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen space has its origin at the bottom left, so the rect starts at the
			// bottom-right anchor's y, and its height is the top-left y minus the bottom-right y.
			Rect rect = new Rect(
				topLeftPos.x / Screen.width,
				bottomRightPos.y / Screen.height,
				(bottomRightPos.x - topLeftPos.x) / Screen.width,
				(topLeftPos.y - bottomRightPos.y) / Screen.height);

			// orthographicSize is half the view height. fullSize is scaled by the screen fraction,
			// so anchors spanning half the screen with fullSize 1 give 0.5.
			float rHeight = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != rHeight) mCam.orthographicSize = rHeight;
		}
	}
}
