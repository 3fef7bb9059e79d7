/*
 * Closes the help window by deactivating it and setting its scrollbar value back to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpWindow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public Scrollbar ScrollBarHeight;


	public void CloseWindow () {
		this.gameObject.SetActive (false);
		ScrollBarHeight.value = 0;
	}
}
