/*
 * At Start, colours the scrollbar Image and scales its width along x from UISettings, leaving y
 * and z scale at 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetScrollBar : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        var UI_Set = Resources.Load<UISettings_SO>("ScriptableObjects/UISettings");

        GetComponent<Image>().color = UI_Set.ScrollBarColor;

        GetComponent<RectTransform>().localScale = new Vector3(UI_Set.ScrollBarWidth, 1, 1);
    }
}
