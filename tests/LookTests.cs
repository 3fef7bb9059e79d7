using Player;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// The viewer's look through scene 1: language table and menu buttons, skin, fonts, panels, layout, mode menus, camera.
public class LookTests : SceneTest
{
    static UISettings_SO UI { get { return Resources.Load<UISettings_SO>("ScriptableObjects/UISettings"); } }
    static FontSettings_SO Fonts { get { return Resources.Load<FontSettings_SO>("ScriptableObjects/FontSettings"); } }
    static TextMeshProUGUI Label(string button) { return Find(button).GetComponentInChildren<TextMeshProUGUI>(); }
    static Sprite Icon(string path) { return Resources.Load<Sprite>(path); }

    [Fact]
    public void SetFontStylesTextAndTextMeshProByCategory()
    {
        Load(1);
        var description = Get<Text>("InfoText");
        Assert.Equal(Fonts.d_Font_size_Max, description.resizeTextMaxSize);
        Assert.Equal(Fonts.p_font_color_Dark, description.color);
        var parents = Get<Text>("RootText");
        Assert.Equal(Fonts.p_Font_size, parents.fontSize);
        var header = Get<TextMeshProUGUI>("Title");
        Assert.Equal(Fonts.h_font_color_Dark, header.color);
        Assert.Equal(Fonts.h_Font_size_Max, header.fontSizeMax);
    }

    [Fact]
    public void PanelsTakeTheWindowColourAndShadowAndLockTheModelUnderThePointer()
    {
        Load(1);
        Assert.Equal(UI.Backwindow_Color_Light, Get<Image>("InfoPanel").color);
        Assert.Equal(UI.OffsetShadow, Get<Shadow>("InfoPanel").effectDistance);
        Assert.Equal(UI.ShadowColor, Get<Shadow>("InfoPanel").effectColor);
        Assert.Equal(UI.Light, Camera.main.backgroundColor);
        var app = Get<AppRoot>("ModelController");
        Pointer.Enter(Find("InfoPanel"));
        Assert.True(app.LockModelMovement);
        Pointer.Exit();
        Assert.False(app.LockModelMovement);
    }

    [Fact]
    public void LogoAndScrollbarFollowTheSettings()
    {
        Load(1);
        Assert.Same(UI.Logo, Get<Image>("Logo").sprite);
        Assert.Equal(UI.ScrollBarColor, Get<Image>("InfoScroll").color);
        Assert.Equal(UI.ScrollBarWidth, Find("InfoScroll").transform.localScale.x);
    }

    [Fact]
    public void CanvasScalesWithScreenWidth()
    {
        Load(1);
        var scaler = Get<CanvasScaler>("Canvas");
        Assert.Equal(1f, scaler.scaleFactor);
        Screen.SetResolution(3840, 2160, false);
        try { Host.Frames(1); Assert.Equal(2f, scaler.scaleFactor); }
        finally { Screen.SetResolution(1280, 800, false); }
    }

    [Fact]
    public void PanelsTakeTheSizesOfTheOrientation()
    {
        Load(1);
        var info = Find("InfoPanel").GetComponent<RectTransform>();
        Assert.Equal(new Vector2(420, 300), info.sizeDelta);
        Screen.orientation = ScreenOrientation.Portrait;
        try { Host.Frames(1); Assert.Equal(new Vector2(300, 420), info.sizeDelta); }
        finally { Screen.orientation = ScreenOrientation.LandscapeLeft; }
        Assert.Equal(new Vector2(300, 200), Find("DisTextBack1").GetComponent<RectTransform>().sizeDelta);
    }

    [Fact]
    public void CopyMirrorsItsSourceAndScrollsItToTheEnd()
    {
        Load(1);
        Get<Text>("InfoText").text = "Heart";
        Get<Scrollbar>("InfoScroll").value = 0;
        Host.Frames(3);
        Assert.Equal("Heart", Get<TextMeshProUGUI>("InfoCopy").text);
        Assert.Equal("Heart", Get<Text>("InfoText").text);
        Assert.Equal(1f, Get<Scrollbar>("InfoScroll").value);
    }

    [Fact]
    public void CameraRendersDepthAndSwitchesColourOnEachShortcut()
    {
        Load(1);
        var cam = Camera.main;
        Assert.Equal(DepthTextureMode.Depth, cam.depthTextureMode);
        var back = cam.GetComponent<EditorBackColorChange>();
        Host.Key(KeyCode.C);
        Assert.Equal(back.BackColorBlack, cam.backgroundColor);
        Host.Key(KeyCode.C);
        Assert.Equal(back.BackColorGrey, cam.backgroundColor);
    }
}
