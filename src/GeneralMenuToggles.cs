/*
 * Shows or hides the parts listed in the sibling HideAllChildren component, based on ButtonToggle
 * and the current male or female mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralMenuToggles : MonoBehaviour {

	public Toggle ButtonToggle;


	public void EnableAllParts()
	{
		// Does nothing while an active object named Map exists.
		if(!GameObject.Find("Map"))
		{
			for (int i = 0; i < GetComponent<HideAllChildren> ().ListChilds.Count; i++) {



				// With the toggle on, parts whose names contain (male or (female are shown only
				// when they match the mode, and untagged parts are left as they are. With it off,
				// every listed part is hidden. If both modes are set, the female block runs last
				// and wins.
				if (ButtonToggle.isOn) {
					if (PartsContoller.isMale) {
						if (GetComponent<HideAllChildren> ().ListChilds [i].name.Contains ("(male")) {
							GetComponent<HideAllChildren> ().ListChilds [i].SetActive (true);
						}

						if (GetComponent<HideAllChildren> ().ListChilds [i].name.Contains ("(female")) {
							GetComponent<HideAllChildren> ().ListChilds [i].SetActive (false);
						}
					}

					if (PartsContoller.isFemale) {
						if (GetComponent<HideAllChildren> ().ListChilds [i].name.Contains ("(male")) {
							GetComponent<HideAllChildren> ().ListChilds [i].SetActive (false);
						}

						if (GetComponent<HideAllChildren> ().ListChilds [i].name.Contains ("(female")) {
							GetComponent<HideAllChildren> ().ListChilds [i].SetActive (true);
						}
					}

				} else {
					GetComponent<HideAllChildren> ().ListChilds [i].SetActive (false);
				}
		}
		}
	}
	

	// Update is called once per frame
	void Update () {
	
	}
}
