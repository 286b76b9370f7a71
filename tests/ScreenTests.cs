/*
 * Covers the boot flow and the command runner. The splash menu gives way to the hub, the hub's
 * exit returns to the splash, and Escape there requests quit. A script error thrown inside a batch
 * of commands is recorded while later commands still run. A custom splash is named with the
 * --splash option.
 */
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void SplashLeadsToTheHubWhichExitsBackToTheSplash()
    {
        var log = Play.Start();
        Play.Do("wait 1");
        Assert.True(GameObject.Find("MenuGUI").activeSelf);
        Play.Do("wait 11");
        // Asserting that Find is not non-null means the splash menu is gone by 12 s.
        Assert.False(GameObject.Find("MenuGUI") != null);
        Assert.Equal(1f, Play.Get<CanvasGroup>("CarnivalAreaGUI/Canvas").alpha);
        Assert.Contains("[platform] analytics screen: Home", log.ToString());

        Play.Do("tap BtnExit");
        Assert.False(GameObject.Find("CarnivalAreaGUI") != null);
        Play.Do("wait 10", "key Escape");
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AScriptErrorInACommandLeavesTheGameRunningAndQuitSavesThePrefs()
    {
        Play.ToHub();
        // The basketball game is not part of this code, so its shop button throws.
        Program.Run(new StringReader("tap btnBasketball\nwait 4\ntap BtnShop\ntap BtnExit\nwait 3\ntap BtnSound\nquit\nwait 1\n"));
        Assert.IsType<NullReferenceException>(Assert.Single(Host.Errors));
        Assert.True(Host.QuitRequested);
        // BtnSound set BGM to 0, and quit wrote that to the prefs file.
        Assert.Contains("\"BGM\": 0", File.ReadAllText(Play.Prefs));
    }
}

public class MenuGUITestTests
{
    [Fact]
    public void TheTestSplashScalesItsTitleAndOpensTheHub()
    {
        // The splash option comes before the "--prefs" pair that Start appends.
        Play.Start(null, "--splash", "MenuGUITest");
        Play.Do("wait 12.5");
        Assert.Null(GameObject.Find("MenuGUI"));
        Assert.True(Play.Get<Transform>("MenuGUITest/Canvas/SpriteAnim").localScale.x > 3.5f);
        Assert.Equal(Vector3.one * 2, Play.Get<Transform>("MenuGUITest/Canvas/Title").localScale);
        Play.Do("wait 5");
        Assert.Null(GameObject.Find("MenuGUITest"));
        Assert.NotNull(GameObject.Find("CarnivalAreaGUI"));
        Assert.Empty(StandIn.Host.Errors);
    }
}
