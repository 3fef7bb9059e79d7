/*
 * Holds one asset's font, size, style and light and dark colours for four text roles: small,
 * header, parents and description. It is created from the "3DOrganon/FontSettings" asset menu, and
 * SetFont styles the texts with it.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "FontSettings", menuName = "3DOrganon/FontSettings", order = 1)]
public class FontSettings_SO : ScriptableObject
{
    [Header("Small Font Settings")]
    public Font s_font;
    public int s_Font_size;
    public FontStyle s_Font_style;
    public Color s_font_color_Light;
    public Color s_font_color_Dark;

    [Header("Header Font Settings")]
    public Font h_font;
    /// <summary>
    /// Header text gets a minimum and maximum size pair, where small and parents text each get one
    /// fixed size.
    /// </summary>
    public int h_Font_size_Min;
    public int h_Font_size_Max;
    public FontStyle h_Font_style;
    public Color h_font_color_Light;
    public Color h_font_color_Dark;

    [Header("Parents Font Settings")]
    public Font p_font;
    public int p_Font_size;
    public FontStyle p_Font_style;
    public Color p_font_color_Light;
    public Color p_font_color_Dark;

    [Header("Description Font Settings")]
    public TMP_FontAsset d_Tmp_Font;
    public Font d_font;
    public int d_Font_size_Min;
    public int d_Font_size_Max;
    public FontStyle d_Font_style;
    public Color d_font_color_Light;
    public Color d_font_color_Dark;
}
