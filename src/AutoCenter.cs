/*
 * Recentres through CenterCam.PosItem when this renderer leaves every camera's view.
 */
using UnityEngine;

public class AutoCenter : MonoBehaviour
{
    public GameObject CenterButtonUIObj;
    public void OnBecameInvisible()
    {
        CenterButtonUIObj.GetComponent<CenterCam>().PosItem();
    }
}
