/*
 * Each frame, projects Obj's world position through the camera tagged MainCamera and places this
 * UI element at that screen point.
 */
using UnityEngine;

public class UIFollow : MonoBehaviour
{
    public GameObject Obj;

    private Camera mCamera;
    private RectTransform rt;
    private Vector2 pos;

    void Start()
    {
        mCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        rt = GetComponent<RectTransform>();
    }
    // Update is called once per frame
    void Update()
    {
        // Without Obj, an error is logged every frame instead.
        if (Obj)
        {
            pos = RectTransformUtility.WorldToScreenPoint(mCamera, Obj.transform.position);
            rt.position = pos;

        }
        else Debug.LogError(gameObject.name + ": No Object Attached (TrackObject)");
    }
}
