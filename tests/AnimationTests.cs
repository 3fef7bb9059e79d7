// The animation screen of scene 1: the list, playing a clip with its controls, the slider, the model swap, the export.
using System.IO;
using System.Linq;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact drives scene 1 through Host clicks, keys, drags and frames, then checks the scene
/// objects it finds by name.
/// </summary>
public class AnimationTests : SceneTest
{
    /// <summary>
    /// The Animation indexer uses FirstOrDefault, so an unknown name gives null and the caller's
    /// next member access throws.
    /// </summary>
    static AnimationState Clip(string name) { return Get<Animation>("AnimationHolder")[name]; }
    static bool On(string toggle) { return Get<Toggle>(toggle).isOn; }
    /// <summary>
    /// Child names in transform order, which is the order the list shows them in.
    /// </summary>
    static string[] Listed() { return Find("AnimationButtons").transform.Cast<Transform>().Select(t => t.name).ToArray(); }

    /// <summary>
    /// Every screen test starts here: load scene 1, then click the toggle that switches into
    /// animation mode.
    /// </summary>
    static void Enter()
    {
        Load(1);
        Host.Click(Find("AnimationToggle"));
    }

    /// <summary>
    /// The list button and the clip state share one name, so this and Clip must be called with the
    /// same string.
    /// </summary>
    static void Play(string name)
    {
        Enter();
        Host.Click(Find(name));
    }

    [Fact]
    public void ListIsBuiltInDisplayOrderWithoutDisabledEntriesAndCanShowFavouritesOnly()
    {
        Enter();
        // Heartbeat comes before Breathing, and any other entry is expected to stay out of the
        // list.
        Assert.Equal(new[] { "Heartbeat", "Breathing" }, Listed());
        var button = Find("Heartbeat").transform;
        Assert.Equal("The beating heart", button.Find("Text").GetComponent<Text>().text);
        Assert.Equal("HeartbeatB", button.Find("HolderImage").GetComponent<Image>().sprite.name);

        // Marking Breathing as a favourite and then filtering leaves only it; a second click on
        // the filter brings the full list back.
        Host.Click(Find("Breathing").transform.Find("Favorite").gameObject);
        Host.Click(Find("FavoritesOnly"));
        Assert.Equal(new[] { "Breathing" }, Listed());
        Host.Click(Find("FavoritesOnly"));
        Assert.Equal(new[] { "Heartbeat", "Breathing" }, Listed());
    }

    [Fact]
    public void PlayingAChosenAnimationRunsItsClipShowsTheControlsAndCentresTheCamera()
    {
        Play("Heartbeat");
        Assert.False(Find("AnimationsList").activeSelf);
        Assert.True(Find("AnimationControls").activeSelf);
        Assert.Equal("The beating heart", Get<TextMeshProUGUI>("AnimationName").text);
        Assert.Equal(1f, Get<Slider>("AnimationTimeline").maxValue);
        // Exactly one of the three transport toggles is on after each action, and starting a clip
        // turns on Play.
        Assert.True(On("AnimationPlay") && !On("AnimationPause") && !On("AnimationStop"));
        Host.Frames(10);
        Assert.True(Clip("Heartbeat").time > 0.1f);
        // The timeline has to follow the clip's time to within 0.021.
        Assert.Equal(Clip("Heartbeat").time, Get<Slider>("AnimationTimeline").value, 0.021);
        Host.Frames(100);
        // After 100 more frames the focus point has to sit on the animation's target, within a
        // hundredth of a unit.
        Assert.True(Vector3.Distance(Find("CenterLocalFocus").transform.position, Find("HeartbeatTarget").transform.position) < 0.01f);
    }

