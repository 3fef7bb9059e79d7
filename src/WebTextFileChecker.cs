/*
 * On start, downloads the text at WebTxtLocaltion with WWW and logs either the error or the body
 * between arrows; the version fields are not used here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

public class WebTextFileChecker : MonoBehaviour {

    public string CurrentVersion;
    public float CurrentVersiontxt;
    public string WebTxtLocaltion;

    // Use this for initialization
    public void Start () {
        StartCoroutine(Check());
        

    }
	
    IEnumerator Check()
    {
        WWW w = new WWW(WebTxtLocaltion);
        // Waits until the download ends before the error is checked.
        yield return w;
        if (w.error != null)
        {
            Debug.Log("Error .. " + w.error);
        }
        else
        {
            Debug.Log("Found ... ==>" + w.text + "<==");
           

        }
        // Frees the finished download's request now rather than at finalization.
        w.Dispose();


    }


}
