/*
 * Tells every object in CategoriesList to run MapSwitchGenderV through SendMessage; objects
 * without that method are skipped and no error is logged.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapSwitchGender : MonoBehaviour {

    public GameObject[] Categories;

    public List<GameObject> CategoriesList = new List<GameObject>();
    GameObject Holder;


    public void OnEnable()
    {
    }
    public void Start()
    {
    }
    public void SendChangeToAll()
    {
        Debug.Log("CHANGE");
        for (int i = 0; i < CategoriesList.Count; i++)
        {
            CategoriesList[i].SendMessage("MapSwitchGenderV", SendMessageOptions.DontRequireReceiver);
        }
    }
}
