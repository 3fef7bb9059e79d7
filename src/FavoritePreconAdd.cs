/*
 * Saves a Toggle's state in PlayerPrefs under the parent object's name and restores it when the
 * scene starts. With AnimSet, SetFavorite also keeps a separate key prefixed with Action_, which
 * exists only while the toggle is on. Start sets the toggle from the stored value with the
 * toggle's first persistent listener turned off, so restoring the state does not fire that
 * listener.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class FavoritePreconAdd : MonoBehaviour {

	public bool AnimSet = false;


	public void SetFavorite()
	{
		if (AnimSet) {
			if (GetComponent<Toggle> ().isOn == true) {
				PlayerPrefs.SetString ("Action_" + transform.parent.name, "true");
			}

			// Turning the toggle off deletes the Action_ key instead of writing false. Start's
			// check for false therefore never matches it, and the toggle keeps its scene default.
			if (GetComponent<Toggle> ().isOn == false) {
				PlayerPrefs.DeleteKey ("Action_" + transform.parent.name);
			}

		}

		// The plain key is always written, as true or false, even when AnimSet also handles the
		// Action_ key.
		if (GetComponent<Toggle> ().isOn == true) {
			PlayerPrefs.SetString (transform.parent.name, "true");
		}

		if (GetComponent<Toggle> ().isOn == false) {
			PlayerPrefs.SetString (transform.parent.name, "false");
		}
	}


	void Start()
	{




		if(AnimSet)
		{
			if (PlayerPrefs.GetString ("Action_" + transform.parent.name) == "true") {
				// Listener 0 is turned off around the isOn change and then set to RuntimeOnly
				// afterwards. This assumes the toggle has at least one persistent listener.
				GetComponent<Toggle> ().onValueChanged.SetPersistentListenerState (0,UnityEventCallState.Off);
				GetComponent<Toggle> ().isOn = true;
				GetComponent<Toggle>().onValueChanged.SetPersistentListenerState(0,UnityEventCallState.RuntimeOnly);
			}

			if (PlayerPrefs.GetString ("Action_" + transform.parent.name) == "false") {
				GetComponent<Toggle> ().onValueChanged.SetPersistentListenerState (0,UnityEventCallState.Off);
				GetComponent<Toggle> ().isOn = false;
				GetComponent<Toggle>().onValueChanged.SetPersistentListenerState(0,UnityEventCallState.RuntimeOnly);
			}

		} else 
		{
		
		// When nothing has been saved under this name, neither branch runs and the toggle keeps
		// its scene default.
		if (PlayerPrefs.GetString (transform.parent.name) == "true") {
			GetComponent<Toggle> ().onValueChanged.SetPersistentListenerState (0,UnityEventCallState.Off);
			GetComponent<Toggle> ().isOn = true;
			GetComponent<Toggle>().onValueChanged.SetPersistentListenerState(0,UnityEventCallState.RuntimeOnly);
		}

		if (PlayerPrefs.GetString (transform.parent.name) == "false") {
			GetComponent<Toggle> ().onValueChanged.SetPersistentListenerState (0,UnityEventCallState.Off);
			GetComponent<Toggle> ().isOn = false;
			GetComponent<Toggle>().onValueChanged.SetPersistentListenerState(0,UnityEventCallState.RuntimeOnly);
		}

		}





	}
}
