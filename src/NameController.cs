/*
 * Only holds four GameObject references set in the inspector; its Start and Update do nothing.
 */
using UnityEngine;

public class NameController : MonoBehaviour
{
    public GameObject NameMain;
    public GameObject NameDis;
    public GameObject NameInfo;
    public GameObject NameMulti;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
