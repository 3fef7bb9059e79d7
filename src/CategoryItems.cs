/*
 * Groups one category's children into general, male and female lists, plus a snapshot of the
 * children that were visible when the view was locked. It turns the category on or off according
 * to the static gender and lock flags on PartsContoller. Enabling takes one of four paths, chosen
 * by whether the name starts with "03" and whether the view is locked. Every item it shows again
 * goes through UnSetelectItem, so a material selection on it is dropped unless it is the first
 * entry of SelectionItems.SelectedItems. AppRoot.LockModelMovement is set true for the enable pass
 * and cleared at its end.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable so Unity can store these lists and show them in the inspector.
/// </summary>
[System.Serializable]
public class CategoryItems
{
	/// <summary>
	/// PartsContoller.Awake sets this from the category root's name. A name starting with "03"
	/// sends EnableSingleMainCaterogies down the muscle rules.
	/// </summary>
	public string CategoryName;
	public List<GameObject> ItemsGeneral = new List<GameObject>();
	public List<GameObject> ItemsMale = new List<GameObject>();
	public List<GameObject> ItemsFemale = new List<GameObject>();
	/// <summary>
	/// PartsContoller.LockSetCall refills this with the children that were active at lock time.
	/// Only locked-mode enabling reads it.
	/// </summary>
	public List<GameObject> ItemsLockedOnly = new List<GameObject>();

	/// <summary>
	/// Enables the general,If the muscle Category is happening then other rules applied....its messy but it works
	/// </summary>
	public void EnableSingleMainCaterogies()
	{
		
		AppRoot _appRoot;
		_appRoot = GameObject.FindObjectOfType<AppRoot>();
		// Movement stays locked while objects are switched and is released at the end of this
		// method.
		_appRoot.LockModelMovement = true;
		if (CategoryName.StartsWith("03"))
		{
			// In locked mode only the top-level items are turned on. Their children keep their
			// current state, so muscles hidden at lock time stay hidden.
			if(PartsContoller.isLock  )
			{
				if( PartsContoller.isMale)
				{
					Debug.Log("1");
					for (int i = 0; i < ItemsMale.Count; i++)
					{
						ItemsMale[i].SetActive(true);
						UnSetelectItem(ItemsMale[i]);
					}
				}
				
				if( PartsContoller.isFemale)
				{
					Debug.Log("2");
					for (int i = 0; i < ItemsFemale.Count; i++)
					{
						ItemsFemale[i].SetActive(true);
						UnSetelectItem(ItemsFemale[i]);
					}
					
				}
				
				
			}
			else
			{
				if(PartsContoller.isMale) 
				{
					Debug.Log("3");
					for (int i = 0; i < ItemsMale.Count; i++)
					{
						ItemsMale[i].SetActive(true);
						
						// A male child is turned on only if the female child with the same index
						// is active. Children are never turned off here. This needs ItemsFemale to
						// have at least as many items, and each matching item as many children, as
						// ItemsMale.
						for (int j = 0; j < ItemsMale[i].transform.childCount; j++)
						{
							
							if(ItemsFemale[i].transform.GetChild(j).gameObject.activeSelf)
							{
								ItemsMale[i].transform.GetChild(j).gameObject.SetActive(true);
							}
							
						}
					}
				}
				
				if(PartsContoller.isFemale)
				{
					Debug.Log("04");
					for (int i = 0; i < ItemsFemale.Count; i++)
					{
						ItemsFemale[i].SetActive(true);
						// Mirror of the male case. A female child is turned on only if the male
						// child at the same index is active.
						for (int j = 0; j < ItemsFemale[i].transform.childCount; j++)
						{
							if(ItemsMale[i].transform.GetChild(j).gameObject.activeSelf)
							{
								ItemsFemale[i].transform.GetChild(j).gameObject.SetActive(true);
							}
							
							
						}
						
					}
				}
							
			}
		}
		else
		{

			// Only snapshot members come back. Example: if ItemsGeneral holds A and B and only A
			// was active at lock, only A is enabled and deselected.
			if(PartsContoller.isLock  )// if we are in muscular find those again
			{
				Debug.Log("05");
				for (int i = 0; i < ItemsGeneral.Count; i++)
				{

					if(ItemsLockedOnly.Contains(ItemsGeneral[i]))
					{
						ItemsGeneral[i].SetActive(true);

						UnSetelectItem(ItemsGeneral[i]);
					}
				}

				if( PartsContoller.isMale)
				{
					Debug.Log("06");
					for (int i = 0; i < ItemsMale.Count; i++)
					{
						if (ItemsLockedOnly.Contains (ItemsMale [i])) {

							ItemsMale[i].SetActive(true);

							UnSetelectItem(ItemsMale[i]);
						}
						
					}
				}

				if( PartsContoller.isFemale)
				{
					Debug.Log("07");
					for (int i = 0; i < ItemsFemale.Count; i++)
					{
						if (ItemsLockedOnly.Contains (ItemsFemale [i])) {

							ItemsFemale[i].SetActive(true);


							UnSetelectItem(ItemsFemale[i]);
						}
						
					}
				}


			}
			else
			{
				Debug.Log("08");
				// When unlocked, everything is shown two levels deep: each item, its children and
				// its grandchildren. The selection is cleared per child, not per item.
				for (int i = 0; i < ItemsGeneral.Count; i++)
				{

					ItemsGeneral[i].SetActive(true);
					
					for (int j = 0; j < ItemsGeneral[i].transform.childCount; j++) 
					{

						ItemsGeneral[i].transform.GetChild(j).gameObject.SetActive(true);
						for(int k=0;k< ItemsGeneral[i].transform.GetChild(j).childCount;k++)
						{
							ItemsGeneral[i].transform.GetChild(j).GetChild(k).gameObject.SetActive(true);
						}

						UnSetelectItem(ItemsGeneral[i].transform.GetChild(j).gameObject);

					}
					
				}
				
				
				// Only the current gender's list is restored, so the other gender's items stay
				// hidden.
				if( PartsContoller.isMale)
				{
					Debug.Log("09");
					for (int i = 0; i < ItemsMale.Count; i++)
					{
						ItemsMale[i].SetActive(true);
						
						for (int j = 0; j < ItemsMale[i].transform.childCount; j++) 
						{
							
							
							ItemsMale[i].transform.GetChild(j).gameObject.SetActive(true);
							for(int k=0;k< ItemsMale[i].transform.GetChild(j).childCount;k++)
							{
								ItemsMale[i].transform.GetChild(j).GetChild(k).gameObject.SetActive(true);
							}

							UnSetelectItem(ItemsMale[i].transform.GetChild(j).gameObject);
							
						}
						
						
					}
				}
				
				if( PartsContoller.isFemale)
				{
					Debug.Log("10");
					for (int i = 0; i < ItemsFemale.Count; i++)
					{
						ItemsFemale[i].SetActive(true);
						for (int j = 0; j < ItemsFemale[i].transform.childCount; j++) 
						{
							
							
							ItemsFemale[i].transform.GetChild(j).gameObject.SetActive(true);
							for(int k=0;k< ItemsFemale[i].transform.GetChild(j).childCount;k++)
							{
								ItemsFemale[i].transform.GetChild(j).GetChild(k).gameObject.SetActive(true);
							}

							UnSetelectItem(ItemsFemale[i].transform.GetChild(j).gameObject);
							
						}
						
						
					}
				}
			}
			

		}

		_appRoot.LockModelMovement = false;
	}
	
	/// <summary>
	/// Uns the setelect item.If any item is selected then under new system find the selected item then set it to Unset it
	/// </summary>
	/// <param name="Target">Target.</param>
	public void UnSetelectItem(GameObject Target)
	{
		// Nothing happens if the target has no MaterialObjectController or nothing is selected.
		// The first selected item is spared, and any other target gets UnsetSelection.
		if(Target.GetComponent<MaterialObjectController>()&&MELSAREL.Selection.SelectionItems.SelectedItems.Count>0)
		{
			if(Target != MELSAREL.Selection.SelectionItems.SelectedItems [0])
			{
				
				Target.GetComponent<MaterialObjectController>().UnsetSelection();
			}
			
		}
	}

	/// <summary>
	/// Disables the general Sets the active to false for all three type of categories 
	/// </summary>
	public void DisableSingleMainCaterogies()
	{
		
		// Only the top-level items are hidden. Their children keep their own active flags, so the
		// same inner parts reappear when the item is enabled again. The gender lists are touched
		// only for the current gender.
		Debug.Log("11");
		for (int i = 0; i < ItemsGeneral.Count; i++)
		{
			ItemsGeneral[i].SetActive(false);
		}
		
		
		if( PartsContoller.isMale)
		{
			for (int i = 0; i < ItemsMale.Count; i++)
			{
				ItemsMale[i].SetActive(false);
			}
		}
		
		if( PartsContoller.isFemale)
		{
			for (int i = 0; i < ItemsFemale.Count; i++)
			{
				ItemsFemale[i].SetActive(false);
			}
		}
		
	}

}
	/// <summary>
	/// Child category items.
	/// </summary>
	[System.Serializable]
	public class ChildCategoryItems
	{
		public List<GameObject> ItemsGeneral = new List<GameObject>();
	}
