/*
 * Sorts this object's direct children into male, female and shared lists once, in Awake, using the
 * character at index 2 of each child's name. It then offers bulk show and hide operations over the
 * shared list. Several methods use the static PartsContoller.isMale and isFemale flags to keep
 * only the variant that matches the mode, while others switch the whole list or call each child's
 * BodyPartsCategory. GeneralMenuToggles reads ListChilds directly, so the sorting done in Awake
 * decides what it sees.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class HideAllChildren : MonoBehaviour {

	private List<GameObject> ListAll = new List<GameObject>();
	public List<GameObject> ListChilds = new List<GameObject>();
	public List<GameObject> ListChildsFemale = new List<GameObject>();
	public List<GameObject> ListChildsMale = new List<GameObject>();
	public GameObject[] ListChildsArray;
	public bool HideOnStart = false;

	public Toggle ButtonT;

	void Awake ()
	{
		for (int i = 0; i < transform.childCount; i++) {
			ListAll.Add (transform.GetChild (i).gameObject);
		}

		for (int t = 0; t < ListAll.Count; t++) {
		

			// Child names need at least three characters, or Substring throws. A name whose third
			// character is M goes to ListChildsMale, F goes to ListChildsFemale, and any other
			// character goes to ListChilds.
			if (ListAll [t].name.Substring (2, 1) == "M") {
				ListChildsMale.Add (ListAll [t]);
			} else if (ListAll [t].name.Substring (2, 1) == "F") {
				ListChildsFemale.Add (ListAll [t]);
			} else {
				ListChilds.Add (ListAll [t]);
			}
		}



		// HideOnStart deactivates every child, including the male and female ones, after sorting.
		if (HideOnStart) {
			for (int i = 0; i < ListAll.Count; i++) {
				ListAll [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Looks at each visible child whose third character is M or F. If it belongs to the gender
	/// that is not active, the child is hidden and every child with the matching gender letter and
	/// the same key is shown.
	/// </summary>
	public void MapSwitchGenderV()
	{
		for (int i = 0; i < ListAll.Count; i++) {
			if (ListAll [i].activeSelf) {
				if (ListAll [i].name.Substring (2, 1) == "M" || ListAll [i].name.Substring (2, 1) == "F") {
					// The fourth character is the key. For a child whose characters 2 and 3 are F
					// and 3, the key is 3, and in male mode every child whose name contains
					// M3 is shown.
					string Key = ListAll [i].name.Substring (3, 1);
					if (PartsContoller.isMale) {
						if (ListAll [i].name.Contains ("F" + Key)) {
							ListAll [i].SetActive (false);
							for (int t = 0; t < ListAll.Count;t++)
							{
								if(ListAll[t].name.Contains("M" + Key))
								{
									ListAll [t].SetActive (true);
								}
							}
						}
					}

					if (PartsContoller.isFemale) {
						if (ListAll [i].name.Contains ("M" + Key)) {
							ListAll [i].SetActive (false);
							for (int t = 0; t < ListAll.Count;t++)
							{
								if(ListAll[t].name.Contains("F" + Key))
								{
									ListAll [t].SetActive (true);
								}
							}
						}
					}
							
				}
			}
		}
	}


	/// <summary>
	/// Sets every shared child whose fourth character equals ID to Status, then hides those whose
	/// name contains the opposite gender letter followed by ID. ID must be a single character to
	/// ever match.
	/// </summary>
	public void SearchToToggle(string ID,bool Status)
	{
		for(int i = 0; i < ListChilds.Count;i++)
		{
			if(ListChilds[i].name.Substring(3,1) == ID)
			{
				ListChilds [i].SetActive (Status);
				if (PartsContoller.isMale) {
					if (ListChilds [i].name.Contains ("F" + ID)) {
						ListChilds [i].SetActive (false);
					}
				}

				if (PartsContoller.isFemale) {
					if (ListChilds [i].name.Contains ("M" + ID)) {
						ListChilds [i].SetActive (false);
					}
				}
			}
		}
	}


	/// <summary>
	/// Assumes every shared child carries a BodyPartsCategory component.
	/// </summary>
	public void HideAllMeshesCategory()
	{
		for(int i = 0; i < ListChilds.Count;i++)
		{

			ListChilds [i].GetComponent<BodyPartsCategory> ().DisableAllObjCat ();
		}
	}


	public void SwitchOOffAll()
	{
		for (int i = 0; i < ListChilds.Count; i++) {
			ListChilds [i].SetActive (false);	
		}
	}

	public void SwitchONfAll()
	{
		for (int i = 0; i < ListChilds.Count; i++) {
			ListChilds [i].SetActive (true);
		}

		Debug.Log ("SwitchON");
	}

	/// <summary>
	/// Does the same as SwitchONfAll but writes no log line.
	/// </summary>
	public void SwitchONfAllBeSetFromPrecon()
	{
		for (int i = 0; i < ListChilds.Count; i++) {
			ListChilds [i].SetActive (true);
		}
	}

	/// <summary>
	/// Hides every shared child, whatever its gender tag, in the same way as SwitchOOffAll.
	/// </summary>
	public void SwitchOOffAllgender()
	{
		for (int i = 0; i < ListChilds.Count; i++) {
			ListChilds [i].SetActive (false);

		}
	}


	/// <summary>
	/// Hides each shared child first. It is shown again, and its category meshes enabled, only if
	/// it has (male in male mode, (female in female mode, or neither tag. The (male test cannot
	/// match (female, so the two tags stay apart.
	/// </summary>
	public void SwitchONfAllgender()
	{
		for (int i = 0; i < ListChilds.Count; i++) {
			ListChilds [i].SetActive (false);
			if (ListChilds [i].name.Contains ("(male") && PartsContoller.isMale) {
				ListChilds [i].SetActive (true);
				ListChilds [i].GetComponent<BodyPartsCategory> ().EnableAllObjCatMeshes ();
			} else {
				if (ListChilds [i].name.Contains ("(female") && PartsContoller.isFemale) {
					ListChilds [i].SetActive (true);
					ListChilds [i].GetComponent<BodyPartsCategory> ().EnableAllObjCatMeshes ();
				} else {
					if (!ListChilds [i].name.Contains ("(female") && !ListChilds [i].name.Contains ("(male")) {
						ListChilds [i].SetActive (true);
						ListChilds [i].GetComponent<BodyPartsCategory> ().EnableAllObjCatMeshes ();
					}
				}
			}
		}

		Debug.Log ("CALL SwitchONALLGENDER");
	}



	/// <summary>
	/// Selects children the same way as SwitchONfAllgender, but leaves every child inactive. Only
	/// the meshes inside the matching children are enabled, so they appear when a child is
	/// activated later.
	/// </summary>
	public void SwitchONfAllgenderInitial()
	{
		for (int i = 0; i < ListChilds.Count; i++) {
			ListChilds [i].SetActive (false);
			if (ListChilds [i].name.Contains ("(male") && PartsContoller.isMale) {
				ListChilds [i].GetComponent<BodyPartsCategory> ().EnableAllObjCatMeshes ();
			} else {
				if (ListChilds [i].name.Contains ("(female") && PartsContoller.isFemale) {
					ListChilds [i].GetComponent<BodyPartsCategory> ().EnableAllObjCatMeshes ();
				} else {
					if (!ListChilds [i].name.Contains ("(female") && !ListChilds [i].name.Contains ("(male")) {
						ListChilds [i].GetComponent<BodyPartsCategory> ().EnableAllObjCatMeshes ();
					}
				}
			}
		}

		Debug.Log ("CALL SwitchONALLGENDER");
	}

	/// <summary>
	/// Follows ButtonT. When it is on, this only shows matching and untagged children and leaves
	/// visible ones and their meshes alone. When it is off, every shared child is hidden.
	/// </summary>
	public void SwitchONfAllgenderToggle()
	{
		if (ButtonT.isOn) {
			for (int i = 0; i < ListChilds.Count; i++) {
				if (ListChilds [i].name.Contains ("(male") && PartsContoller.isMale) {
					ListChilds [i].SetActive (true);
				} else {
					if (ListChilds [i].name.Contains ("(female") && PartsContoller.isFemale) {
						ListChilds [i].SetActive (true);
					} else {
						if (!ListChilds [i].name.Contains ("(female") && !ListChilds [i].name.Contains ("(male")) {
							ListChilds [i].SetActive (true);
						}
					}
				}
			}
		} else {
			for (int i = 0; i < ListChilds.Count; i++) {
				ListChilds [i].SetActive (false);
			}
		}
	}
}
