/*
 * Ties a map toggle to a group of model parts and keeps its state matched to what is visible. On
 * enable it finds its parent part under 3D_Organon_model by comparing name prefixes, then Check
 * sets the toggle from the matching child's visibility without firing the toggle's first
 * persistent listener, and records that state for reset in Map_History. SearchByID is the user
 * path: it asks PartsContoller to show or hide the matching part and pushes the change onto the
 * undo history.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MapToggleButton : MonoBehaviour {


    Toggle ToggleB;
    public GameObject ParentObj;
    public GameObject ParentSecondObj;
    public string ObjToFind;
    public GameObject ChildParentFind;
    public bool isMale;
    PartsContoller PartsController;
    public bool isAddedToHistory = false;

    void OnEnable()
    {
        if (ParentObj == null)
        {
            GameObject ParentSearch = GameObject.Find("3D_Organon_model");
            for (int i = 0; i < ParentSearch.transform.childCount; i++)
            {
                // A child is chosen when its first two characters equal this object's whole name;
                // if several match, the last one is kept.
                if (ParentSearch.transform.GetChild(i).name.Substring(0, 2) == gameObject.name)
                {
                    ParentObj = ParentSearch.transform.GetChild(i).gameObject;
                }

            }
        }
        ToggleB = gameObject.GetComponent<Toggle>();
        Check();
    }


    public void SearchByID()
    {
        // Passes the toggle's new state, and the undo entry below stores that same new state.
        PartsContoller.SearchToToggleMap(ParentObj, ObjToFind, ToggleB.isOn);
        Map_History.AddNew(gameObject.GetComponent<Toggle>(), gameObject.GetComponent<Toggle>().isOn);
    }
    public void Check()
    {
        // Copies the gender flag from PartsContoller so the name filter below follows the current
        // model.
        isMale = PartsContoller.isMale;

        if (ParentObj)
        {

            for (int i = 0; i < ParentObj.transform.childCount; i++)
            {

                // Character 3 of the child name must equal ObjToFind; for a name such as 01_B that
                // character is B.
                if (ParentObj.transform.GetChild(i).name.Substring(3, 1) == ObjToFind)
                {
                    // Names containing "(male" pass only for male, names containing "(female" only
                    // for female, and names without "male" always pass; since "female" contains
                    // "male", female parts pass only through the second test.
                    if ((ParentObj.transform.GetChild(i).name.Contains("(male") && isMale) || (ParentObj.transform.GetChild(i).name.Contains("(female") && isMale == false) || (ParentObj.transform.GetChild(i).name.Contains("male") == false))
                    {


                        // Parents whose name starts with 03 are judged by Muscles, which looks one
                        // level deeper; other parents use the child's own active flag.
                        if (ParentObj.name.StartsWith("03") == false)
                        {
                            if (ParentObj.transform.GetChild(i).gameObject.activeSelf)
                            {
                                // Turning listener 0 off stops this scripted isOn change from
                                // running that callback; it is set back to RuntimeOnly right
                                // after.
                                ToggleB.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                                ToggleB.isOn = true;
                                SendMessage("CheckColor");
                                ToggleB.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                                
                                 
                            }
                            else
                            {
                                ToggleB.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                                ToggleB.isOn = false;
                                
                                SendMessage("CheckColor");
                                ToggleB.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                            }
                        }
                        else if(ParentObj.name.StartsWith("03"))
                        {                      
                            ToggleB.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                            ToggleB.isOn = Muscles(ParentObj.transform.GetChild(i).gameObject);
                            SendMessage("CheckColor");
                            ToggleB.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                        }
                        // Records the first state seen for the reset list, then stops at the first
                        // matching child.
                        Map_History.AddToggleMap(gameObject.GetComponent<Toggle>(), gameObject.GetComponent<Toggle>().isOn);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when at least one direct child of Child is active; for example, three children with one
    /// active counts 1, so the result is true.
    /// </summary>
    public bool Muscles(GameObject Child)
    {
        int ActiveCount = 0;
        for (int j = 0; j < Child.transform.childCount; j++)
        {
            if (Child.transform.GetChild(j).gameObject.active)
            {
                ActiveCount += 1;
                
            }
        }
        if(ActiveCount == 0)
        {
            return false;
        }
        else if (ActiveCount > 0)
        {
            return true;
        }
        return false;
    }
    
}
