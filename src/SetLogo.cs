/*
 * Puts the logo sprite from UISettings on this Image each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetLogo : MonoBehaviour
{
    void OnEnable()
    {
        var UI_Set = Resources.Load<UISettings_SO>("ScriptableObjects/UISettings");

        GetComponent<Image>().sprite = UI_Set.Logo;
    }
}
