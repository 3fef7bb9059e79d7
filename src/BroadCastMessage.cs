/*
 * Calls the named method on every component of this object and its children, with no error if none
 * of them has it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BroadCastMessage : MonoBehaviour
{
    public void CallProdCast(string MessageToBroadcast)
    {
        BroadcastMessage(MessageToBroadcast, SendMessageOptions.DontRequireReceiver);
    }
    void Update()
    {

    }
}
