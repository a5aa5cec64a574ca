using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it scale to always match the specified target node on the screen.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	private Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 c0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 c1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rect is normalised 0..1, and screen y grows upward, so the bottom edge
			// comes from bottomRight. On 1000x500, c0 (100,400) and c1 (600,100) give (0.1, 0.2,
			// 0.5, 0.6).
			Rect rect = new Rect(c0.x / Screen.width, c1.y / Screen.height,
				(c1.x - c0.x) / Screen.width, (c0.y - c1.y) / Screen.height);

			float size = fullSize * rect.height;
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
