/*
 * Swaps a mesh's materials between its own set and a shared semi-transparent fade material, and
 * tints them for single or multiple selection. Awake (or Inisitalise) records the renderer's
 * materials and their colors slot by slot, and SetNormal, RemoveColorsOverlay and UnsetSelection
 * restore from those lists. The other methods read two states, IsFaded and isSelected. Fading
 * replaces the materials, while selection only changes their colors. The selection color depends
 * on the global MELSAREL selection mode at the moment of the call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI.Extensions;

[RequireComponent(typeof(ExampleSelectable))]
public class MaterialObjectController : MonoBehaviour
{
    /// <summary>
    /// Original color of each material slot, read back by index, so entry i here must match
    /// material i on the renderer.
    /// </summary>
    public List<Color> CurrentMaterialColor = new List<Color>();
    /// <summary>
    /// One entry per slot, all of them the same FadeMat instance.
    /// </summary>
    public List<Material> CurrentMaterialFade = new List<Material>();
    public Material[] CurrentMaterial;
    public bool IsFaded;
    public GeneralSettings_SO GenSettings;
    public bool isSelected;
    Material FadeMat;

    /// <summary>
    /// Runs the same setup as Awake, recording the colors and fade entries afresh and keeping the
    /// fade material already made.
    /// </summary>
    public void Inisitalise()

    {
        this.gameObject.tag = "Body";
        // Instantiate makes a copy of the loaded material, so tinting it does not change the asset
        // in Resources.
        if (FadeMat == null)
            FadeMat = Instantiate(Resources.Load("SemiShader")) as Material;
        GenSettings = Resources.Load<GeneralSettings_SO>("ScriptableObjects/GeneralSettings");
        CurrentMaterial = this.GetComponent<Renderer>().materials;
        CurrentMaterialColor.Clear();
        CurrentMaterialFade.Clear();
        for (int i = 0; i < CurrentMaterial.Length; i++)
        {
            CurrentMaterialColor.Add(CurrentMaterial[i].color);
            CurrentMaterialFade.Add(FadeMat);
        }
    }
    void Awake()
    {
        this.gameObject.tag = "Body";
        FadeMat = Instantiate(Resources.Load("SemiShader")) as Material;
        GenSettings = Resources.Load<GeneralSettings_SO>("ScriptableObjects/GeneralSettings");
        CurrentMaterial = this.GetComponent<Renderer>().materials;
        for (int i = 0; i < CurrentMaterial.Length; i++)
        {
            CurrentMaterialColor.Add(CurrentMaterial[i].color);
            CurrentMaterialFade.Add(FadeMat);
        }
    }
    /// <summary>
    /// Re-reads the renderer's materials and records their colors and fade entries afresh.
    /// </summary>
    public void ResetMats()
    {
        CurrentMaterial = this.GetComponent<Renderer>().materials;
        CurrentMaterialColor.Clear();
        CurrentMaterialFade.Clear();
        for (int i = 0; i < CurrentMaterial.Length; i++)
        {
            CurrentMaterialColor.Add(CurrentMaterial[i].color);
            CurrentMaterialFade.Add(FadeMat);
        }
    }
    /// <summary>
    /// Sets IsFaded and gives every slot the fade material tinted white at alpha 0.3; SetNormal
    /// undoes this.
    /// </summary>
    public void SetFade()
    {
        IsFaded = true;
        this.GetComponent<Renderer>().materials = CurrentMaterialFade.ToArray();
        for (int i = 0; i < this.GetComponent<Renderer>().materials.Length; i++)
        {
            this.GetComponent<Renderer>().materials[i].color = new Color(1, 1, 1, 0.3f);
        }

    }
    /// <summary>
    /// Puts back the materials captured in CurrentMaterial with their recorded colors, so there
    /// must be at least one recorded color per slot.
    /// </summary>
    public void SetNormal()
    {
        IsFaded = false;
        this.GetComponent<Renderer>().materials = CurrentMaterial;
        for (int i = 0; i < this.GetComponent<Renderer>().materials.Length; i++)
        {
            this.GetComponent<Renderer>().materials[i].color = CurrentMaterialColor[i];
        }
    }
    public void SetSelectionFromIsolocation()
    {
    }
    /// <summary>
    /// When selected, repaints every slot in the current mode's selection color: Single gives the
    /// single color, Multiple the multi color and any other mode white. When not selected, it
    /// restores the recorded colors.
    /// </summary>
    public void RemoveColorsOverlay()
    {
        if (isSelected)
        {
            Color col = Color.white;
            for (int i = 0; i < this.GetComponent<Renderer>().materials.Length; i++)
            {
                if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Single)
                {
                    col = GenSettings.SingleSelectionColor;
                }
                else if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Multiple)
                {
                    col = GenSettings.MultiSelectionColor;
                    Debug.Log("SetMutilColor" + this.gameObject.name);
                }
                this.GetComponent<Renderer>().materials[i].color = col;
            }
        }
        else
        {
            for (int i = 0; i < this.GetComponent<Renderer>().materials.Length; i++)
            {

                this.GetComponent<Renderer>().materials[i].color = CurrentMaterialColor[i];
            }

        }

    }
    /// <summary>
    /// Does nothing if the object is already selected. Otherwise it marks the object selected and
    /// colors each slot. A slot with alpha below 1, as after SetFade, gets the mode's selection
    /// color at alpha 0.3 so it stays see-through, and an opaque slot gets the full selection
    /// color. Modes other than Single and Multiple leave col unchanged, which is white on the first
    /// slot.
    /// </summary>
    public void SetSelectionColor()
    {
        if (!isSelected)
        {
            isSelected = true;
            Color col = Color.white;
            for (int i = 0; i < this.GetComponent<Renderer>().materials.Length; i++)
            {
                if (this.GetComponent<Renderer>().materials[i].color.a < 1)
                {

                    if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Single)
                    {
                        col = new Color(GenSettings.SingleSelectionColor.r, GenSettings.SingleSelectionColor.g, GenSettings.SingleSelectionColor.b, 0.3f);
                    }
                    else if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Multiple)
                    {
                        col = new Color(GenSettings.MultiSelectionColor.r, GenSettings.MultiSelectionColor.g, GenSettings.MultiSelectionColor.b, 0.3f);
                    }
                }
                else
                {
                    {
                        if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Single)
                        {
                            col = GenSettings.SingleSelectionColor;
                        }
                        else if (MELSAREL.Selection.SelectionItems.SelectedMode == MELSAREL.Selection.SelectionItems.SelectionModes.Multiple)
                        {
                            col = GenSettings.MultiSelectionColor;
                        }
                    }
                }
                this.GetComponent<Renderer>().materials[i].color = col;
            }
        }
    }
    private void UpdateColor(Color newColor)
    {
        for (int i = 0; i < this.GetComponent<Renderer>().materials.Length; i++)
        {

            this.GetComponent<Renderer>().materials[i].color = newColor;
        }
    }
    /// <summary>
    /// Clears the selection. A faded object is tinted white at alpha 0.5. Otherwise every slot gets
    /// its recorded color back, and RemoveColorsOverlay, now seeing isSelected false, restores them
    /// again.
    /// </summary>
    public void UnsetSelection()
    {
        isSelected = false;
        if (IsFaded)
        {
            if (this.GetComponent<Renderer>().materials.Length > 0)
            {

                for (int i = 0; i < this.GetComponent<Renderer>().materials.Length; i++)
                {
                    this.GetComponent<Renderer>().materials[i].color = new Color(1, 1, 1, 0.5f);
                }
            }
        }
        else
        {
            if (CurrentMaterialColor.Count > 0)
            {
                for (int i = 0; i < this.GetComponent<Renderer>().materials.Length; i++)
                {
                    if (!IsFaded)
                    {
                        this.GetComponent<Renderer>().materials[i].color = CurrentMaterialColor[i];
                        RemoveColorsOverlay();

                    }
                    else
                    {
                        this.GetComponent<Renderer>().materials[i].color = new Color(1, 1, 1, 0.5f);
                    }

                }

            }
        }
    }
}
