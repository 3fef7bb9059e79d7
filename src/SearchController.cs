/*
 * Lists body parts whose name contains the typed text and belongs to the current model sex, and
 * serves the show, hide and focus requests those result rows send. Start gathers each category's
 * grandchildren into AllObjects, which Objectfocus searches by name. ItemName is indexed in step
 * with DataHolderLocal's DataName and DataPartOfMaleOrFemale, so all three lists must stay
 * aligned. Rows are built only while an active object named SearchHolder exists. SearchTextCheck
 * keeps the last searched text so repeated CreateSearch calls with the same text do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SearchController : MonoBehaviour
{	
	[Header("Search Controller Version 1.2")]
    public GameObject SearchWindow;
    public InputField SearchText;
    public GameObject SearchPrefab;

    public string SearchTextCheck;
	
    public List<string> ItemName = new List<string>();
    public List<GameObject> ItemNameSpawned = new List<GameObject>();
    public List<Transform> AllObjects = new List<Transform>();

    public Sprite EyeOn;
    public Sprite EyeOff;

    public bool SearchIsOn;
    public Toggle AllT;
    public Toggle ActOn;
    public GameObject MainHolder;
    
    TouchScreenKeyboard keyboard;

    public PartsContoller _PartsController;

    public GameObject EnableButtonExit;
    public Toggle ToggleSearchButton;

    public float SlidePosXIn;
    public float SlidePosXOut;
	
    /// <summary>
    /// Walks category, then child, then grandchild and stores only the third level, so Objectfocus
    /// can only show or hide parts at that depth.
    /// </summary>
    void Start()
    {
        for (int _maincat = 0; _maincat < _PartsController.AllCategories.Length; _maincat++)
        {
            for (int b = 0; b < _PartsController.AllCategories[_maincat].transform.childCount; b++)
            {
                for (int _subCat = 0; _subCat < _PartsController.AllCategories[_maincat].transform.GetChild(b).childCount; _subCat++)
                {
                    AllObjects.Add(_PartsController.AllCategories[_maincat].transform.GetChild(b).GetChild(_subCat));
                }
            }
        }
    }
    public void Update()
    {
    }
    
    /// <summary>
    /// Re-runs the search after a sex switch and skips CreateSearch's same-text check, so the rows
    /// are rebuilt under the new filter.
    /// </summary>
    public void CallGenderSwitchSearch()
	{
		if (GameObject.Find("SearchHolder"))
		{
			CallSearchFunction();
		}
    }

    /// <summary>
    /// Length above 2 means three or more characters, the same minimum CreateSearch enforces.
    /// </summary>
    public void CallSearch()
    {
        if (SearchText.text.Length > 2)
        {
            CreateSearch();
        }
    }


    public void CreateSearch()
	{
        if (SearchText.text == string.Empty || SearchText.text == " " || SearchText.text == "  ")
		{
			return;
		}

        // Same text as the last search means the rows are already current.
        if (SearchTextCheck == SearchText.text )
		{
			return;
		}

        if (SearchText.text.Length < 3)
        {
			return;
        }

        CallSearchFunction();
    }
	
	public void CallSearchFunction()
    {
        // Saved before the SearchHolder check, so a skipped run still counts as the last search
        // for CreateSearch.
        SearchTextCheck = SearchText.text;

		if (!GameObject.Find("SearchHolder"))
		{
			return;
		}

		// Any single selection is reset before the rows are rebuilt.
		if (GetComponent<DataShowController>().SelectedItem != null)
		{
			GetComponent<DataShowController>().SelectedItem.SendMessage("UnsetSelection",SendMessageOptions.DontRequireReceiver);
			GetComponent<DataShowController>().SelectedItem.SendMessage("SetNormal",SendMessageOptions.DontRequireReceiver);
		}

        GetComponent<DataShowController>().Clear();
        // Old rows are destroyed and the list emptied so the result count starts again from zero.
        if (ItemNameSpawned.Count > 0)
        {				
			for (int o = 0; o < ItemNameSpawned.Count; o++)
			{
				Destroy(ItemNameSpawned[o]);
			}
				
            ItemNameSpawned.Clear();
        }
			
		Debug.Log("SEARCH");
			
		if (SearchTextCheck != string.Empty  && SearchTextCheck != " ") 
		{
			for (int b = 0; b < ItemName.Count; b++)
			{
					
				if (ItemName[b] != string.Empty)
				{
					// Case-insensitive substring match: typing "FEM" matches a name "Femur"
					// because both become lowercase before Contains.
					if (ItemName[b].ToLower().Contains(SearchTextCheck.ToLower()))
					{
						// && binds tighter than ||, so this reads as (Female and isFemale) or
						// (Male and isMale) or Both.
						if(GetComponent<DataShowController>().DataHolderLocal.DataPartOfMaleOrFemale[b] == "Female"  &&  PartsContoller.isFemale
						|| GetComponent<DataShowController>().DataHolderLocal.DataPartOfMaleOrFemale[b] == "Male"   &&  PartsContoller.isMale 
						|| GetComponent<DataShowController>().DataHolderLocal.DataPartOfMaleOrFemale[b] == "Both")
						{
							// With ActOn on, parts that are not currently active are skipped,
							// since GameObject.Find finds no object for them.
							if (ActOn.isOn )
							{
								if (!GameObject.Find(GetComponent<DataShowController>().DataHolderLocal.DataName[b]))
								{
									continue; 
								}
							}

							GameObject prefabObj = Instantiate(SearchPrefab);
							ItemNameSpawned.Add(prefabObj);
							// Row name is the part's DataName plus "B"; Objectfocus drops that
							// last character to recover the part name.
							prefabObj.name = GetComponent<DataShowController>().DataHolderLocal.DataName[b] + "B";
							prefabObj.transform.SetParent(GameObject.Find("SearchHolder").transform, false);
							prefabObj.transform.GetChild(1).GetComponent<Text>().text = ItemName[b];
							prefabObj.SetActive(true);
									
							// Rows for hidden parts get a half-transparent icon, and visible parts
							// get an opaque one.
							if (!GameObject.Find(GetComponent<DataShowController>().DataHolderLocal.DataName[b]))
							{
								prefabObj.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
							}
							else
							{
								prefabObj.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1f);
							}
						}
					}
				}
			}
		}
		
			
		// The count is the number of rows built; for example, three matches show "3 Results".
		if (GameObject.Find("Results"))
		{
			GameObject.Find("Results").GetComponent<Text>().text = ItemNameSpawned.Count.ToString() +  " Results";
		}
		
    }

    /// <summary>
    /// For 0.1 seconds the stored text carries an extra space, so it differs from the input and a
    /// CreateSearch call in that window is not blocked by the same-text check.
    /// </summary>
    public IEnumerator SearchDelay()
    {
        SearchTextCheck += " ";
        yield return new WaitForSeconds(0.1f);
        SearchTextCheck = SearchTextCheck.Substring(0, SearchTextCheck.Length - 1);
    }

    /// <summary>
    /// NameItem is a row name whose last character is dropped to get the part name. EnableItem
    /// toggles that part's visibility, and focus re-centres the camera on the part and selects it.
    /// </summary>
    public void Objectfocus(string NameItem,SearchButton SearchBtn,bool focus,bool EnableItem)
    {

        if(EnableItem){
			for (int i = 0; i < AllObjects.Count; i++)
			{
				// Every AllObjects entry with a matching name is toggled, not only the first.
				if (NameItem.Substring(0, NameItem.Length - 1) == AllObjects[i].name)
				{
					// A visible part is hidden. A part under an inactive parent turns the parent
					// on, hides all its siblings and then shows only itself. Any other hidden part
					// is simply shown.
					if (AllObjects[i].gameObject.activeInHierarchy)
					{

						AllObjects[i].gameObject.SetActive(false);
						SearchBtn.isEnableButton = false;
						StartCoroutine(SearchDelay());
					}
					else if (!AllObjects[i].parent.gameObject.activeInHierarchy)
					{
						AllObjects[i].parent.gameObject.SetActive(true);
							
						for (int g = 0; g < AllObjects[i].parent.childCount; g++)
						{
							AllObjects[i].parent.GetChild(g).gameObject.SetActive(false);
						}
							
						AllObjects[i].gameObject.SetActive(true);
						SearchBtn.isEnableButton = true;
					}
					else
					{
						AllObjects[i].gameObject.SetActive(true);
						SearchBtn.isEnableButton = true;
					}
		   
				}    
			}

			GameObject.Find("UI").GetComponent<UIMainCatStatus>().CheckStatus();
        }

        if(focus){
            
			// Clears the current single selection before focusing the new part.
			if (GameObject.Find("ModelController").GetComponent<DataShowController>().SelectedItem != null)
			{
				GameObject.Find("ModelController").GetComponent<DataShowController>().SelectedItem.SendMessage ("UnsetSelection",SendMessageOptions.DontRequireReceiver);
				GameObject.Find("ModelController").GetComponent<DataShowController>().SelectedItem.SendMessage ("SetNormal",SendMessageOptions.DontRequireReceiver);
			}
			GameObject.Find("ModelController").GetComponent<DataShowController>().Clear();

			Debug.Log(NameItem.Substring(0, NameItem.Length - 1));

			if (NameItem.Length > 0 && GameObject.Find(NameItem.Substring(0, NameItem.Length - 1)))
			{
				if(GameObject.Find(NameItem.Substring(0, NameItem.Length  - 1)))
				{
					// The found part becomes the camera's RotateCenter ParentCenter before any
					// selection.
					GameObject.Find("Main Camera").GetComponent<RotateCenter>().ParentCenter = GameObject.Find(NameItem.Substring(0, NameItem.Length - 1));
				}

				// Selection happens only while SearchIsOn is false; once OpenSearch has run, focus
				// only re-centres the camera.
				if(!SearchIsOn && GameObject.Find(NameItem.Substring(0, NameItem.Length - 1)))
				{
					GameObject.Find("ModelController").GetComponent<DataShowController>().SelectItemObj(GameObject.Find(NameItem.Substring(0, NameItem.Length - 1)));
				}
			}
			
			// CallCenter runs whenever the part is found, whether or not it was selected.
			if(GameObject.Find(NameItem.Substring(0, NameItem.Length - 1)))
			{
				GameObject.Find("Main Camera").GetComponent<RotateCenter>().CallCenter();
			}

        }
    }
    public void CloseSearch()
    {

    }
    /// <summary>
    /// Switches the selection mode to "Search" and marks SearchIsOn, which stops Objectfocus from
    /// selecting parts.
    /// </summary>
    public void OpenSearch()
    {

		MELSAREL.Selection.SelectionItems.SetSelectionEnum("Search");
        SearchIsOn = true;
        EnableButtonExit.SetActive(true); 
        CreateSearch ();
        // CreateSearch returns early when the text matches SearchTextCheck, so this call forces a
        // rebuild for any text of three or more characters.
        if (SearchText.text.Length > 2)
        {
            CallSearchFunction();
        }
    }
}
