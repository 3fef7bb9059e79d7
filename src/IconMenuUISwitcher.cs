/*
 * Sets up one menu button's look and label. On Awake it styles the Button's colour states from the
 * shared UI settings, adds a TextMesh Pro label under the button, and takes its icon from the
 * Lang_UI_Base table on the ModelController object by LangID. The label text is fetched again on
 * every enable and by Set_Lang, and Set_Image reloads the icon, so language changes reach the
 * button through those calls. The two ChangeGraphicsIcon methods swap the icon by editing the
 * sprite name saved in Awake, and recolour the label.
 */
using UnityEngine;
using MELSAREL.SelectionUI;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using TMPro;
using UnityEngine.SceneManagement;

public class IconMenuUISwitcher : MonoBehaviour
{

    /// <summary>
    /// When true, Set_Image and the icon swaps also replace the sprite on the first child's Image.
    /// </summary>
    public bool ChangeChild = false;
    public bool MobileOn = false;
    Sprite Textureicon;

    bool IsBlack = false;
    bool IsWhite = false;
    /// <summary>
    /// Name of the icon sprite saved at the end of Awake; the icon swaps edit it in place, so each
    /// call builds on the one before.
    /// </summary>
    string IconName;

    [Header("Text Mesh Pro Settings")]
    public bool AutoSet_TMP_On_Start = true;
    public string Text_TMP;
    public bool TMP_FontBold = false;
    public bool TMP_Enable_Custom_Fond_Size = false;
    public float TMP_Custom_Fond_Size;
    GameObject BaseTextPro;
    GameObject Local_BaseText;
    public float TMP_Scale;

    [Header("Language ID")]
    public int LangID;
    FontSettings_SO FontSetup;
    UISettings_SO IconSettingsColor;
    Toggle TBtn;
    Button Btn;

    UISettings_SO Set;

    Color ColorOn;
    Color ColorOff;

    Lang_UI_Base LangUIBase;


    public bool IgnoreIcon = false;
    public bool IgnoreText = false;
    public void Awake()
    {
        if (LangUIBase == null)
        {
            // Requires a scene object named ModelController that carries Lang_UI_Base.
            LangUIBase = GameObject.Find("ModelController").GetComponent<Lang_UI_Base>();
        }
        gameObject.AddComponent<SetLockRotationUI>();
        Set = Resources.Load("ScriptableObjects/UISettings") as UISettings_SO;
        if (GetComponent<Button>())
        {
            Btn = GetComponent<Button>();
            
            
            ColorOn = Set.IconsColorBase;
            ColorOff = Set.IconsColorBase;
            // ColorBlock is a struct, so this copy is edited and then assigned back to the Button
            // for the change to take effect.
            ColorBlock cb = Btn.colors;
            cb.normalColor = Set.IconsColorBase;
            cb.highlightedColor = Set.IconsColorSelected;
            cb.disabledColor = Set.IconsColorDeselected;
            cb.pressedColor = Set.IconsColorBase;
            cb.fadeDuration = .2f;
            cb.colorMultiplier = 1f;

            Btn.colors = cb;
        }
        if (AutoSet_TMP_On_Start)
        {
            FontSetup = Resources.Load("ScriptableObjects/FontSettings") as FontSettings_SO;
            BaseTextPro = Resources.Load("TMP_Base") as GameObject;

            // Each button gets its own copy of the TMP_Base prefab as its label.
            GameObject tex = Instantiate(BaseTextPro, BaseTextPro.transform.position, Quaternion.identity);
            tex.GetComponent<TextMeshProUGUI>().text = Text_TMP;
            Local_BaseText = tex;
            Local_BaseText.GetComponent<TextMeshProUGUI>().fontSize = FontSetup.s_Font_size;

            if (TMP_Enable_Custom_Fond_Size)
            {
                Local_BaseText.GetComponent<TextMeshProUGUI>().fontSize = TMP_Custom_Fond_Size;
            }
            Local_BaseText.GetComponent<RectTransform>().position = new Vector3(0f, 0f, 0f);
            // Places the label 48.2 units below the pivot; these local values are kept because
            // SetParent below passes worldPositionStays false.
            Local_BaseText.GetComponent<RectTransform>().localPosition = new Vector3(0f, -48.2f, 0f);
            Local_BaseText.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            // A TMP_Scale of 0 counts as unset and keeps scale 1.
            if (TMP_Scale != 0)
            {
                Local_BaseText.GetComponent<RectTransform>().localScale = new Vector3(TMP_Scale, TMP_Scale, TMP_Scale);
            }

            if (Local_BaseText)
            {
                Local_BaseText.GetComponent<TextMeshProUGUI>().color = FontSetup.s_font_color_Light;
            }
            Local_BaseText.transform.SetParent(this.transform, false);
        }

        // Unless IgnoreIcon is set, the icon comes from the TotalWhiteIcons folder through the
        // table row for LangID.
        if (IgnoreIcon == false)
        {
            GetComponent<Image>().sprite = LangUIBase.ReturnValueIcon(LangID);
        }
        // Saves the sprite name for the swap methods; if the Image has no sprite, IconName stays
        // null.
        Textureicon = GetComponent<Image>().sprite;
        if (GetComponent<Image>().sprite != null)
        {
            IconName = Textureicon.name;
        }
    }


