using MELSAREL.Selection;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Selection in scene 1: clicking parts, selection modes, isolation, hiding with undo.
public class SelectionTests : SceneTest
{
    static void Press(string path) { Host.Click(Find(path)); }
    static string Text(string path) { var t = Find(path); return t.GetComponent<Text>() ? t.GetComponent<Text>().text : t.GetComponent<TextMeshProUGUI>().text; }

    static void ClickEmptySpace()
    {
        Input.mousePosition = new Vector3(5, 5, 0);
        Input.Press(KeyCode.Mouse0);
        Host.Frames(1);
        Input.Release(KeyCode.Mouse0);
        Host.Frames(1);
    }

    [Fact]
    public void ClickSelectsAPartShowsItsDataAndEmptyClickClears()
    {
        Load(1);
        Press("/UI/Categories/02");
        Host.Click(Find("Skull"));
        Assert.Equal(new[] { Find("Skull") }, SelectionItems.SelectedItems);
        Assert.Equal("Skull", Text("/UI/SingleMenu/Name"));
        Assert.Equal("Cranium", Text("/UI/SingleMenu/Latin"));
        Assert.Equal("The bones of the head that hold the brain.", Text("/UI/SingleMenu/TextHolder/Description"));
        Assert.Equal("Body > Skeleton > Skull", Text("/UI/SingleMenu/Path"));
        Assert.Equal(Resources.Load<GeneralSettings_SO>("ScriptableObjects/GeneralSettings").SingleSelectionColor, Find("Skull").GetComponent<Renderer>().materials[0].color);
        Host.Frames(10);
        Assert.Equal(3, Find("/UI/SingleMenu/Lines").transform.GetChild(2).Find("Horizontal").childCount);
        ClickEmptySpace();
        Assert.Empty(SelectionItems.SelectedItems);
        Assert.False(Find("SingleMenu").activeSelf);
        Assert.Equal(new Color(0.9f, 0.7f, 0.6f, 1), Find("Skull").GetComponent<Renderer>().materials[0].color);
    }

    [Fact]
    public void MultipleModeAddsAndRemovesRowsAndModeChangeClears()
    {
        Load(1);
        Press("/UI/Tools/MultipleMode");
        Host.Click(Find("Male Skin"));
        Press("/UI/Categories/02");
        Host.Click(Find("Skull"));
        Host.Frames(1);
        Assert.Equal(2, Find("/UI/MutliMenu/Rows").transform.childCount);
        Assert.Equal("2", Text("/UI/MutliMenu/Count"));
        Host.Click(Find("Male Skin"));
        Host.Frames(1);
        Assert.Equal(new[] { Find("Skull") }, SelectionItems.SelectedItems);
        Assert.Equal(1, Find("/UI/MutliMenu/Rows").transform.childCount);
        Press("/UI/Tools/SingleMode");
        Assert.Empty(SelectionItems.SelectedItems);
        Assert.Equal(SelectionItems.SelectionModes.Single, SelectionItems.SelectedMode);
    }

    [Fact]
    public void IsolateMovesThePartToItsLayerAndBackRestores()
    {
        Load(1);
        Host.Click(Find("Male Skin"));
        float fov = Camera.main.fieldOfView;
        Press("/UI/Tools/Isolate");
        Assert.Equal(9, Find("Male Skin").layer);
        Assert.Equal(0, Camera.main.cullingMask & (1 << 8));
        Assert.False(Get<CanvasGroup>("LeftToolBar").interactable);
        Assert.False(Get<Toggle>("/UI/Tools/Hide").interactable);
        Assert.Equal(SelectionItems.AddModes.Isolate, SelectionItems.AddMode);
        Host.Frames(100);
        Press("/UI/Tools/Isolate");
        Host.Frames(100);
        Assert.Equal(8, Find("Male Skin").layer);
        Assert.NotEqual(0, Camera.main.cullingMask & (1 << 8));
        Assert.True(Get<Toggle>("/UI/Tools/Hide").interactable);
        Assert.Equal(SelectionItems.AddModes.None, SelectionItems.AddMode);
        Assert.Equal(fov, Camera.main.fieldOfView, 1);
    }

    [Fact]
    public void HideSelectionUndoesAndUnhidesAll()
    {
        Load(1);
        Press("/UI/Categories/02");
        Host.Click(Find("Skull"));
        Press("/UI/Tools/Hide");
        Assert.False(Find("Skull").activeSelf);
        Host.Click(Find("Vertebra"));
        Press("/UI/Tools/Hide");
        Press("/UI/Tools/Back");
        Assert.True(Find("Vertebra").activeSelf);
        Assert.False(Find("Skull").activeSelf);
        Press("/UI/Tools/UnhideAll");
        Assert.True(Find("Skull").activeSelf);
    }

    [Fact]
    public void DoubleTapCentresEvenAfterASlowTap()
    {
        Load(1);
        Press("/UI/Categories/02");
        var skull = Find("Skull");
        Host.Click(skull);
        Host.Frames(50);
        Host.Click(skull);
        Assert.NotEqual(skull.transform.position, Find("CenterLocalFocus").transform.position);
        Host.Click(skull);
        Assert.Equal(skull.transform.position, Find("CenterLocalFocus").transform.position);
        Assert.Same(skull, Get<RotateCenter>("Main Camera").ParentCenter);
    }

    [Fact]
    public void DiseaseListForThePartsRegionShowsRowTextOnClick()
    {
        Load(1);
        Press("/UI/Categories/02");
        Host.Click(Find("Skull"));
        Press("Btn_Dis");
        Assert.True(Find("DeseaseHolder").activeSelf);
        var list = Find("DiseaseList").transform;
        Assert.Equal(new[] { "Bone conditions", "Fracture", "FractureT", "Osteoporosis", "OsteoporosisT" }, System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, list.childCount), i => list.GetChild(i).name));
        Assert.False(list.Find("FractureT").gameObject.activeSelf);
        Press("/UI/DeseaseHolder/DiseaseList/Fracture");
        Assert.True(list.Find("FractureT").gameObject.activeSelf);
        Assert.Equal("A break in a bone.", list.Find("FractureT").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void NotesAreKeptPerPartWithACounter()
    {
        Load(1);
        Press("/UI/Categories/02");
        Host.Click(Find("Skull"));
        Press("NotesButton");
        UnityEngine.StandIn.Pointer.Type(Find("Notes"), "Hard bone");
        Assert.Equal("9/1000", Text("Counter"));
        Press("SaveNote");
        Host.Click(Find("Vertebra"));
        Assert.Equal("", Get<InputField>("Notes").text);
        Host.Click(Find("Skull"));
        Assert.Equal("Hard bone", Get<InputField>("Notes").text);
    }
}
