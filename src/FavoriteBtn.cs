/*
 * Turns a pointer press on a favourites list entry into a delete or load call on the SaveState of
 * the object named EditotSaveState. The preset name passed is read from a Text child.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FavoriteBtn : MonoBehaviour, IPointerDownHandler {

	public bool isDelete = false;
	public bool isLoad = false;

	public void OnPointerDown(PointerEventData eventData) {
		if(isDelete == true)
		{

				Debug.Log ("Delete" + transform.parent.GetChild (1).GetComponent<Text> ().text);
				GameObject.Find ("EditotSaveState").GetComponent<SaveState> ().DeleteSaveState (transform.parent.GetChild (1).GetComponent<Text> ().text);


		}
		// Delete reads the name from the parent's second child, while load reads it from this
		// object's own second child.
		if(isLoad == true)
		{
			GameObject.Find ("EditotSaveState").GetComponent<SaveState> ().FavoriteNameLoad = transform.GetChild (1).GetComponent<Text> ().text;
			GameObject.Find ("EditotSaveState").GetComponent<SaveState> ().LoadItems ();
		}
	}
}
