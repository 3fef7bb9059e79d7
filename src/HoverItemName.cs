/*
 * Shows a tooltip with the name of the object under the cursor. Each frame the tooltip follows the
 * mouse, and it hides over UI or in Draw selection mode. Otherwise a DRCS raycast from the mouse
 * picks an object, whose name is shown and which is stored in Selecteditems.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HoverItemName : MonoBehaviour {

	public GameObject UIHover;
	public Vector2 OffsetImage;
	private string HoverName;

	public GameObject Selecteditems;

	public string nAMEHOVVER;

	public void Awake(){

	}


	// Update is called once per frame
	void Update () {

		UIHover.GetComponent<RectTransform>().position = new Vector3(Input.mousePosition.x + OffsetImage.x, Input.mousePosition.y + OffsetImage.y, Input.mousePosition.z);



			if (EventSystem.current.IsPointerOverGameObject() == true)
			{
				UIHover.SetActive (false);
				return;
			}

		if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Draw) {
			UIHover.SetActive (false);
			return;
		}

		// Raycasts when the mouse is still or when no key or button went down this frame. The
		// raycast is skipped only in a frame where the mouse moved and an input was pressed.
		if ((Input.GetAxis ("Mouse Y") == 0 && Input.GetAxis ("Mouse X") == 0) || !Input.anyKeyDown) {

			DRCHitInfo hit = new DRCHitInfo();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (DRCS.RayCast(DRCRay.RayCastMouseClick(), 100f, ref hit, true))
			{

				// In Isolate mode, a hit outside layer 9 leaves the tooltip, its text and
				// Selecteditems unchanged.
				if (MELSAREL.Selection.SelectionItems.AddMode == MELSAREL.Selection.SelectionItems.AddModes.Isolate && hit.hitObject.layer != 9) {
					
					return;
				}
					nAMEHOVVER = hit.hitObject.name;
					if (hit.hitObject != null) {
						Selecteditems = hit.hitObject;
						UIHover.transform.GetChild (0).GetComponent<Text> ().text = Selecteditems.name;
						if (UIHover.activeSelf == false) {
							UIHover.SetActive (true);
						}
				}
			} else {

				// Nothing was hit, so the tooltip is hidden.
				if (UIHover.activeSelf == true) {
					UIHover.SetActive (false);
				}
			}


		}

	}

}
