/*
 * Drives the hub's booth buttons with typed commands and checks the scene that results. Launching
 * a game moves the camera, fades in, starts the booth's music and shows its curtains. The shop
 * pauses flick input, exiting restores the hub, and the round report's Next, Treasure and Exit
 * buttons are checked. Each test starts from a fresh hub through Play.ToHub, whose returned log
 * holds the lines the assertions search for. Each test ends by requiring that Host recorded no
 * script errors.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Launching a booth game from the hub, pausing it for the shop, leaving it, and the round report's
/// buttons.
/// </summary>
public class BoothTests
{
    /// <summary>
    /// Fires the trigger of each can, Box 1 to Box 5, against the table board so all five count as
    /// fallen, then gives the round a second to react.
    /// </summary>
    static void KnockAllCans()
    {
        for (int i = 1; i <= 5; i++)
            Play.Do("hit \"Box " + i + "/Trigger\" CdkTableBoard");
        Play.Do("wait 1");
    }

    /// <summary>
    /// Commands.Find also returns inactive objects, as the hidden-button checks elsewhere rely on,
    /// so a hidden curtain gives false here instead of a failed lookup.
    /// </summary>
    static bool Shown(string name)
    {
        return Commands.Find(name).activeInHierarchy;
    }

    [Fact]
    public void ABoothLaunchesItsGameAndExitRestoresTheHub()
    {
        var log = Play.ToHub();
        // The second tap comes a second into the pyramid toss launch; the checks below still
        // expect the pyramid toss, so that tap starts no second game.
        Play.Do("tap btnPyramidToss", "wait 1", "tap btnBushelBasket");
        Vector3 camera = Commands.Find("Camera").transform.position;
        // The camera has left the hub position (0, 0, -10), which the exit check below expects
        // again.
        Assert.True(camera.x < 0 && camera.z > -10);
        Assert.NotNull(GameObject.Find("FadeIn(Clone)"));

        // The game's music plays from the start of its fade in.
        Play.Do("wait 1.5");
        Assert.Contains("BGM plays PyramidTossMusic", log.ToString());
        Assert.True(Play.Get<AudioSource>("SoundManager/BGM").volume < 0.24f);
        Play.Do("wait 1.5");
        Assert.Equal(MinigameNames.PyramidToss, MiniGameManager.Instance.eCurrentGame);
        // Curtains 4 and 5 belong to this booth, while Curtain0 is left hidden; Tubs of Fun shows
        // 0 and 1, as the next test checks.
        Assert.True(Shown("Curtain4") && Shown("Curtain5") && !Shown("Curtain0"));
        Assert.Equal(Cdk_eGameState.Resume, Cdk_GameStateManager.Instance.getState());

        Play.Do("tap BtnShop");
        Assert.NotNull(GameObject.Find("ShopUI"));
        // The flick input component is off while the shop is open and on again once CloseBtn is
        // tapped.
        Assert.False(Play.Get<PC_FlickInputHandlers>("FlickInput").enabled);
        Play.Do("tap CloseBtn");
        Assert.True(Play.Get<PC_FlickInputHandlers>("FlickInput").enabled);

        // Emptying the log makes the MenuMusic check below see only lines written after the exit.
        log.GetStringBuilder().Clear();
        Play.Do("tap BtnExit", "wait 2");
        Assert.Null(GameObject.Find("PyramidToss"));
        Assert.Null(GameObject.Find("CommonGameGUI"));
        // The hub canvas is back in overlay mode and fully opaque.
        Assert.Equal(RenderMode.ScreenSpaceOverlay, Play.Get<Canvas>("CarnivalAreaGUI/Canvas").renderMode);
        Assert.Equal(1f, Play.Get<CanvasGroup>("CarnivalAreaGUI/Canvas").alpha);
        Assert.Equal(new Vector3(0, 0, -10), Commands.Find("Camera").transform.position);
        Assert.True(Shown("_Cannon0") && Shown("_Cannon1"));
        Assert.Contains("BGM plays MenuMusic", log.ToString());
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Each booth button is tapped from a fresh hub or after Escape has left the previous game, and
    /// each booth is checked for its own curtains and music.
    /// </summary>
    [Fact]
    public void TheOtherBoothsShowTheirCurtainsAndMusic()
    {
        var log = Play.ToHub();
        Play.Do("tap btnBushelBasket", "wait 4");
        Assert.True(Shown("Curtain0") && Shown("Curtain1") && !Shown("Curtain4"));
        Assert.Contains("BGM plays TubsofFunMusic", log.ToString());

        Play.Do("key Escape", "wait 2", "tap btnBasketball", "wait 4");
        Assert.True(Shown("Curtain4") && Shown("Curtain5"));
        Assert.Contains("BGM plays BasketballMusic", log.ToString());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NextAfterTheSixthRoundStartsANewGame()
    {
        Play.ToHub();
        Play.Do("tap btnPyramidToss", "wait 4");
        // Jumps straight to the last round so that knocking all the cans reaches round 6, where
        // Next shows the Retry sprite.
        MiniGameInterface.Instance.InitNextRound(5);
        Play.Do("wait 1");
        KnockAllCans();
        Assert.True(Shown("RoundInfo6"));
        Assert.Equal("Retry", Play.Get<Image>("RoundCompleteUI/Canvas/BtnNext").sprite.name);

        // After round 6, Next starts again from round 1 instead of ending.
        Play.Do("tap BtnNext", "wait 1");
        KnockAllCans();
        Assert.True(Shown("RoundInfo1"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheRoundReportOpensTheChestAndExitsToTheHub()
    {
        Play.ToHub();
        Play.Do("tap btnPyramidToss", "wait 4");
        KnockAllCans();
        Play.Do("tap BtnTreasure", "wait 3");
        Assert.NotNull(GameObject.Find("StuffieUI"));
        Assert.NotNull(GameObject.Find("RoundCompleteUI"));

        // The chest is closed before the round report, and the report's own exit then leaves the
        // game for the hub.
        Play.Do("tap StuffieUI/Canvas/BtnExit", "wait 1", "tap RoundCompleteUI/Canvas/BtnExit", "wait 1");
        Assert.Null(GameObject.Find("RoundCompleteUI"));
        Assert.Null(GameObject.Find("PyramidToss"));
        Assert.NotNull(GameObject.Find("CarnivalAreaGUI"));
        Assert.Empty(Host.Errors);
    }
}
