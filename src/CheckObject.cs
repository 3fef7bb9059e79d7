/*
 * Every frame keeps ObjectToSwitch active exactly when ObjectToCheck is inactive, overriding any
 * other change to ObjectToSwitch.
 */
using UnityEngine;

public class CheckObject : MonoBehaviour {
	public GameObject ObjectToCheck;
	public GameObject ObjectToSwitch;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (ObjectToCheck.activeSelf) {
			ObjectToSwitch.SetActive (false);

		} else {
			ObjectToSwitch.SetActive (true);
		}
	}
}
