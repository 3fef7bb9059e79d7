/*
 * Each frame, every entry whose key went down sends its MethodCall name through SendMessage to all
 * components on this GameObject; entries that share a key all fire.
 */
using UnityEngine;

public class KeyboardShortcuts : MonoBehaviour {

    [System.Serializable]
    public class ShortCuts
    {
        
        public KeyCode Keys;
        public string MethodCall;
    }
    public ShortCuts[] _ShortCuts;



    void Update ()
    {
        for (int i = 0; i < _ShortCuts.Length; i++)
        {
            if (Input.GetKeyDown(_ShortCuts[i].Keys))
            {
                gameObject.SendMessage(_ShortCuts[i].MethodCall);
            }
        }
    }
	
}
