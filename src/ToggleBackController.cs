/*
 * Colours a toggle's background by its state: the selected icon colour of the UISettings asset
 * when on, the deselected one when off. Runs on every change of the value and after a script sets isOn.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleBackController : MonoBehaviour
{
    void Awake()
    {
        GetComponent<Toggle>().onValueChanged.AddListener(delegate { CheckColor(); });
    }

    public void CheckColor()
    {
        UISettings_SO UIsettings = Resources.Load<UISettings_SO>("ScriptableObjects/UISettings");
        GetComponent<Image>().color = GetComponent<Toggle>().isOn ? UIsettings.IconsColorSelected : UIsettings.IconsColorDeselected;
    }
}
