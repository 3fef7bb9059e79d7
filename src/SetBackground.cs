/*
 * Styles a UI image or a camera from the UISettings asset, and locks model movement while the
 * pointer is over this element. Awake finds the AppRoot on ModelController and recolours an Image
 * with the light window colour, optionally adding or updating a Shadow. It also sets a Camera's
 * background colour.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class SetBackground : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool AddShadow;
    AppRoot RotLock;

    public void OnPointerEnter(PointerEventData eventData)
    {
        RotLock.LockModelMovement = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        RotLock.LockModelMovement = false;
    }

    private void Awake()
    {
        RotLock = GameObject.Find("ModelController").GetComponent<AppRoot>();
        //if UI image, change the color to the background window color
        var UI_Set = Resources.Load<UISettings_SO>("ScriptableObjects/UISettings");

        if (GetComponent<Image>())
        {
            GetComponent<Image>().color = UI_Set.Backwindow_Color_Light;

            // The shadow is applied only to objects with an Image, so AddShadow does nothing on a
            // camera-only object.
            if (AddShadow)
            {
                if (!gameObject.GetComponent<Shadow>())
                {
                    gameObject.AddComponent<Shadow>();
                }
                gameObject.GetComponent<Shadow>().effectDistance = UI_Set.OffsetShadow;
                gameObject.GetComponent<Shadow>().effectColor = UI_Set.ShadowColor;
            }
        }

        //if camera, change its background color
        if (GetComponent<Camera>())
        {
            GetComponent<Camera>().backgroundColor = UI_Set.Light;
        }
    }
}
