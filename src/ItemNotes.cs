/*
 * Keeps one free-text note per selected item in PlayerPrefs, keyed by the SelectionItemsUI
 * single-header text. Start copies the selector and input field into static fields, so the static
 * LoadNote and SaveNote need Start to have run.
 */
using UnityEngine;
using MELSAREL.SelectionUI;
using UnityEngine.UI;
using TMPro;

public class ItemNotes : MonoBehaviour {

    public InputField Notes;
    static InputField NotesS;
    static SelectionItemsUI SelectionUI;
    public TextMeshProUGUI CounterText;

    public void Start()
    {
        SelectionUI = FindObjectOfType<SelectionItemsUI>();
        NotesS = Notes;
    }

    public void CounterCharacters()
    {
        // Example: 42 characters display as 42/1000.
        CounterText.text = Notes.text.Length + "/1000";
    }

    public void LoadNoteCall()
    {
        LoadNote();
    }

    public static void LoadNote()
    {
        string targetname = SelectionUI.HeaderSingle.text;
        
        if (PlayerPrefs.HasKey(targetname))
        {
            NotesS.text = PlayerPrefs.GetString(targetname);
        }
        else
        {
            // With no saved note the field is cleared, so the previous item's text does not carry
            // over.
            NotesS.text = string.Empty;
        }
    }

    public void SaveNoteCall()
    {
        SaveNote();
    }

    public static void SaveNote()
    {
        Debug.Log("Save note");
        string targetname = SelectionUI.HeaderSingle.text;
        PlayerPrefs.SetString(targetname, NotesS.text);

    }
}
