/*
 * Moves a UI element with the pointer, keeping the grab offset, and tweens it back to where the
 * drag began if it is dropped too near a screen edge. BeginDrag stores the start position and
 * offset that OnDrag and OnEndDrag read. With LockRotOnDrag set, BeginDrag also raises the AppRoot
 * flag that blocks model movement until OnEndDrag clears it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIDrag : MonoBehaviour {

    private float offsetX;
    private float offsetY;
    public bool LockRotOnDrag;
    private Vector3 lastPosition;
    private Rect screenRect;

    AppRoot RotLock;

    public Vector3 RECT;
    public Vector2 SCREENREZ;

    public void Awake()
    {
        RotLock = FindObjectOfType<AppRoot>();
    }


    public void BeginDrag()
    {
        if (LockRotOnDrag)
        {
            RotLock.LockModelMovementDragElement = true;
        }

        lastPosition = transform.position;
        offsetX = transform.position.x - Input.mousePosition.x;
        offsetY = transform.position.y - Input.mousePosition.y;

    }


    public void OnDrag()
    {
       transform.position = new Vector3(offsetX + Input.mousePosition.x, offsetY + Input.mousePosition.y);
        RECT = GetComponent<RectTransform>().position;
        SCREENREZ = new Vector2(Screen.width, Screen.height);
    }

    public void OnEndDrag()
    {
        if (LockRotOnDrag)
        {
            RotLock.LockModelMovementDragElement = false;
        }
        // The drop is kept only inside a margin: on 1920×1080, x must lie between about 202 and
        // 1709, and y between 154 (integer 1080 / 7) and 1080.
        if (GetComponent<RectTransform>().position.x < Screen.width / 9.5f || GetComponent<RectTransform>().position.x > (Screen.width - Screen.width / 9.1f) || GetComponent<RectTransform>().position.y > Screen.height || GetComponent<RectTransform>().position.y < Screen.height / 7)
        {
            iTween.MoveTo(gameObject, lastPosition, 0.5f);
        }
   
        Debug.Log("OnEndDrag called.");
    }



}
