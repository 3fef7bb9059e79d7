/*
 * Moves the camera rig and model parents with iTween, either back to a fixed start layout or to a
 * pose captured earlier. Start records the start rotations and loads a speed factor from a
 * Camera_SO resource, and every tween time is multiplied by it. ReturnFromIsolateGetPos must run
 * before ReturnFromIsolateCall, because the call only replays the values the capture stored.
 * PosItem and ReturnFromIsolateCall are gated by isMoving: they set it, and SetMovingTrue clears
 * it when the camera rotation tween ends.
 */
using UnityEngine;

public class CenterCam : MonoBehaviour {

	public GameObject CameraPos;
	public GameObject CharacterObj;
	public GameObject CharacterObjParent;
	public GameObject ParentObj;
	public GameObject ParentObj2;
	public Vector3 CameraRot;
	public Camera CameraFov;
	public Vector3 PosStart;
	public Vector3 PosStartParent;
	public Vector3 RotStart;
	public float FOV;
	public GameObject CenterPosition;
	private Camera_SO _CameraSettings;
	private float SpeedMultiplier;
	public bool isMoving;
	private Vector3 ParentObjM;
	private Vector3 CharacterObjParentM;
	private Vector3 CharacterObjM;
	private Vector3 CameraPosR;
	private Vector3 CharacterObjR;

	// Use this for initialization
	void Start () {
		PosStart = CharacterObj.transform.position;
		// RotStart and CameraRot are the rotation targets that PosItem and ResetForNextPos tween
		// back to.
		RotStart = CameraPos.transform.eulerAngles;
		CameraRot = CharacterObj.transform.eulerAngles;
		FOV = CameraFov.fieldOfView;
		PosStartParent = ParentObj.transform.localPosition;

		//Load SO File
		_CameraSettings = Resources.Load<Camera_SO>("ScriptableObjects/CameraSettings");

		// Scales every tween duration: with FocusSpeed 2, moves take 0.4 s and rotations 1.8 s in
		// PosItem, and half that in ResetForNextPos.
		SpeedMultiplier = _CameraSettings.FocusSpeed;


	}

	/// <summary>
	/// Snapshots the current pose for ReturnFromIsolateCall. Until this runs, the five private
	/// fields stay at Vector3.zero, so the return would tween toward the origin and zero rotation.
	/// </summary>
	public void ReturnFromIsolateGetPos(){
		ParentObjM = ParentObj.transform.localPosition;
		// Stored in world space to match its tween, which omits islocal; the other positions are
		// local.
		CharacterObjParentM = CharacterObjParent.transform.position;
		CharacterObjM = CharacterObj.transform.localPosition;
		CameraPosR = CameraPos.transform.eulerAngles;
		CharacterObjR = CharacterObj.transform.eulerAngles;



	}

	public void ReturnFromIsolateCall(float CameraDistance){
		if(!isMoving){
			isMoving = true;
			CameraFov.GetComponent<ZoomTarget2>().distance = CameraDistance;
			// Stops all running iTweens first so earlier tweens don't compete with the new
			// targets.
			iTween.Stop();
			iTween.MoveTo(ParentObj, iTween.Hash("position", ParentObjM, "time", 0.2f*SpeedMultiplier, "easetype", iTween.EaseType.linear, "islocal", true));
			iTween.MoveTo(CharacterObjParent, iTween.Hash("position", CharacterObjParentM, "time", 0.2f*SpeedMultiplier, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(CharacterObj, iTween.Hash("position", CharacterObjM, "time", 0.2f*SpeedMultiplier, "easetype", iTween.EaseType.linear, "islocal", true));
			// Only this rotation has a completion callback. At 0.9 times the factor it is the
			// longest tween, so isMoving clears once everything has arrived.
			iTween.RotateTo(CameraPos, iTween.Hash("rotation", CameraPosR, "time", 0.9f*SpeedMultiplier, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "SetMovingTrue"));
			iTween.RotateTo(CharacterObj, iTween.Hash("rotation", CharacterObjR, "time", 0.9f*SpeedMultiplier, "easetype", iTween.EaseType.linear));

		}

	}

	/// <summary>
	/// Uses the same targets as PosItem at half the duration, but neither checks nor sets isMoving.
	/// Its rotation still calls SetMovingTrue on completion. Always returns true.
	/// </summary>
	public bool ResetForNextPos(float CameraDistance){


		CameraFov.GetComponent<ZoomTarget2>().distance = CameraDistance;
		iTween.Stop();
		iTween.MoveTo(ParentObj2, iTween.Hash("position", new Vector3(0.0f, -0.4406114f, -0.053391f), "time", 0.2f*SpeedMultiplier/2, "easetype", iTween.EaseType.linear, "islocal", true));
		iTween.MoveTo(ParentObj, iTween.Hash("position", new Vector3(0.0f, -0.4406114f, -0.053391f), "time", 0.2f*SpeedMultiplier/2, "easetype", iTween.EaseType.linear, "islocal", true));
		iTween.MoveTo(CharacterObjParent, iTween.Hash("position", new Vector3(0.0f, 6.16f, 0.1f), "time", 0.2f*SpeedMultiplier/2, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(CharacterObj, iTween.Hash("position", new Vector3(0.0f, 20.19073f, -49.35176f), "time", 0.2f*SpeedMultiplier/2, "easetype", iTween.EaseType.linear, "islocal", true));
		iTween.RotateTo(CameraPos, iTween.Hash("rotation", RotStart, "time", 0.9f*SpeedMultiplier/2, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "SetMovingTrue"));
		iTween.RotateTo(CharacterObj, iTween.Hash("rotation", CameraRot, "time", 0.9f*SpeedMultiplier/2, "easetype", iTween.EaseType.linear));

		return true;
	}
	// Control the object position reset
	public void PosItem(){
		if(!isMoving){
			Debug.Log("RESET POSITION");
			isMoving = true;
			// The distance is fixed here, while the other two methods take it as an argument.
			CameraFov.GetComponent<ZoomTarget2>().distance = 25;
			iTween.Stop();
			iTween.MoveTo(ParentObj2, iTween.Hash("position", new Vector3(0.0f, -0.4406114f, -0.053391f), "time", 0.2f*SpeedMultiplier, "easetype", iTween.EaseType.linear, "islocal", true));
			iTween.MoveTo(ParentObj, iTween.Hash("position", new Vector3(0.0f, -0.4406114f, -0.053391f), "time", 0.2f*SpeedMultiplier, "easetype", iTween.EaseType.linear, "islocal", true));
			iTween.MoveTo(CharacterObjParent, iTween.Hash("position", new Vector3(0.0f, 6.16f, 0.1f), "time", 0.2f*SpeedMultiplier, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(CharacterObj, iTween.Hash("position", new Vector3(0.0f, 20.19073f, -49.35176f), "time", 0.2f*SpeedMultiplier, "easetype", iTween.EaseType.linear, "islocal", true));
			iTween.RotateTo(CameraPos, iTween.Hash("rotation", RotStart, "time", 0.9f*SpeedMultiplier, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "SetMovingTrue"));
			iTween.RotateTo(CharacterObj, iTween.Hash("rotation", CameraRot, "time", 0.9f*SpeedMultiplier, "easetype", iTween.EaseType.linear));
		}
	}
	/// <summary>
	/// iTween finds this callback by name, so renaming it breaks the oncomplete strings.
	/// </summary>
	public void SetMovingTrue(){
		isMoving = false;
	}

	private void SetNewValue(float newValue){

	}
}
