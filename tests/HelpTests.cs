// The help screen of scene 1: the list from the HelpSettings asset, a topic with its video and play icon, back and close.
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class HelpTests : SceneTest
{
    [Fact]
    public void HelpListOpensATopicPlaysItsVideoAndClosesStepByStep()
    {
        Load(1);
        Host.Click(Find("HelpButton"));
        var list = Find("HelpList").transform;
        // Instantiated rows carry a "(Clone)" suffix, so it is stripped before comparing with the
        // expected order: a header row, then topics 1 and 2.
        Assert.Equal(new[] { "Header", "1", "2" }, list.Cast<Transform>().Select(t => t.name.Replace("(Clone)", "")));
        Assert.Equal("Viewing the model", list.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("Select a part", list.GetChild(2).GetChild(3).GetComponent<Text>().text);
        Assert.Equal("Select", list.GetChild(2).GetChild(1).GetComponent<Image>().sprite.name);

        // Opens topic "2", the third child, whose label and icon were checked above.
        Host.Click(list.GetChild(2).gameObject);
        var video = Get<VideoPlayer>("HelpVideo");
        Assert.True(video.isPlaying);
        Assert.Equal("Select", video.clip.name);
        Assert.Equal("Click a part to select it and read its description.", Get<Text>("HelpDescription").text);
        // The scrollbar is expected to be hidden while a topic is open.
        Assert.False(Find("HelpScrollbar").activeSelf);
        // After 40 frames the icon should have faded below alpha 0.3 and the circle grown past
        // scale 3.9.
        Host.Frames(40);
        var icon = Get<Image>("HelpIcon");
        Assert.True(icon.color.a < 0.3f && Find("HelpCircle").transform.localScale.x > 3.9f);

        // Pressing play here is expected to stop the running video, so the icon shows "Stop" and
        // becomes opaque again.
        Host.Click(Find("HelpPlay"));
        Host.Frames(40);
        Assert.False(video.isPlaying);
        Assert.Equal("Stop", icon.sprite.name);
        Assert.True(icon.color.a > 0.5f);

        // Back is pressed twice: the first returns to the list and shows the scrollbar again, the
        // second hides the whole window.
        Host.Click(Find("HelpBack"));
        Assert.False(Find("HelpDetail").activeSelf);
        Assert.True(Find("HelpScrollbar").activeSelf);
        Host.Click(Find("HelpBack"));
        Assert.False(Find("Help").activeSelf);
    }

    [Fact]
    public void HelpWindowClosesAndResetsItsScrollbar()
    {
        Load(1);
        Host.Click(Find("HelpButton"));
        Host.Execute("drag HelpScrollbar 0 0.7");
        // The comparison allows three decimal places.
        Assert.Equal(0.7f, Get<Scrollbar>("HelpScrollbar").value, 3);
        Host.Click(Find("HelpClose"));
        Assert.False(Find("Help").activeSelf);
        // Closing is expected to return the scrollbar to exactly zero.
        Assert.Equal(0f, Get<Scrollbar>("HelpScrollbar").value);
    }
}
