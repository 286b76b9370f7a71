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
        Assert.False(GameObject.Find("MenuGUI") != null);
        Assert.Equal(1f, Play.Get<CanvasGroup>("CarnivalAreaGUI/Canvas").alpha);
        Assert.Contains("[platform] analytics screen: Home", log.ToString());

        Play.Do("tap BtnExit");
        Assert.False(GameObject.Find("CarnivalAreaGUI") != null);
        Play.Do("wait 10", "key Escape");
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Errors);
    }
}
