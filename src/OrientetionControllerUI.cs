/*
 * Resizes the info and dis panels each frame to inspector-set sizes for portrait or landscape.
 * Only LandscapeLeft and Portrait change the mode flags. Any other orientation keeps the last
 * flags, so the previous sizes stay applied. Until one of those two orientations is seen, both
 * flags are false and nothing is resized.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrientetionControllerUI : MonoBehaviour
{
    public GameObject infoHolder;
    public GameObject disHolder;
    [Header("Info")]
    [Header("Info Portrait")]
    public float InfoHolderHeightPortrait;
    public float InfoHolderWidthPortrait;
    [Header("Info Landscape")]

    public float InfoHolderHeightLandscape;
    public float InfoHolderWidthLandscape;
    [Header("Dis")]
    [Header("Dis Portrait")]
    public float disHolderHeightPortrait;
    public float disHolderWidthPortrait;
    [Header("Dis Landscape")]
    public float disHolderHeightLandscape;
    public float disHolderWidthLandscape;

    public bool PortraitMode;
    public bool LandScapeMode;
    void Awake()
    {
    }

    void Update()
    {
        if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {
            LandScapeMode = true;
            PortraitMode = false;
        }
        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            LandScapeMode = false;
            PortraitMode = true;
        }

        // Once set, the flags exclude each other, so only one of the two size pairs is applied
        // each frame.
        if (LandScapeMode)
        {
            // sizeDelta takes width first, then height.
            infoHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(InfoHolderWidthLandscape, InfoHolderHeightLandscape);
            disHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(disHolderWidthLandscape, disHolderHeightLandscape);
        }
        if (PortraitMode)
        {
            infoHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(InfoHolderWidthPortrait, InfoHolderHeightPortrait);
            disHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(disHolderWidthPortrait, disHolderHeightPortrait);

        }
    }
}
