/*
 * Shows the Lines object while the pointer is over this UI element and hides it when the pointer
 * leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Map_Lines_Hover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject Lines;
    public void OnPointerEnter(PointerEventData eventData)
    {
        Lines.SetActive(true);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        Lines.SetActive(false);
    }


}
