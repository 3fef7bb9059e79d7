/*
 * Forwards a toggle change as a SendMessage call: MethodTo on the receiver gets ValueOn when the
 * toggle is on and ValueOff otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public class SetValueOnChangeToggle : MonoBehaviour
{
    public GameObject SendMessageReciever;
    public string MethodTo;
    public string ValueOn;
    public string ValueOff;

    public void SendMessageSender()
    {
        if (GetComponent<Toggle>().isOn)
        {
            // RequireReceiver logs an error if nothing on the receiver handles MethodTo.
            SendMessageReciever.SendMessage(MethodTo, ValueOn, SendMessageOptions.RequireReceiver);
        }
        else if (!GetComponent<Toggle>().isOn)
        {
            SendMessageReciever.SendMessage(MethodTo, ValueOff, SendMessageOptions.RequireReceiver);
        }
    }
}
