using UnityEngine;

/// <summary>
/// Attaching this script to your UI camera will let you specify a point on the screen that the camera will be focusing on.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// The camera that will be used to determine the viewport.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Starting corner of the area that will be rendered onto this UI.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Ending corner of the area that will be rendered onto this UI.
	/// </summary>

	public Transform bottomRight;

	private Camera mCam;

	/// <summary>
	/// Multiplier applied to the viewport height to get the camera's orthographic size.
	/// </summary>

	public float fullSize = 1f;

	void Start () { mCam = camera; if (sourceCamera == null) sourceCamera = Camera.main; }

	void LateUpdate ()
	{
		// Without both corners the camera keeps its last rect and size.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 p0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 p1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right corner gives the rect's bottom. Corners
			// at (100,500) and (300,200) on a 1000x800 screen give (0.1, 0.25, 0.2, 0.375).
			Rect rect = new Rect( p0.x / Screen.width,
								  p1.y / Screen.height,
								 (p1.x - p0.x) / Screen.width,
								 (p0.y - p1.y) / Screen.height );

			float size = fullSize * rect.height;

			// Only assign when the value changes.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
