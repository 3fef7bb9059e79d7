/*
 * Opens the URL in LinkOpenFullapp through Application.OpenURL when OpenLink is called.
 */
using UnityEngine;

public class OpenMacStore : MonoBehaviour
{
    public string LinkOpenFullapp;
    void Start()
    {

    }
    public void OpenLink()
    {
        Debug.Log("Open store");
        Application.OpenURL(LinkOpenFullapp);
    }
}
