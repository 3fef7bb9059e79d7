/*
 * Moves the model pivot from the mouse while AppRoot holds a drag: the left button turns it, the
 * right button pans it across the view, and the scroll wheel moves it nearer or farther from the
 * camera, with the speeds and zoom limits AppRoot loaded from CameraSettings.
 */
using UnityEngine;

public class TransformObject
{
	private Transform mPivot;
	private AppRoot mAppRoot = Object.FindObjectOfType<AppRoot>();

	public void SetTransformRotateAround(Transform goMove)
	{
		mPivot = goMove;
	}

	public void Move()
	{
		Transform cam = Camera.main.transform;
		float x = Input.GetAxis("Mouse X");
		float y = Input.GetAxis("Mouse Y");
		if (Input.GetMouseButton(0))
		{
			mPivot.Rotate(Vector3.down, x * mAppRoot.RotationSpeed, Space.World);
			mPivot.Rotate(cam.right, y * mAppRoot.RotationSpeed, Space.World);
		}
		if (Input.GetMouseButton(1))
		{
			mPivot.position += (cam.right * x + cam.up * y) * mAppRoot.PanSpeed;
		}
		float scroll = Input.GetAxis("Mouse ScrollWheel");
		if (scroll != 0f)
		{
			Vector3 toPivot = mPivot.position - cam.position;
			float distance = Mathf.Clamp(toPivot.magnitude - scroll * mAppRoot.ZoomSpeed, mAppRoot.ZoomMin, mAppRoot.ZoomMax);
			mPivot.position = cam.position + toPivot.normalized * distance;
		}
	}
}
