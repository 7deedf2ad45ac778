/*
 * Each LateUpdate projects two marker transforms through the source camera to screen points,
 * converts them into a normalized viewport rect for this camera, and sets its orthographic size to
 * fullSize times the rect height. Both values are assigned only when they differ from the current
 * ones.
 */
using UnityEngine;

/// <summary>
/// Poor-man's picture-in-picture effect -- simply renders one camera into a subset of another one at the specified location, using orthographic support.
/// </summary>
 
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1.0f;
 
 	private Camera mCam;
 
	/// <summary>
	/// Automatically find the source camera if it wasn't specified.
	/// </summary>
 
	void Start ()
	{
		mCam = camera;
		// LateUpdate reads sourceCamera whenever both markers are set, so it relies on this
		// fallback finding a camera.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
 
	/// <summary>
	/// Reposition the camera.
	/// </summary>
 
	void LateUpdate ()
	{
		// Without both markers the camera keeps its current rect and size.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// topLeft must project above and left of bottomRight or width and height go negative;
			// e.g. v0=(100,500), v1=(300,200) on 800x600 gives x 0.125, y 0.333, width 0.25,
			// height 0.5.
			Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height, (v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);
			float size = fullSize * rect.height;
			
			// Ensure that we don't continuously recalculate the rect;
			if (rect != mCam.rect) mCam.rect = rect;
	 
			// Ensure that we don't continuously recalculate the orthographic size
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
