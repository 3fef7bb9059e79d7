/*
 * Keeps one static list of flag objects and one global visibility switch, both shared by every
 * instance; ToggleFlags flips the switch and applies it to all registered flags.
 */
using MHLab.PATCH;
using System.Collections.Generic;
using UnityEngine;

public class MELSAREL_Flags : MonoBehaviour
{
    public static List<GameObject> Flags = new List<GameObject>();
   public static bool FlagsStatus = true;


    public void ToggleFlags()
    {
        if (FlagsStatus)
        {
            DisableAllFlags();
            FlagsStatus = false;
        }
        else
        {
            EnableAllFlags();
            FlagsStatus = true;
        }
    }

    /// <summary>
    /// Ignores a flag already in the list; a new flag is shown or hidden at once to match
    /// FlagsStatus.
    /// </summary>
    public static void AddFlag(GameObject FlagSend)
    {
        if (Flags.Contains(FlagSend))
        {
            return;
        }
        else
        {
            Flags.Add(FlagSend);
            if (FlagsStatus)
            {
                FlagSend.SetActive(true);
            }
            else
            {
                FlagSend.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Destroys the object only if it was registered.
    /// </summary>
    public static void RemoveFlag(GameObject FlagSend)
    {
        if (Flags.Contains(FlagSend))
        {
            Flags.Remove(FlagSend);
            Destroy(FlagSend);
        }

    }



    public static void EnableAllFlags()
    {
        for (int i = 0; i < Flags.Count; i++)
        {
            Flags[i].SetActive(true);
        }
    }

    public static void DisableAllFlags()
    {
        // Also hides every active LineRendererUI in the scene, which EnableAllFlags does not show
        // again.
        LineRendererUI[] ObjOut = GameObject.FindObjectsOfType<LineRendererUI>();
        for (int i = 0; i < ObjOut.Length; i++)
        {

            ObjOut[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < Flags.Count; i++)
        {
            Flags[i].SetActive(false);
        }
    }
}
