using Player;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

// The anatomy model of scene 1: set-up, category toggles, gender switch, muscle layers, lock and the map.
public class ModelTests : SceneTest
{
    static bool Shown(string name) { return Find(name).activeInHierarchy; }
    static void Press(string path) { Host.Click(Find(path)); }

    [Fact]
    public void LoadSortsCategoriesHidesMostAndAddsControllers()
    {
        Load(1);
        var parts = Get<PartsContoller>("ModelController");
        Assert.Equal(new[] { 1, 1, 0 }, new[] { parts.CategoryItemsSet[0].ItemsMale.Count, parts.CategoryItemsSet[0].ItemsFemale.Count, parts.CategoryItemsSet[0].ItemsGeneral.Count });
        Assert.Equal(2, parts.CategoryItemsSet[1].ItemsGeneral.Count);
        Assert.True(Shown("Male Skin"));
        Assert.False(Shown("Female Skin"));
        Assert.False(Find("02_1 Skull").activeSelf);
        Assert.False(Find("Male Deltoid").activeSelf);
        var skull = Find("Skull");
        Assert.NotNull(skull.GetComponent<MaterialObjectController>());
        Assert.NotNull(skull.GetComponent<ExampleSelectable>());
        Assert.NotNull(skull.GetComponent<SRCMesh>());
        Assert.Equal("Body", Find("Male Skin").tag);
        Assert.True(PartsContoller.isMale && !PartsContoller.isFemale);
    }

    [Fact]
    public void CategoryToggleShowsAndHidesItsCategory()
    {
        Load(1);
        Press("/UI/Categories/02");
        Assert.True(Shown("Skull") && Shown("Vertebra"));
        Press("/UI/Categories/02");
        Assert.False(Shown("Skull") || Shown("Vertebra"));
    }

    [Fact]
    public void GenderSwitchSwapsPairedItems()
    {
        Load(1);
        Press("/UI/Categories/Female");
        Assert.True(Shown("Female Skin"));
        Assert.False(Shown("Male Skin"));
        Press("/UI/Categories/Male");
        Assert.True(Shown("Male Skin"));
        Assert.False(Shown("Female Skin"));
    }

    [Fact]
    public void MuscleDotsStepTheLayersShown()
    {
        Load(1);
        Press("/UI/Categories/03");
        Assert.True(Shown("Male Deltoid"));
        Assert.False(Shown("Male Pectoralis"));
        Press("/UI/Categories/Deeper");
        Press("/UI/Categories/Deeper");
        Assert.True(Shown("Male Pectoralis") && Shown("Male Biceps"));
        Assert.False(Shown("Male Soleus"));
        Assert.Equal(Get<PartsContoller>("ModelController").UIsettings.DotColorSelected, Get<Image>("Dot2").color);
        Press("/UI/Categories/Shallower");
        Assert.False(Shown("Male Biceps"));
    }

    [Fact]
    public void LockKeepsTheViewAndFreezesUncheckedCategories()
    {
        Load(1);
        Press("/UI/Categories/02");
        Host.Click(Find("Mandible"));
        Press("/UI/Tools/Hide");
        Press("/UI/Categories/Lock");
        Assert.False(Get<Toggle>("/UI/Categories/03").interactable);
        Press("/UI/Categories/02");
        Press("/UI/Categories/02");
        Assert.True(Shown("Skull"));
        Assert.False(Shown("Mandible"));
        Press("/UI/Categories/Lock");
        Assert.True(Get<Toggle>("/UI/Categories/03").interactable);
        Assert.False(PartsContoller.isLock);
    }

    [Fact]
    public void MapToggleFollowsTheModelAndUndoes()
    {
        Load(1);
        Find("/UI/Map").SetActive(true);
        var skin = Get<Toggle>("/UI/Map/01");
        Assert.True(skin.isOn);
        Assert.Equal(Resources.Load<UISettings_SO>("ScriptableObjects/UISettings").IconsColorSelected, skin.GetComponent<Image>().color);
        Press("/UI/Map/01");
        Assert.False(Shown("Male Skin"));
        Press("/UI/Map/02");
        Assert.True(Shown("Skull"));
        Press("/UI/Map/MapBack");
        Assert.False(Shown("Skull"));
        Press("/UI/Map/MapBack");
        Assert.True(Shown("Male Skin"));
        Assert.False(Shown("Female Skin"));
    }
}
