/*
 * Holds the model camera controls. It loads zoom, rotation and pan speeds from the CameraSettings
 * asset in Resources and, each frame, lets a TransformObject move the model only while a mouse
 * press that began outside the UI is held. Other scripts set LockModelMovementDragElement and
 * change the pivot through SetNewRotateObject; either lock flag stops the movement. TimerToRotate
 * counts unscaled seconds and is zeroed on every frame that does not move the model, except a
 * locked frame while the press is held.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class AppRoot : MonoBehaviour
{
	private TransformObject mTransform;
	public GameObject mGOFlat;

	private Camera_SO camera_SO;

	[HideInInspector] public float ZoomMax;
	[HideInInspector] public float ZoomMin;
	[HideInInspector] public float ZoomSpeed;
	public float RotationSpeed;
	public float PanSpeed;
	public float PressedTime;

	public bool LockModelMovement;
	public bool LockModelDraw;
	public bool LockModelMovementDragElement;
	public GameObject RotateTarget;

	public bool initialized = false;

	private Transform mMoveObject;

	public string TimeScalle;
	public float TimerToRotate;
	public float ToUnlockTime;

	public GameObject Target;

	private void Awake()
	{
		camera_SO = Resources.Load<Camera_SO>("ScriptableObjects/CameraSettings");
		ZoomMax = camera_SO.ZoomMax;
		ZoomMin = camera_SO.ZoomMin;
		ZoomSpeed = camera_SO.ZoomSpeed;
		RotationSpeed = camera_SO.RotationSpeed;
		PanSpeed = camera_SO.PanSpeed;
	}

	void Start()
	{
		// Start reloads the same settings and creates the TransformObject around mGOFlat, so
		// mTransform exists from the first Update onward.
		camera_SO = Resources.Load<Camera_SO>("ScriptableObjects/CameraSettings");
		ZoomMax = camera_SO.ZoomMax;
		ZoomMin = camera_SO.ZoomMin;
		ZoomSpeed = camera_SO.ZoomSpeed;
		RotationSpeed = camera_SO.RotationSpeed;
		PanSpeed = camera_SO.PanSpeed;
		mTransform = new TransformObject();
		mTransform.SetTransformRotateAround(mGOFlat.transform);
	}

	public void SetTransformRotateAround(Transform goMove)
	{
		mMoveObject = goMove;
		if (mMoveObject == null)
		{
			Debug.LogWarning("Error! Cannot find object!");
			return;
		}
	}

	public void SetNewRotateObject(GameObject LocalPivot)
    {
		mTransform = new TransformObject();
		mTransform.SetTransformRotateAround(LocalPivot.transform);
	}




	void Initialize()
	{
		initialized = true;
	}

	public bool wasOverUIwHENClicked;

	// Update is called once per frame
	void Update()
	{

		TimeScalle = Time.unscaledDeltaTime.ToString();
		TimerToRotate += 1 * Time.unscaledDeltaTime;

		// While an object named DrawLines exists, model input is ignored entirely.
		if (GameObject.Find("DrawLines"))
		{
			TimerToRotate = 0f;
			return;
		}

		// A left or right press that starts off the UI arms movement until that button is
		// released.
		if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
		{
			if (!EventSystem.current.IsPointerOverGameObject())
			{
				wasOverUIwHENClicked = true;
			}
		}

		if (!wasOverUIwHENClicked)
		{
			if (LockModelMovement || LockModelMovementDragElement || !wasOverUIwHENClicked)
			{
				TimerToRotate = 0f;
				return;
			}
		}
		else if (!LockModelMovement && !LockModelMovementDragElement)
		{
			mTransform.Move();
		}

		

		if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
		{
			wasOverUIwHENClicked = false;
		}
	}
	
	private void OnMouseDown()
	{
	}

	private void OnMouseUp()
	{
		// Unity calls this when a press that began on this object's collider ends, which also
		// disarms movement.
		wasOverUIwHENClicked = false;
	}

}
