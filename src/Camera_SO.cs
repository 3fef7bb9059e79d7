/*
 * Camera tuning asset, creatable from the Assets menu. It holds zoom limits and the speeds for
 * zoom, rotation, pan and focus; AppRoot loads them and TransformObject applies them.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CameraSettings", menuName = "3DOrganon/CameraSettings", order = 1)]
public class Camera_SO : ScriptableObject {

	#region Camera Settings
	[Header ("Camera Settings")]

	#region Zoom Settings
	[Header ("Zoom Settings")]
	public float ZoomMax;

	public float ZoomMin;
	public float ZoomSpeed;
	#endregion

	#region Rotation Settings
	[Header ("Rotation Settings")]

	public float RotationSpeed;
	#endregion

	#region Pan Settings
	[Header ("Pan Settings")]


	public float PanSpeed;
	#endregion

	#region Focus Settings
	[Header ("Focus Speed")]

	public float FocusSpeed;
	#endregion

    float PressedTime;

	#endregion
}
