/*
 * Loads build scene 1 on iPads and scene 2 on iPhones; other devices stay in this scene.
 */
using UnityEngine;

public class CheckDevice : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Debug.Log(SystemInfo.deviceModel);
		if(SystemInfo.deviceModel.Contains("iPad")){
			Application.LoadLevel(1);
		}
		if(SystemInfo.deviceModel.Contains("iPhone")){
			Application.LoadLevel(2);
		}
	}
}
