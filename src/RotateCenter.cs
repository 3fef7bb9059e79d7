/*
 * Tweens this camera to face a centre object while easing the zoom distance, either to focus on a
 * chosen part or to return to the default view.
 */
using UnityEngine;

public class RotateCenter : MonoBehaviour {
	
	public GameObject ParentCenter;

	void Start () {
	}
	
	public void CallCenter () {
		iTween.LookTo(this.gameObject, iTween.Hash("looktarget",ParentCenter.transform, "time",.5f, "easetype",iTween.EaseType.easeInOutCubic ));
		// Zoom eases only when the main camera's field of view is above 10: to 4 over 0.5 s here,
		// and to 25 over 1 s on reset.
		if (Camera.main.fieldOfView >10) {
			iTween.ValueTo( gameObject,iTween.Hash("from", GetComponent<Camera>().fieldOfView ,"to",4,"time",.5f,"easetype",iTween.EaseType.easeInOutCubic,"onupdate" , "SetNewValue"));
		}
	}
	public void ResetPosition() {
		iTween.LookTo(this.gameObject, iTween.Hash("looktarget",GameObject.Find ("Center").transform, "time",1, "easetype",iTween.EaseType.easeInOutCubic ));
		if (Camera.main.fieldOfView >10) {
			iTween.ValueTo( gameObject,iTween.Hash("from", GetComponent<Camera>().fieldOfView ,"to",25,"time",1,"easetype",iTween.EaseType.easeInOutCubic,"onupdate" , "SetNewValue"));
		}
	}

	/// <summary>
	/// Each tween step writes its value to ZoomTarget2.distance, not to the field of view.
	/// </summary>
	void SetNewValue(float newValue) {
		Camera.main.GetComponent<ZoomTarget2>().distance=newValue;

	}
}
