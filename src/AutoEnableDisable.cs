/*
 * Deactivates its own object once Checkedbject is inactive; once inactive, it no longer runs this
 * check and stays off.
 */
using UnityEngine;

public class AutoEnableDisable : MonoBehaviour
{ public GameObject Checkedbject;

	void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(!Checkedbject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
