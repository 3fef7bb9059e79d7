/*
 * Every frame makes this object's Toggle non-interactable while the Other toggle is on, and
 * interactable otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckOtherToggle : MonoBehaviour {
	public Toggle Other;
	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		if (Other.isOn) {
			GetComponent<Toggle>().interactable = false;
		} else {
			GetComponent<Toggle>().interactable = true;
		}
	}
}
