/*
 * Shows its Lines object while the pointer is over this element and hides it otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MultipleLineSet : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler
{
    public GameObject Lines;

    public void OnPointerEnter(PointerEventData _Data)
    {
        Lines.SetActive(true);
    }
    public void OnPointerExit(PointerEventData _Data)
    {
        Lines.SetActive(false);
    }
    public void Awake()
    {
        // Reparents Lines four levels up, keeping its world position, so OnDestroy has to destroy
        // it explicitly.
        Lines.transform.SetParent(Lines.transform.parent.parent.parent.parent, true);
        Lines.SetActive(false);
    }

    private void OnDestroy()
    {
        Destroy(Lines);
    }
}
