/*
 * Keeps two static pairs of parallel lists shared by every map toggle: a reset list of each
 * toggle's first recorded state and an undo stack of user changes. MapSystemsReset writes the
 * recorded states back, and MapGoBack pops the newest change and sets that toggle to the opposite
 * of the value stored with it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Map_History : MonoBehaviour {

    static List<Toggle> ToggleItemsAllResetTlg = new List<Toggle>();
    static List<bool> ToggleItemsAllResetBool = new List<bool>();
    static List<Toggle> ToggleItemsUniqueBackTlg = new List<Toggle>();
    static List<bool> ToggleItemsUniqueBackBool = new List<bool>();


    public static void ClearAll()
    {
        ToggleItemsAllResetTlg.Clear();
        ToggleItemsAllResetBool.Clear();

        ToggleItemsUniqueBackTlg.Clear();
        ToggleItemsUniqueBackBool.Clear();
    }

    /// <summary>
    /// Static lists outlive this component across scene loads, so they are emptied here to drop
    /// toggles from the old scene.
    /// </summary>
    public void OnDestroy()
    {
        ToggleItemsAllResetTlg.Clear();
        ToggleItemsAllResetBool.Clear();

        ToggleItemsUniqueBackTlg.Clear();
        ToggleItemsUniqueBackBool.Clear();
    }
    public static void AddToggleMap(Toggle tgl, bool bl)
    {
        // A toggle already in the list is ignored, so only its first reported state is kept.
        if (ToggleItemsAllResetTlg.Contains(tgl)) { }
        else
        {
            ToggleItemsAllResetTlg.Add(tgl);
            ToggleItemsAllResetBool.Add(bl);
        }
    }

    public void MapSystemsResetCall()
    {
        MapSystemsReset();
    }
    public static void MapSystemsReset()
    {
        Debug.Log(ToggleItemsAllResetTlg.Count);
        for (int i = 0; i < ToggleItemsAllResetTlg.Count; i++)
        {
            // Setting isOn goes through the toggle as usual, so its onValueChanged listeners can
            // run.
            ToggleItemsAllResetTlg[i].isOn = ToggleItemsAllResetBool[i];
        }
    }

    public void MapGoBackCall()
    {
        MapGoBack();
    }
    public static void MapGoBack()
    {

        if(ToggleItemsUniqueBackTlg.Count > 0)
        {

            // Example: a change stored as true, which is the state after the click, is undone by
            // setting the toggle to false. Its listener pushes that change too, so the undone entry
            // is removed together with what was pushed above it.
            int Last = ToggleItemsUniqueBackTlg.Count - 1;
            ToggleItemsUniqueBackTlg[ToggleItemsUniqueBackTlg.Count - 1].isOn = !ToggleItemsUniqueBackBool[ToggleItemsUniqueBackBool.Count - 1];
            Debug.Log(ToggleItemsUniqueBackTlg[ToggleItemsUniqueBackTlg.Count - 1].isOn);
            Debug.Log(ToggleItemsUniqueBackTlg[ToggleItemsUniqueBackTlg.Count - 1]);
            Debug.Log(ToggleItemsUniqueBackBool[ToggleItemsUniqueBackBool.Count - 1]);

            ToggleItemsUniqueBackTlg.RemoveRange(Last, ToggleItemsUniqueBackTlg.Count - Last);
            ToggleItemsUniqueBackBool.RemoveRange(Last, ToggleItemsUniqueBackBool.Count - Last);

        }
       
    }
    public static void AddNew(Toggle Tgl, bool bl)
    {
        ToggleItemsUniqueBackTlg.Add(Tgl);
        ToggleItemsUniqueBackBool.Add(bl);
    }
}
