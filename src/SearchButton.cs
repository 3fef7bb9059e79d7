/*
 * Handles a press on one search-result row, either focusing the named body part or toggling
 * whether it is shown. The part name comes from the Text on the parent's second child. Because
 * GameObject.Find returns only active objects, finding an object with that name means the part is
 * currently visible. isEnableButton holds that state: Start sets it, SearchController.Objectfocus
 * overwrites it on a hide press, and CheckAvailability turns it into icon alpha and HideBtn
 * visibility.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SearchButton : MonoBehaviour, IPointerDownHandler
{
    public bool SearchButton_Focus;
    public bool SearchButton_Hide;
    public GameObject HideBtn;
	public bool isEnableButton;

	public string NameFind;
	GameObject FindToFocus;
	
	public void Start()
	{
		// If the parent's second child has no Text, isEnableButton keeps its Inspector value.
		if (transform.parent.GetChild(1).GetComponent<Text>())
		{
			if (GameObject.Find(transform.parent.GetChild(1).GetComponent<Text>().text))
			{
				isEnableButton = true;
			}
			else 
			{
				isEnableButton = false;
			}
		}
			
		CheckAvailability();
	}
	
    public void OnPointerDown(PointerEventData eventData){

        if(SearchButton_Focus){

			if (transform.parent.GetChild(1).GetComponent<Text>())
			{
				FindToFocus = GameObject.Find(transform.parent.GetChild(1).GetComponent<Text>().text);
			}
			else
			{
				// Fallback reads the button's own second child when the parent's child has no
				// Text.
				FindToFocus = GameObject.Find(transform.GetChild(1).GetComponent<Text>().text);
			}

			Debug.Log(FindToFocus != null ? FindToFocus.name : "null");
				
			if (FindToFocus != null)
			{
				GameObject.Find("ModelController").GetComponent<DataShowController>().CustomCenterItem(FindToFocus);
				Debug.Log("Focus");
			}
        }

        if(SearchButton_Hide)
		{
			// The parent row's name is the part name plus one trailing character; Objectfocus
			// drops that character before matching.
			GameObject.Find("ModelController").GetComponent<SearchController>().Objectfocus(transform.parent.name,this,false,true);
		}

		// Visual state is refreshed 0.4 seconds later rather than straight after the press.
		Invoke ("CheckAvailability",0.4f);

    }

	public void CheckAvailability()
	{
		// Enabled means opaque white on hide buttons and HideBtn shown; disabled means white at
		// 0.5 alpha and HideBtn hidden. Assigning isEnableButton again leaves its value unchanged.
		if (isEnableButton == true)
		{
			if (SearchButton_Hide)
			{
				GetComponent<Image>().color = Color.white;
			}
				
			if (HideBtn)
			{
				HideBtn.SetActive (true);
			}
				
			isEnableButton = true;
		}
		else
		{
			if (SearchButton_Hide)
			{
				GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
			}
				
			if (HideBtn)
			{
				HideBtn.SetActive(false);
			}
				
			isEnableButton = false;
		}
	}
}
