/*
 * Holds two camera background colours. ColorChangeBack switches the attached camera between them
 * on each call, and the first call turns it black.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using HighlightingSystem;

public class EditorBackColorChange : MonoBehaviour
{


	// Public variables
	public Color BackColorGrey;
	public Color BackColorBlack;
	public bool isChangeColor = false;



	void Start()
	{



	}


	// Update is called once per frame
	void Update()
	{




		if (Input.GetKeyDown(KeyCode.C))
		{
		}


	}



	void ColorChangeBack()
	{
		// isChangeColor records which colour is showing: true means black.
		isChangeColor = !isChangeColor;


		if (isChangeColor)
		{
			GetComponent<Camera>().backgroundColor = BackColorBlack;
		}
		else
		{
			GetComponent<Camera>().backgroundColor = BackColorGrey;
		}
	}


}
