/*
 * Plays the can pyramid game through Play commands. Tapping a ball puts it at the throw spot, a
 * flick throws it, and hit commands report contacts between named objects: a can's trigger to
 * count it fallen, or a ball and the floor plane to end a turn. Turn and round outcomes are read
 * from the game state manager, the star count in CommonGameGUI and the Next button's sprite. The
 * explosive can is checked for its push on the other cans and for holding the turn while they
 * move.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The can game from the hub: picking and throwing a ball, cans falling, turns, won and lost rounds
/// and the explosive can.
/// </summary>
public class PyramidTossTests
{
    static Cdk_GameStateManager Game { get { return Cdk_GameStateManager.Instance; } }

    /// <summary>
    /// Stars shown in the common game GUI; the round tests expect one per fallen can.
    /// </summary>
    static int Stars { get { return Object.FindObjectOfType<CommonGameGUI>().stars.Star; } }

    /// <summary>
    /// A fresh hub, then the pyramid toss booth, with 4 s for the launch to finish.
    /// </summary>
    static void ToRound()
    {
        Play.ToHub();
        Play.Do("tap btnPyramidToss", "wait 4");
    }

    /// <summary>Picks a ball, throws it and lands it on the floor.</summary>
    static void Throw(int ball)
    {
        // The flick moves from y 384 to 600; a flick towards a smaller y throws nothing, as the
        // first test shows.
        Play.Do("tap \"Ball " + ball + "\"", "flick 512 384 512 600", "hit \"Ball " + ball + "\" Cdk_Plane", "wait 0.5");
    }

    /// <summary>
    /// Reports a contact between the can's Trigger child and the named collider, the table board
    /// unless another is given.
    /// </summary>
    static void Fall(int can, string by = "CdkTableBoard")
    {
        Play.Do("hit \"Box " + can + "/Trigger\" " + by);
    }

    [Fact]
    public void ATappedBallIsThrownOnlyByAnUpwardFlick()
    {
        ToRound();
        Play.Do("tap \"Ball 0\"");
        GameObject ball = Commands.Find("Ball 0");
        // The tapped ball becomes the handler's flick object and sits at ThrowSpot.
        Assert.Same(ball, Play.Get<PC_FlickInputHandlers>("FlickInput").mGo_FlickObject);
        Assert.Equal(Commands.Find("ThrowSpot").transform.position, ball.transform.position);

        Play.Do("flick 512 384 512 200");
        // The flick to y 200 leaves the ball's velocity at zero.
        Assert.Equal(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
        Play.Do("flick 512 384 512 600");
        Assert.True(ball.GetComponent<Rigidbody>().velocity.z > 1);
        Assert.Equal(eFlickObjState.thrown, Play.Get<PC_FlickInputHandlers>("FlickInput").ObjState);

        // Thrown by the flick's speed, the same flick made further right throws just as hard.
        Play.Get<PC_FlickInputHandlers>("FlickInput")._ControType = eFlickParameter.touchspeed;
        // Both flicks go from y 384 to 450, 66 pixels each, and differ only in x (500 against
        // 530), so equal velocities mean x plays no part.
        Play.Do("tap \"Ball 1\"", "flick 500 384 500 450", "tap \"Ball 2\"", "flick 530 384 530 450");
        Assert.Equal(Commands.Find("Ball 1").GetComponent<Rigidbody>().velocity, Commands.Find("Ball 2").GetComponent<Rigidbody>().velocity);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FiveCansDownWinTheRoundAndNextStandsThemAgain()
    {
        ToRound();
        Play.Do("tap \"Ball 0\"", "flick 512 384 512 600");
        Fall(1);
        // Box 1 gets contacts from both colliders yet counts a single star.
        Fall(1, "TriggerCube");
        Assert.True(Play.Get<cdkCanHandler>("Box 1").isFallen);
        Assert.Equal(1, Stars);

        // The ball lands, the standing cans report and the next turn begins.
        Play.Do("hit \"Ball 0\" Cdk_Plane", "wait 0.5");
        Assert.Equal(Cdk_eGameState.Resume, Game.getState());

        // The other four cans fall, so the round ends won with 5 stars.
        for (int i = 2; i <= 5; i++)
            Fall(i, "TriggerCube");
        Play.Do("wait 1");
        Assert.Equal(Cdk_eGameState.Gamewin, Game.getState());
        Assert.Equal(5, Stars);
        Assert.Equal(CanStates.ScorePop, Play.Get<cdkCanHandler>("Box 5").CanState);
        // The null-conditional lets a button with no sprite pass; after a win the sprite must
        // simply not be Retry.
        Assert.NotEqual("Retry", Play.Get<Image>("RoundCompleteUI/Canvas/BtnNext").sprite?.name);

        Play.Do("tap BtnNext", "wait 2");
        Assert.Null(GameObject.Find("RoundCompleteUI"));
        Assert.Equal(Cdk_eGameState.Resume, Game.getState());
        Assert.Equal(0, Stars);
        Assert.False(Play.Get<cdkCanHandler>("Box 1").isFallen);
        Assert.Equal(CanStates.Placed, Play.Get<cdkCanHandler>("Box 5").CanState);
        // Next puts Ball 0 back at its resting spot (-1.5, -3, 0).
        Assert.Equal(new Vector3(-1.5f, -3, 0), Commands.Find("Ball 0").transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ThreeBallsWithCansStandingLoseTheRound()
    {
        var log = Play.ToHub();
        Play.Do("tap btnPyramidToss", "wait 4");
        Throw(0);
        Fall(2);
        Throw(1);
        // Two balls have landed with only Box 2 down, and the round goes on.
        Assert.Equal(Cdk_eGameState.Resume, Game.getState());
        Assert.Null(GameObject.Find("RoundCompleteUI"));

        Throw(2);
        // The third ball lands with four cans standing, so the round is lost with the single star
        // from Box 2.
        Assert.Equal(Cdk_eGameState.Gameover, Game.getState());
        Assert.Equal(1, Stars);
        Assert.Equal("Retry", Play.Get<Image>("RoundCompleteUI/Canvas/BtnNext").sprite.name);
        Assert.Contains("plays TryAgain", log.ToString());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AHitExplosiveCanPushesTheBoxesNearAndHoldsTheTurnWhileTheyMove()
    {
        // Three seconds into the round a landed ball makes one standing can explosive.
        ToRound();
        Play.Do("wait 3");
        Throw(0);
        var cans = new List<cdkCanHandler>();
        for (int i = 1; i <= 5; i++)
            cans.Add(Play.Get<cdkCanHandler>("Box " + i));
        // Exactly one of the five cans must be explosive, and it is given the Explosive material.
        cdkCanHandler can = Assert.Single(cans, c => c.IsExposive);
        Assert.Equal("Explosive", can.GetComponent<Renderer>().sharedMaterial.name);
        cans.Remove(can);

        Play.Do("tap \"Ball 1\"", "flick 512 384 512 600", "hit \"Ball 1\" \"" + can.name + "\"");
        Assert.True(Game.FlgHitExplosiveCan);
        Assert.Equal(CanStates.Exploded, can.CanState);
        Assert.True(Play.Get<ParticleSystem>(can.name + "/Explosion").IsAlive(false));
        foreach (cdkCanHandler near in cans)
            Assert.True(Vector3.Dot(near.GetComponent<Rigidbody>().velocity, near.transform.position - can.transform.position) > 1, near.name);

        // Moving cans do not report, so the landed ball does not end the turn until they settle.
        Play.Do("hit \"Ball 1\" Cdk_Plane", "wait 0.5");
        Assert.True(Game.FlgGiveAttendence);
        cdkCanHandler last = cans[cans.Count - 1];
        // Three of the pushed cans and the exploded can fall, and the last pushed can is stopped
        // in place so it can settle standing.
        foreach (cdkCanHandler fallen in cans.FindAll(c => c != last).Append(can))
            Play.Do("hit \"" + fallen.name + "/Trigger\" CdkTableBoard");
        last.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Play.Do("wait 0.1");
        // Once the last can is still, the attendance flag clears and the turn resumes with 4 stars
        // for the four fallen cans.
        Assert.False(Game.FlgGiveAttendence);
        Assert.Equal(Cdk_eGameState.Resume, Game.getState());
        Assert.Equal(4, Stars);

        // A plain can that is hit only sparkles.
        Play.Do("tap \"Ball 2\"", "flick 512 384 512 600", "hit \"Ball 2\" \"" + last.name + "\"");
        // A plain can plays its FX particles and not the explosion.
        Assert.True(Play.Get<ParticleSystem>(last.name + "/FX").IsAlive(false));
        Assert.False(Play.Get<ParticleSystem>(last.name + "/Explosion").IsAlive(false));
        Assert.Empty(Host.Errors);
    }
}
