/*
 * Sets AppRoot.LockModelMovement while the pointer is over this UI element and clears it on exit,
 * looking AppRoot up again on every event.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using MELSAREL;

public class SetLockRotationUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        FindObjectOfType<AppRoot>().LockModelMovement = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        FindObjectOfType<AppRoot>().LockModelMovement = false;
    }
}
