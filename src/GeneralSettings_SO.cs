/*
 * Stores the start-up window options (full-screen default, width and height) in one asset. It also
 * holds the single and multi selection colours and the iTween easing and duration used when fading
 * selections.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "GeneralSettings", menuName = "3DOrganon/GeneralSettings", order = 1)]
public class GeneralSettings_SO : ScriptableObject
{
    [Header("FullScreen")] 
    public bool FullScreenDefault;
    
    [Header("Resolution")]
    public int Width;
    public int Height;

    [Header("Selection Setup")]
    [Header("Single Selection Color")]
    public Color SingleSelectionColor;

    [Header("MultiSelection")]
    public Color MultiSelectionColor;

    [Header("Selection Settings")]
    public iTween.EaseType FadeTimeEasyType;
    public float FadeTimeSelection;
}
