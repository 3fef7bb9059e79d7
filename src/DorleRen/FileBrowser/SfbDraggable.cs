/*
 * Moves a panel by how far the pointer travels between events. OnPointerDown seeds oldpos, so the
 * first OnDrag step is measured from the press point.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DorleRen.FileBrowser
{
    public class SfbDraggable : UnityEngine.MonoBehaviour, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IPointerDownHandler
    {

        RectTransform rectTransform;
        RectTransform canvasRectTransform;
        Vector2 oldpos = Vector2.zero;

        public void Start()
        {
            this.rectTransform = this.transform as RectTransform;

            this.canvasRectTransform = this.GetComponentInParent<Canvas>().transform as RectTransform;
        }



        public void OnDrag(PointerEventData data)
        {
            if (this.rectTransform == null)
                return;


            Vector2 pos;

            // Both points are mapped into the panel's local space in the same frame, so their
            // difference is the pointer step in local units.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.rectTransform, data.position, data.pressEventCamera, out pos);

            Vector2 pos2;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.rectTransform, oldpos, data.pressEventCamera, out pos2);

            Vector2 diff = pos - pos2;

            Vector2 canv;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.canvasRectTransform, data.position, data.pressEventCamera, out canv);
            // The panel moves only while the pointer is inside the canvas rect; oldpos still
            // advances, so the panel does not jump when the pointer comes back in.
            if (this.canvasRectTransform.rect.Contains(canv, true))
            {
                this.rectTransform.anchoredPosition += diff;
            }


            oldpos = data.position;

        }

        public void OnPointerDown(PointerEventData data)
        {
            oldpos = data.position;
        }

    }
}
