/*
 * Holds the UI language table and answers label and icon lookups. LangController mirrors an XML
 * file as parallel lists that share one row index: an ID, one text per language and a sprite name.
 * Lang_UI_Base sets the active language index in Awake, and ReturnValue, ReturnValueIcon and
 * ReturnValueIconChild scan the ID list for a row; IconMenuUISwitcher calls them when it labels
 * buttons.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
[XmlRoot("LanguagesUI")]
public class LangController
{
    /// <summary>
    /// Set from the ID count on load; the lookups index every other list with the same row number
    /// as ID, so each list must be at least as long.
    /// </summary>
    public int LangTextsCounter;
    [SerializeField]
    public List<string> ID = new List<string>();
    [SerializeField]
    public List<string> EnglishLang = new List<string>();
    [SerializeField]
    public List<string> GreekLang = new List<string>();
    [SerializeField]
    public List<string> ChineseLang = new List<string>();
    [SerializeField]
    public List<string> SpanishLang = new List<string>();
    [SerializeField]
    public List<string> UI_Graphic = new List<string>();
    [SerializeField]
    public List<bool> UI_Icon_Only = new List<bool>();
    /// <summary>
    /// Deserializes a complete LangController from the file and copies its lists onto this
    /// instance, replacing the old ones; the reader refuses DTDs and resolves no external
    /// resources.
    /// </summary>
    public void Load(string path)
    {
        var serializer = new XmlSerializer(typeof(LangController));
        using var stream = new FileStream(path, FileMode.Open);
        using var reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
        LangController container = serializer.Deserialize(reader) as LangController;
        stream.Close();
        LangTextsCounter = container.ID.Count;
        ID = container.ID;
        EnglishLang = container.EnglishLang;
        GreekLang = container.GreekLang;
        ChineseLang = container.ChineseLang;
        SpanishLang = container.SpanishLang;
        UI_Graphic = container.UI_Graphic;

        UI_Icon_Only = container.UI_Icon_Only;
    }
}

public class Lang_UI_Base : MonoBehaviour {

    public enum Languages { English, Greek, Spanish, Chinese }
    public Languages LangSelectEnum;

    public LangController LangControll;


    /// <summary>
    /// 0 English, 1 Greek, 2 Spanish, 3 Chinese, as ReturnValue reads it; any other value yields
    /// the text NULL.
    /// </summary>
    int Lang_Selected_ID;
    void Awake()
    {
        if (LangSelectEnum == Languages.English)
        {
            Lang_Selected_ID = 0;
        }
        if (LangSelectEnum == Languages.Greek)
        {
            Lang_Selected_ID = 1;
        }
        if (LangSelectEnum == Languages.Spanish)
        {
            Lang_Selected_ID = 2;
        }
        if (LangSelectEnum == Languages.Chinese)
        {
            Lang_Selected_ID = 3;
        }
        // The stored choice, once there is one, overrides the inspector setting.
        if (PlayerPrefs.HasKey("3DOrganon_Anatomy_UILang"))
        {
            Lang_Selected_ID = PlayerPrefs.GetInt("3DOrganon_Anatomy_UILang");
        } 
    }

    /// <summary>
    /// Editor context-menu action that reads Resources/UILanguages.xml under the application data
    /// folder into LangControll.
    /// </summary>
    [ContextMenu("Load XML UI Language")]
    void Load_Xml()
    {
        LangControll.Load(System.IO.Path.Combine(Application.dataPath, "Resources/UILanguages.xml"));
    }

    public void ChangeLang()
    {
        // Stores the current index under the preference key that Awake reads.
        PlayerPrefs.SetInt("3DOrganon_Anatomy_UILang", Lang_Selected_ID);
    }

    [ContextMenu("Set All Images")]
    public void SetAllIcons()
    {
        IconMenuUISwitcher[] ic = FindObjectsOfType<IconMenuUISwitcher>();
        for (int i = 0; i < ic.Length; i++)
        {
            ic[i].Set_Image();
        }
    }


    /// <summary>
    /// Returns the TotalWhiteIcons sprite named by the row whose ID equals value. With duplicate
    /// IDs the last match wins, and with no match row 0 is used. Example: value 7 matching row 3
    /// loads TotalWhiteIcons/ plus UI_Graphic[3].
    /// </summary>
    public Sprite ReturnValueIcon(int value)
    {
        Sprite s = null;
        int row = 0;
        for (int i = 0; i < LangControll.ID.Count; i++)
        {
            if (LangControll.ID[i] == value.ToString())
            {
                row = i;

            }
        }
        s = Resources.Load<Sprite>("TotalWhiteIcons/" + LangControll.UI_Graphic[row]);
        return s;
    }
    /// <summary>
    /// Same row search as ReturnValueIcon, but loads from the BlueIcons folder.
    /// </summary>
    public Sprite ReturnValueIconChild(int value)
    {
        Sprite s = null;
        int row = 0;
        for (int i = 0; i < LangControll.ID.Count; i++)
        {
            if (LangControll.ID[i] == value.ToString())
            {
                row = i;

            }
        }
        s = Resources.Load<Sprite>("BlueIcons/" + LangControll.UI_Graphic[row]);
        return s;
    }


    /// <summary>
    /// Scans every row and keeps the selected-language text of the last row whose ID matches; an ID
    /// with no match returns an empty string.
    /// </summary>
    public string ReturnValue(string value)
    {
        string s = string.Empty;
        for (int i = 0; i < LangControll.ID.Count; i++)
        {
            if (LangControll.ID[i] == value)
            {
                if (Lang_Selected_ID == 0)
                {
                    s = LangControll.EnglishLang[i];
                }
                else if (Lang_Selected_ID == 1)
                {
                    s = LangControll.GreekLang[i];
                }
                else if (Lang_Selected_ID == 2)
                {
                    s = LangControll.SpanishLang[i];
                }
                else if (Lang_Selected_ID == 3)
                {
                    s = LangControll.ChineseLang[i];
                }
                else
                {
                    s = "NULL";
                }


            }
        }

        return s;
    }
}
