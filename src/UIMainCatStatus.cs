/*
 * Keeps a row of category toggles in step with which model parts are shown. Awake collects the
 * categories from the scene. CheckStatus counts each category's active parts and sets its toggle
 * and count without firing the toggle's inspector listener. ToggleLockCategories freezes the
 * toggles that are off while a lock toggle is on. Categories, CategoriesButtons and
 * CategoriesCount are matched by index, so the latter two must be at least as long as Categories.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMainCatStatus : MonoBehaviour
{
    public List<GameObject> Categories = new List<GameObject>();
    public List<GameObject> CategoriesButtons = new List<GameObject>();
    public List<int> CategoriesCount = new List<int>();

    public void Awake()
    {
        Categories.Clear();
        // Each child of the second child of CenterLocalFocus is one category; Awake throws if that
        // object or that child is missing.
        GameObject categoriesHolder = GameObject.Find("CenterLocalFocus").transform.GetChild(1).gameObject;
        for (int i = 0; i < categoriesHolder.transform.childCount; i++)
        {
            Categories.Add(categoriesHolder.transform.GetChild(i).gameObject);
        }
    }


    /// <summary>
    /// While the lock toggle is on, only toggles that are already on stay interactable; turning the
    /// lock off makes all of them interactable again.
    /// </summary>
    public void ToggleLockCategories (GameObject ToggleCheck)
    {
        if (ToggleCheck.GetComponent <Toggle>().isOn)
        {
            for (int i = 0; i< CategoriesButtons.Count; i++)
            {
                if (!CategoriesButtons[i].GetComponent<Toggle>().isOn)
                {
                    CategoriesButtons[i].GetComponent<Toggle>().interactable = false;
                }
                else
                {
                    CategoriesButtons[i].GetComponent<Toggle>().interactable = true;
                }

               
                
            }
        }


        if (!ToggleCheck.GetComponent<Toggle>().isOn)
        {
            for (int i = 0; i < CategoriesButtons.Count; i++)
            {
                CategoriesButtons[i].GetComponent<Toggle>().interactable = true;
            }
        }



    }




    public void CheckStatus()
    {

        for (int i = 0; i < CategoriesCount.Count; i++)
        {
            CategoriesCount[i] = 0;
        }

        //set all to false initially...
        for (int i =0; i< CategoriesCount.Count; i++)
        {
            // Turning off the first persistent listener stops the isOn change from running the
            // inspector callback; the listener is then set back to RuntimeOnly.
            CategoriesButtons[i].GetComponent<Toggle>().onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
            CategoriesButtons[i].GetComponent<Toggle>().isOn = false;
            CategoriesButtons[i].GetComponent<Toggle>().onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        }

        
        for (int i = 0; i< Categories.Count; i++)
        {
    
            int activeCounts = 0;
            // Counts grandchildren that are active in the hierarchy, so an inactive category or
            // group counts as zero; for example, groups of 3 and 2 parts with 4 shown give a count
            // of 4 and a toggle set on.
            for (int j = 0; j< Categories[i].transform.childCount; j++)
            {
              for (int k = 0; k < Categories[i].transform.GetChild(j).childCount; k++)
                   {
                      if (Categories[i].transform.GetChild(j).GetChild(k).gameObject.activeInHierarchy)
                        {
                            activeCounts++;
                        }
                   }
            }
            
          

            if (activeCounts > 0)
            {
                CategoriesButtons[i].GetComponent<Toggle>().onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                CategoriesButtons[i].GetComponent<Toggle>().isOn = true;
                CategoriesButtons[i].GetComponent<Toggle>().onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
            }
            else
            {
                CategoriesButtons[i].GetComponent<Toggle>().onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                CategoriesButtons[i].GetComponent<Toggle>().isOn = false;
                CategoriesButtons[i].GetComponent<Toggle>().onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
            }

            CategoriesCount[i] = activeCounts;

        }

        
    }
  







}
