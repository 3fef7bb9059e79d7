/*
 * Shows hit results on the demo panel: eleven optional detail labels, a bone name field, a
 * multi-line list of hit object names, a threading badge and a frame-time label. Sniper calls
 * PrintHitsInformation after single and piercing rays, ResetHitsList and then UpdateHitList for
 * each shotgun pellet, ResetConsole after misses and shotgun shots, and PrintClosestBoneName after
 * bone lookups. The detail labels and the name list are cleared separately, so resetting one
 * leaves the other.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
    public Text closestBone;
    public Text multiHitsConsole;
    public Text ui_deltaTime;
    public Text mt_State;

    /// <summary>
    /// Indices 0 to 10 hold object name, renderer name, shape transform name, hit point, normal,
    /// distance, barycentric coordinate, texture coordinates, triangle index, object type and
    /// drcTag. A shorter list or a null entry skips those fields, and entries past index 10 are
    /// never written.
    /// </summary>
    public List<Text> labels = new List<Text>();

    // Use this for initialization
    void Start()
    {
        // Shows the starting threading state before any key press.
        PrintMT();
    }

    /// <summary>
    /// Writes "---" into every present detail label and into the bone name; the name list is left
    /// as it is.
    /// </summary>
    public void ResetConsole()
    {
        if (labels.Count > 0)
            if (labels[0])
                labels[0].text = "---";
        if (labels.Count > 1)
            if (labels[1])
                labels[1].text = "---";
        if (labels.Count > 2)
            if (labels[2])
                labels[2].text = "---";
        if (labels.Count > 3)
            if (labels[3])
                labels[3].text = "---";
        if (labels.Count > 4)
            if (labels[4])
                labels[4].text = "---";
        if (labels.Count > 5)
            if (labels[5])
                labels[5].text = "---";
        if (labels.Count > 6)
            if (labels[6])
                labels[6].text = "---";
        if (labels.Count > 7)
            if (labels[7])
                labels[7].text = "---";
        if (labels.Count > 8)
            if (labels[8])
                labels[8].text = "---";
        if (labels.Count > 9)
            if (labels[9])
                labels[9].text = "---";
        if (labels.Count > 10)
            if (labels[10])
                labels[10].text = "---";
        // Written without a check, so closestBone must be assigned.
        closestBone.text = "---";
    }

    public void PrintClosestBoneName(string boneName)
    {
        closestBone.text = boneName;
    }

    public void PrintHitObjects(string objects)
    {
        multiHitsConsole.text = objects;
    }

    /// <summary>
    /// Fills the detail labels from one hit and replaces the name list with that hit's name.
    /// </summary>
    public void PrintHitsInformation(DRCHitInfo hit)
    {

        if (labels.Count > 0)
            if (labels[0])
                labels[0].text = hit.hitObject.name;
        if (labels.Count > 1)
            if (labels[1])
                labels[1].text = hit.hitObjectRenderer ? hit.hitObjectRenderer.name : "No Render Component";
        if (labels.Count > 2)
            if (labels[2])
                labels[2].text = hit.shapeTransform.name;
        if (labels.Count > 3)
            if (labels[3])
                labels[3].text = hit.hitPoint.ToString();
        if (labels.Count > 4)
            if (labels[4])
                labels[4].text = hit.hitNormal.ToString();
        if (labels.Count > 5)
            if (labels[5])
                labels[5].text = hit.hitDistance.ToString();
        if (labels.Count > 6)
            if (labels[6])
                labels[6].text = hit.barycentricCoordinate.ToString();
        if (labels.Count > 7)
            if (labels[7])
                labels[7].text = hit.textureCoordinates.ToString();
        if (labels.Count > 8)
            if (labels[8])
                labels[8].text = hit.triangleIndex.ToString();
        if (labels.Count > 9)
            if (labels[9])
                labels[9].text = hit.hitObjectType.ToString();
        if (labels.Count > 10)
            if (labels[10])
                labels[10].text = hit.drcTag;

        // Plain assignment, so any earlier list text is dropped.
        multiHitsConsole.text = "You hit: " + hit.hitObject.name + "\n";

        // Only skinned hits get a bone lookup, so other hit types reset the bone field to "---".
        if (hit.hitObjectType != ObjectType.SkinnedMesh)
            PrintClosestBoneName("---");
    }

    /// <summary>
    /// Writes the frame's Time.deltaTime in milliseconds when ui_deltaTime is assigned.
    /// </summary>
    public void DeltaTime()
    {
        if (ui_deltaTime)
            ui_deltaTime.text = "ms: " + (Time.deltaTime * 1000f).ToString();
    }

    /// <summary>
    /// Shows full details for the first hit, then rebuilds the name list from the whole array.
    /// </summary>
    public void PrintHitsInformation(DRCHitInfo[] hits)
    {
        if (hits.Length > 0)
        {
            PrintHitsInformation(hits[0]);
        }

        // Clears the single line written above so the list starts fresh.
        ResetHitsList();
        int numOfHits = 0;

        foreach (DRCHitInfo hit in hits)
        {
            // At most ten names are listed; with 14 hits, the eleventh pass adds "You hit: 4 more
            // objects" and stops.
            if (numOfHits < 10)
            {
                multiHitsConsole.text += "You hit: " + hit.hitObject.name + "\n";
            }
            else
            {
                multiHitsConsole.text += "You hit: " + (hits.Length - numOfHits).ToString() + " more objects";
                break;
            }
            numOfHits++;
        }
    }

    public void PrintMT()
    {
        mt_State.text = DRCS.UseMT ? "Multi-Threading: enabled" : "Multi-Threading: disabled";
        // Tints the parent's Image half-transparent green when enabled and red when disabled; the
        // label's parent must carry an Image.
        mt_State.transform.parent.GetComponent<Image>().color = DRCS.UseMT ? new Color(0.1f, 0.9f, 0.1f, 0.5f) : new Color(0.9f, 0.1f, 0.1f, 0.5f);
    }


    public void ResetHitsList()
    {
        multiHitsConsole.text = string.Empty;
    }

    /// <summary>
    /// Appends one line, so callers must clear the list with ResetHitsList at the start of each
    /// shot.
    /// </summary>
    public void UpdateHitList(DRCHitInfo hit)
    {
        multiHitsConsole.text += "You hit: " + hit.hitObject.name + "\n";
    }
}
