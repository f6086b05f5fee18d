/*
 * Tests the Menu scene: the first-run reset and tutorial prompt, the remote tutorial mode, store
 * links and quit, the RemoteSettings copy kept across loads, and the analytics parameter builder.
 */
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void FirstPlay_ResetsLoadout_AndAsksForTheTutorial()
    {
        // The first play resets the stored Rifle 3 to 90 and Health to 100, shows a banner ad and
        // asks about the tutorial.
        Load("Menu", ("Rifle", 3));
        Assert.Equal(new[] { "-MenuGui", "ads: BannerAds", "+DialogTutorial" }, Play("click Menu OnBtnPlay"));
        Assert.Equal(90, PlayerPrefs.GetInt("Rifle"));
        Assert.Equal(100f, PlayerPrefs.GetFloat("Health"));
        Assert.Contains("scene Level", Play("click Loader LoadScene Level"));
    }

    [Fact]
    public void Play_WithTutorialDone_LoadsTheLevel_AndWithoutAdServiceShowsNoAd()
    {
        // With the tutorial done and the Ads object destroyed, play goes straight to loading the
        // level and logs no ad.
        Load("Menu", ("Tutorial", 0));
        UnityEngine.Object.DestroyImmediate(GameObject.Find("Ads"));
        var lines = Play("click Menu OnBtnPlay");
        Assert.Equal(new[] { "-MenuGui", "+Loading", "scene Level" }, lines[..3]);
        Assert.DoesNotContain("+DialogTutorial", lines);
    }

    [Fact]
    public void RemoteTutorialMode_LoadsTheTutorialUntilItIsDone()
    {
        Load("Menu", ("Rifle", 3));
        // The remote tutorial flag sends the menu to the Tutorial scene, resetting the loadout,
        // until Tutorial is stored as 0.
        Assert.Contains("scene Tutorial", Play("set RemoteSettings tutorialModeRemote true", "load Menu"));
        Assert.Equal(90, PlayerPrefs.GetInt("Rifle"));
        PlayerPrefs.SetInt("Tutorial", 0);
        Assert.DoesNotContain("scene Tutorial", Play("load Menu"));
    }

    [Fact]
    public void Links_OpenStorePagesWithEvents_AndQuitQuits()
    {
        Load("Menu");
        Assert.Equal(new[] { "analytics: more_games", "open https://play.google.com/store/apps/developer?id=example",
            "analytics: rate_game", "open https://play.google.com/store/apps/details?id=com.example.shooter", "quit" },
            Play("click Menu OnBtnMore", "click Menu OnBtnRate", "click Menu OnBtnQuit"));
        Assert.True(Engine.Stopped);
    }

    [Fact]
    public void RemoteSettings_FirstCopyIsKeptThroughLoads()
    {
        Load("Menu");
        var first = RemoteSettingsManager.Instance;
        Play("load Level");
        // The first copy survives the level load; a later Menu load removes its duplicate, so
        // Instance stays the first copy.
        Assert.True(first);
        Assert.Contains("x RemoteSettings", Play("load Menu"));
        Assert.Same(first, RemoteSettingsManager.Instance);
    }

    [Fact]
    public void AnalyticsParameters_ChainAndRejectARepeatedKey()
    {
        // Add returns the builder for chaining and throws on a key already added.
        var builder = new AnalyticsParameterBuilder().Add("level", 1).Add("time", 2.5f);
        Assert.Equal(2, builder.Build().Count);
        Assert.Throws<System.ArgumentException>(() => builder.Add("level", 2));
    }
}
