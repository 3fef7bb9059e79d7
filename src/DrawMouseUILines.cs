/*
 * Lets the user sketch freehand lines over the screen. This object follows the cursor, a left
 * press starts a new UILineRenderer, and while the button is held, points are added on a timer.
 * UIL holds the points of the stroke being drawn and is copied into that line on every sample. A
 * right click destroys all drawn lines.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;


public class DrawMouseUILines : MonoBehaviour {

	// Public variables
	public GameObject DrawPrefab;
	public GameObject ParentDrawPrefab;

	public List<GameObject> UILine = new List<GameObject>();
	public List<Vector2> UIL = new List<Vector2>();
	public int CurrentLine;

	public Vector2 Offset;
	public Vector2 OffsetImage;


	public Color[] SetColor;
	public int SelectedColor;
	public float[] SetSize;
	public int SelectedSize;

	public float UpdateLine;

	public void SetSizeDraw(int id) {
		SelectedSize = id;
	}

	public void SetColorDraw(int id) {
		SelectedColor = id;
	}

	/// <summary>
	/// Clears the point buffer first so the new stroke starts empty. Colour and thickness come from
	/// the selected palette indices, which must fall inside SetColor and SetSize. The line is
	/// placed under this object's parent.
	/// </summary>
	public void AddNewLine(){
		UIL.Clear();
		GameObject NewIt = Instantiate(DrawPrefab);
		NewIt.GetComponent<UILineRenderer>().color = SetColor[SelectedColor];
		NewIt.GetComponent<UILineRenderer>().LineThickness = SetSize[SelectedSize];
		NewIt.transform.SetParent(transform.parent);
		UILine.Add(NewIt);
		CurrentLine = UILine.Count - 1;
	}

	public void AddLinePoint(){
		if(EventSystem.current.IsPointerOverGameObject() == true)
		{
			return;
		}
		// Samples this object's cursor-following position plus Offset, not Input.mousePosition
		// itself, so each point also carries OffsetImage.
		Vector2 LocalPoint = new Vector3(Offset.x + GetComponent<RectTransform>().position.x, Offset.y + GetComponent<RectTransform>().position.y);
		UIL.Add(LocalPoint);
		// The whole point list is assigned again each time as a new array, so the renderer redraws
		// the full stroke.
		UILine[CurrentLine].GetComponent<UILineRenderer>().Points = UIL.ToArray();
	}
	// Update is called once per frame
	void Update () {
		GetComponent<RectTransform>().position = new Vector3(Input.mousePosition.x + OffsetImage.x, Input.mousePosition.y + OffsetImage.y, Input.mousePosition.z);



		// Right click removes every line object, and a held left button samples no more until its
		// next press makes a new line. UIL keeps its points until that press clears it.
		if (Input.GetMouseButtonDown (1)) {
			for (int i = 0; i < UILine.Count; i++) {
				
				Destroy(UILine[i]);
			}
			UILine.Clear ();
		}

		if (Input.GetMouseButtonDown (0)) {
			AddNewLine ();
		}

		if (Input.GetMouseButton (0) && UILine.Count > 0) {
			// The IsInvoking check keeps one repeating sampler, firing every UpdateLine seconds,
			// instead of starting a new one each frame the button is held.
			if (!IsInvoking ("AddLinePoint")) {
				InvokeRepeating ("AddLinePoint", 0.005f, UpdateLine);
			} 
		} else if (IsInvoking ("AddLinePoint")) {
			CancelInvoke ("AddLinePoint");
		}

		if (Input.GetMouseButtonUp (0)) {
			CancelInvoke ("AddLinePoint");
		}

	}











}
