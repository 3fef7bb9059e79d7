/*
 * Holds an Image and a Sprite reference; its pointer-down, Start and OnEnable handlers are all
 * empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ObjectStatus : MonoBehaviour, IPointerDownHandler
{
    public Image Button;
    public Sprite ButtonImage;
    void Start()
    {

    }
    public void OnPointerDown(PointerEventData eventData)
    {

    }
    private void OnEnable()
    {

    }
}
