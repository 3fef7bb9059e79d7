/*
 * Applies fonts, sizes, colours and styles from the FontSettings asset once in Awake, according to
 * the category chosen in the Inspector. It styles a legacy Text, a TextMeshProUGUI, or both on the
 * same object. Each category reads its own group of settings, but every TextMeshPro component
 * receives the same d_Tmp_Font whatever the category.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SetFont : MonoBehaviour
{
    public enum FontTypeCategory
    {
        Small, Header, Parents, Description
    }
    /// <summary>
    /// Checked only for legacy Text in the Description branch; the TextMeshPro colour is set
    /// regardless of this flag.
    /// </summary>
    public bool IngoreColor;
    public FontTypeCategory _fontTypeCategory;

    FontSettings_SO FontSet;

    void Awake()
    {
        FontSet = Resources.Load<FontSettings_SO>("ScriptableObjects/FontSettings");

        //Header Text
        if (_fontTypeCategory == FontTypeCategory.Header)
        {

            // Header sets only the best-fit minimum and maximum on legacy Text, not a fixed
            // fontSize. These limits matter only when best fit is enabled on that Text.
            if (GetComponent<Text>())
            {
                GetComponent<Text>().font = FontSet.h_font;
                GetComponent<Text>().resizeTextMinSize = FontSet.h_Font_size_Min;
                GetComponent<Text>().resizeTextMaxSize = FontSet.h_Font_size_Max;
                GetComponent<Text>().color = FontSet.h_font_color_Dark;
                GetComponent<Text>().fontStyle = FontSet.h_Font_style;
            }

            // An object that has both Text and TextMeshProUGUI gets both blocks applied.
            if (GetComponent<TextMeshProUGUI>())
            {
                GetComponent<TextMeshProUGUI>().color = FontSet.h_font_color_Dark;
                GetComponent<TextMeshProUGUI>().font = FontSet.d_Tmp_Font;
                GetComponent<TextMeshProUGUI>().fontSizeMin = FontSet.h_Font_size_Min;
                GetComponent<TextMeshProUGUI>().fontSizeMax = FontSet.h_Font_size_Max;
            }
        }

        //Small Text
        if (_fontTypeCategory == FontTypeCategory.Small)
        {

            if (GetComponent<Text>())
            {
                GetComponent<Text>().font = FontSet.s_font;
                GetComponent<Text>().fontSize = FontSet.s_Font_size;
                GetComponent<Text>().color = FontSet.s_font_color_Dark;
                GetComponent<Text>().fontStyle = FontSet.s_Font_style;
            }

            if (GetComponent<TextMeshProUGUI>())
            {
                GetComponent<TextMeshProUGUI>().color = FontSet.s_font_color_Dark;
                GetComponent<TextMeshProUGUI>().font = FontSet.d_Tmp_Font;
                // The TextMeshPro style ends as Normal whatever value s_Font_style holds.
                GetComponent<TextMeshProUGUI>().fontStyle = TMPro.FontStyles.Normal;
                if (FontSet.s_Font_style == FontStyle.Normal)
                {
                    GetComponent<TextMeshProUGUI>().fontStyle = TMPro.FontStyles.Normal;
                }
            }
        }

        //Parents
        if (_fontTypeCategory == FontTypeCategory.Parents)
        {

            if (GetComponent<Text>())
            {
                GetComponent<Text>().font = FontSet.p_font;
                GetComponent<Text>().fontSize = FontSet.p_Font_size;
                GetComponent<Text>().color = FontSet.p_font_color_Dark;
                GetComponent<Text>().fontStyle = FontSet.p_Font_style;
            }

            if (GetComponent<TextMeshProUGUI>())
            {
                GetComponent<TextMeshProUGUI>().color = FontSet.p_font_color_Dark;
                // Parents is the only category that sets a fixed TextMeshPro size.
                GetComponent<TextMeshProUGUI>().fontSize = FontSet.p_Font_size;
                GetComponent<TextMeshProUGUI>().font = FontSet.d_Tmp_Font;
            }


        }
        //Description Text
        if (_fontTypeCategory == FontTypeCategory.Description)
        {
            

            if (GetComponent<Text>())
            {
                GetComponent<Text>().font = FontSet.d_font;
                GetComponent<Text>().resizeTextMinSize = FontSet.d_Font_size_Min;
                GetComponent<Text>().resizeTextMaxSize = FontSet.d_Font_size_Max;
                if (!IngoreColor)
                {
                    // Description text takes the Parents colour and style rather than a d_ colour.
                    GetComponent<Text>().color = FontSet.p_font_color_Dark;
                }
                GetComponent<Text>().fontStyle = FontSet.p_Font_style;
            }

            if (GetComponent<TextMeshProUGUI>())
            {
                GetComponent<TextMeshProUGUI>().color = FontSet.p_font_color_Dark;
                GetComponent<TextMeshProUGUI>().font = FontSet.d_Tmp_Font;
            }



        }
    }
}
