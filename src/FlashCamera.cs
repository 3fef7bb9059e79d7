/*
 * Fades the attached Image from opaque white to clear. SetFlashOn sets alpha to 1, and each frame
 * subtracts Speed, so Speed 0.05 clears it in 20 frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlashCamera : MonoBehaviour {

	public float AlphaC;
	public float Speed;
	// Use this for initialization
	void Start () {
		AlphaC = 0;
	}
	
	public void SetFlashOn(){
		AlphaC = 1;
	}

	// Update is called once per frame
	void Update () {
		GetComponent<Image> ().color = new Color (1,1,1,AlphaC);
		if(AlphaC > 0)
		{
			AlphaC -= Speed;
		}
	}
}