    public void OnEnable()
    {
        if (LangUIBase == null)
        {
            LangUIBase = GameObject.Find("ModelController").GetComponent<Lang_UI_Base>();
        }
        // Refreshes the label in the current language each time the button is shown;
        // Local_BaseText exists only when AutoSet_TMP_On_Start was true in Awake.
        if (Local_BaseText && IgnoreText == false)
        {
            Local_BaseText.GetComponent<TextMeshProUGUI>().text = LangUIBase.ReturnValue(LangID.ToString());
        } 
    }

    public void Set_Lang()
    {
        if (Local_BaseText && IgnoreText == false)
        {
            Local_BaseText.GetComponent<TextMeshProUGUI>().text = LangUIBase.ReturnValue(LangID.ToString());
        }

    }

    /// <summary>
    /// Lang_UI_Base.SetAllIcons calls this on every switcher; it reloads the main icon from
    /// TotalWhiteIcons and, when ChangeChild is set, the first child's icon from BlueIcons, all
    /// under the IgnoreIcon check.
    /// </summary>
    public void Set_Image()
    {
        if (IgnoreIcon == false)
        {
            GetComponent<Image>().sprite = LangUIBase.ReturnValueIcon(LangID);
            if (ChangeChild == true)
            {
                transform.GetChild(0).GetComponent<Image>().sprite = LangUIBase.ReturnValueIconChild(LangID);
            }
        }
    }

    public void ChangeGraphicsIconToBlack()
    {
        // Example: a saved name containing "white" becomes the same name with "black"; a name
        // without "white" stays as it is and is loaded again unchanged.
        IconName = IconName?.Replace("white", "black");
        if (MobileOn == true)
        {

            GetComponent<Image>().sprite = Resources.Load<Sprite>("TotalWhiteIcons/" + IconName);
            if (transform.childCount > 0 && ChangeChild == true)
                transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("TotalWhiteIcons/" + IconName);
        }
        else
        {
            GetComponent<Image>().sprite = Resources.Load<Sprite>("TotalWhiteIcons/" + IconName);
            if (transform.childCount > 0 && ChangeChild == true)
                transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("TotalWhiteIcons/" + IconName);
        }

        // Black icons get the light label colour from the font settings.
        if (Local_BaseText)
        {
            Local_BaseText.GetComponent<TextMeshProUGUI>().color = FontSetup.s_font_color_Light;
        }
    }
    public void ChangeGraphicsIconToWhite()
    {
        // Undoes the black swap by turning "black" back into "white" in the saved name before
        // loading from TotalWhiteIcons; the label takes the dark colour.
        IconName = IconName?.Replace("black", "white");
        if (MobileOn == true)
        {

            GetComponent<Image>().sprite = Resources.Load<Sprite>("TotalWhiteIcons/" + IconName);
            if (transform.childCount > 0 && ChangeChild == true)
                transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("TotalWhiteIcons/" + IconName);
        }
        else
        {
            GetComponent<Image>().sprite = Resources.Load<Sprite>("TotalWhiteIcons/" + IconName);
            if (transform.childCount > 0 && ChangeChild == true)
                transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("TotalWhiteIcons/" + IconName);
        }

        if (Local_BaseText)
        {
            Local_BaseText.GetComponent<TextMeshProUGUI>().color = FontSetup.s_font_color_Dark;
        }
    }
}
