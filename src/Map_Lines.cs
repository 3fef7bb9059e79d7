/*
 * Draws a UI line between two RectTransforms, coloured from the shared UI settings. Every frame it
 * copies each target's local position plus Offset on both axes into the first two points and marks
 * the mesh for rebuild; for example, stage1 at (100, 50) with Offset 10 gives the point (110, 60).
 * Points must hold at least two entries.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class Map_Lines : MonoBehaviour {
    LineRenderer lr;


    public UILineRenderer UILine;
    public RectTransform stage1, stage2;
    public float Offset;
    public UISettings_SO Uiset;
    void Awake()
    {

        Uiset = Resources.Load("ScriptableObjects/UISettings") as UISettings_SO;
        UILine = GetComponent<UILineRenderer>();
        UILine.color = Uiset.Backwindow_Color_Light;
    }

    void Update()
    {
        UILine.Points[0].x = stage1.localPosition.x + Offset;
        UILine.Points[0].y = stage1.localPosition.y + Offset;

        UILine.Points[1].x = stage2.localPosition.x + Offset;
        UILine.Points[1].y = stage2.localPosition.y + Offset;

        GetComponent<UILineRenderer>().SetVerticesDirty();
    }
}