    [Fact]
    public void TogglesAndSpaceKeyPlayPauseAndStopWithTheTogglesInStep()
    {
        Play("Heartbeat");
        Host.Click(Find("AnimationPause"));
        Assert.True(On("AnimationPause") && !On("AnimationPlay") && !On("AnimationStop"));
        float paused = Clip("Heartbeat").time;
        Host.Frames(5);
        // Exact equality holds only if no frame advances the paused clip at all.
        Assert.Equal(paused, Clip("Heartbeat").time);
        // Space leaves a paused clip paused; below it starts a stopped clip and pauses a playing
        // one.
        Host.Key(KeyCode.Space);
        Assert.True(On("AnimationPause"));

        Host.Click(Find("AnimationStop"));
        Assert.True(On("AnimationStop") && !On("AnimationPlay") && !On("AnimationPause"));
        // Stopping rewinds the clip to zero, not just halting it.
        Assert.Equal(0f, Clip("Heartbeat").time);
        Host.Key(KeyCode.Space);
        Assert.True(On("AnimationPlay") && !On("AnimationStop"));
        Host.Key(KeyCode.Space);
        Assert.True(On("AnimationPause") && !On("AnimationPlay"));
        paused = Clip("Heartbeat").time;
        Host.Click(Find("AnimationPlay"));
        Assert.True(On("AnimationPlay") && !On("AnimationPause") && Clip("Heartbeat").time > paused);
    }

    [Fact]
    public void TheClipEndsOnceOrLoops()
    {
        Play("Heartbeat");
        Host.Frames(60);
        // Without looping, the stub's frame loop disables a state and sets its time to 0 at the
        // clip's end, so it reads 0 and stays there.
        Assert.Equal(0f, Clip("Heartbeat").time);
        Host.Frames(5);
        Assert.Equal(0f, Clip("Heartbeat").time);

        Host.Click(Find("AnimationLoop"));
        Host.Click(Find("AnimationPlay"));
        Host.Frames(60);
        // With looping on, the state keeps its time between 0 and 1 after another 60 frames, and
        // Play stays on.
        Assert.True(On("AnimationPlay") && Clip("Heartbeat").time > 0f && Clip("Heartbeat").time < 1f);
    }

    [Fact]
    public void DraggingTheSliderScrubsTheClipAndResumesIt()
    {
        Play("Breathing");
        Host.Execute("drag AnimationTimeline 0.25 0.75");
        Host.Frames(2);
        // A drag during play leaves the clip playing, with its time inside the asserted window two
        // frames later.
        Assert.True(On("AnimationPlay") && Clip("Breathing").time > 1.5f && Clip("Breathing").time < 1.6f);

        Host.Click(Find("AnimationRewind"));
        // Rewind puts the time back near the start; the bound allows a little play after the
        // click.
        Assert.True(Clip("Breathing").time < 0.1f);

        Host.Click(Find("AnimationPause"));
        Host.Execute("drag AnimationTimeline 0 0.5");
        Host.Frames(2);
        Assert.True(On("AnimationPause"));
        // While paused, a drag moves the time and two frames do not advance it, so it must equal 1
        // to three decimal places.
        Assert.Equal(1f, Clip("Breathing").time, 3);
    }

    [Fact]
    public void AnimationModeSwapsTheModelsAndTheListPanelOpensAndCloses()
    {
        Enter();
        // Animation mode shows the animation holder in place of the model root, and a second click
        // on the same toggle swaps them back.
        Assert.True(Find("AnimationHolder").activeSelf);
        Assert.False(Find("ModelRoot").activeSelf);
        Assert.True(Find("AnimationsList").activeSelf);
        Host.Click(Find("CloseAnimations"));
        Assert.False(Find("AnimationsList").activeSelf);
        Host.Click(Find("AnimationsButton"));
        Assert.True(Find("AnimationsList").activeSelf);

        Host.Click(Find("AnimationToggle"));
        Assert.False(Find("AnimationHolder").activeSelf);
        Assert.True(Find("ModelRoot").activeSelf);
    }

    [Fact]
    public void ExportWritesTheAnimationTableToAnExistingFile()
    {
        Load(1);
        var path = Path.Combine(Application.dataPath, "Resources/Animations.xml");
        Get<AnimationController>("ModelController").ExportAnimations();
        // The export overwrites only an existing file: the first call must leave nothing behind,
        // and the second fills the empty file created here.
        Assert.False(File.Exists(path));
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "");
        Get<AnimationController>("ModelController").ExportAnimations();
        var xml = File.ReadAllText(path);
        Assert.Contains("<Animations", xml);
        Assert.Contains("<string>Walk</string>", xml);
        Assert.Contains("<string>The beating heart</string>", xml);
    }
}
