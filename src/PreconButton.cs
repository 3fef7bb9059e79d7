/*
 * Loads the preset named after this button via the EditotSaveState object's SaveState.
 */
using UnityEngine;

public class PreconButton : MonoBehaviour {

	public void SendDataOepnPrecon() {
		GameObject.Find ("EditotSaveState").GetComponent<SaveState> ().LoadPreconSystem (gameObject.name);
	}

}
