using UnityEngine;

/// <summary>
/// Viewport camera lets you render a portion of your scene into a sub-rectangle
/// of the screen. It's super-useful if you have a camera that's parented to
/// something (for example, a rear view mirror, a missile camera, a map, etc).
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour {
	public Camera sourceCamera;		// Source camera that's a child of targets
	public Transform topLeft;		// These two transforms will be used to set the viewport rectangle
	public Transform bottomRight;	// in 3D world space
	public float fullSize = 1f;

	Camera mCam;

	/// <summary>
	/// Cache the camera and fall back to the main camera as the source.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the camera's rectangle and orthographic size.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftScreen = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightScreen = sourceCamera.WorldToScreenPoint(bottomRight.position);

			Rect rect = new Rect(
				topLeftScreen.x / Screen.width,
				bottomRightScreen.y / Screen.height,
				(bottomRightScreen.x - topLeftScreen.x) / Screen.width,
				(topLeftScreen.y - bottomRightScreen.y) / Screen.height);

			float scale = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != scale) mCam.orthographicSize = scale;
		}
	}
}
