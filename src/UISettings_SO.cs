/*
 * Groups the UI look into one asset: background and window colours in light and dark variants,
 * shadow colour and offset, and slide-panel speed and iTween easing. It also holds the canvas fade
 * flag and time, the scrollbar style, the logo and the icon and dot colours.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "UISettings", menuName = "3DOrganon/UISettings", order = 1)]

public class UISettings_SO : ScriptableObject
{
    [Header("Background Color")]
    public Color Light;

    public Color Dark;

    [Header("UI Background Window")]
    public Color Backwindow_Color_Light;

    public Color Backwindow_Color_Dark;

    [Header("Shadow Set")]
    public Color ShadowColor;

    /// <summary>
    /// Holds an x and y offset, paired with ShadowColor above.
    /// </summary>
    public Vector2 OffsetShadow;

    [Header("Slide Panels")]
    public float SpeedPanels;

    public iTween.EaseType TypeOfMovement;

    [Header("Canvas Fade Settings")]
    public bool CanvasFadeOnStart;
    public float CanvasFadeTime;

    [Header("ScrollBar")]
    public Color ScrollBarColor;

    public float ScrollBarWidth;

    [Header("Logo")]
    public Sprite Logo;

    [Header("Icons Color")]
    public Color IconsColorBase;

    public Color IconsColorSelected;

    public Color IconsColorDeselected;

    [Header("Dot Color")]
    public Color DotColorBase;

    public Color DotColorSelected;
}
