/*
 * Each frame, sets the CanvasScaler factor from the screen width. Up to 1920 pixels it uses
 * IniLocalScale; above that it uses InitialScaleLoc scaled by width over 1920. isLarge and
 * isNormal record which branch ran.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDynamicUI : MonoBehaviour {
    public float IniLocalScale;
    public float InitialScale;
    public float InitialScaleLoc;

    public float Width;
    public float CWidth;
    public float CustomNumber;

    public float divnum;

	public bool isLarge, isNormal;


    void Start()
    {
   
    }

    void Update()
    {
        Width = Screen.width;
        if (Width > 1920f)
        {
			isLarge= true;
			isNormal= false;
            // For example, a width of 3840 with InitialScaleLoc 1 gives a factor of 2.
            divnum = InitialScaleLoc *(Width / 1920f);
            InitialScale = divnum;
            GetComponent<CanvasScaler>().scaleFactor = InitialScale;
        }
        else
        {
			isLarge= false;
			isNormal= true;
            GetComponent<CanvasScaler>().scaleFactor = IniLocalScale;
        }
    }
}
