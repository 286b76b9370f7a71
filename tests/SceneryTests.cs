/*
 * Exercises the hub's decorative pieces through taps, holds, flicks and direct method calls. The
 * pieces are the cannon and confetti can ignoring taps while busy, the pin wheel spinning by side,
 * swipe and chained presses, the flag's sprite loop, the butterfly's five paths, the balloon
 * refill queue and the scroll strip. Shots are counted from log lines with Count, and wheel angles
 * are compared modulo 360 by AssertAngle. Objects built with Make are kept inactive while their
 * fields are set and activated afterwards, so their setup runs with those values.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests
{
    /// <summary>
    /// The log text counted as one shot; the confetti can writes it too, so the count runs on
    /// through both pieces.
    /// </summary>
    const string Blast = "plays sfx48";

    /// <summary>
    /// Regex.Matches reads text as a pattern, and Blast holds no special characters, so it counts
    /// plain occurrences.
    /// </summary>
    static int Count(StringWriter log, string text)
    {
        return Regex.Matches(log.ToString(), text).Count;
    }

    [Fact]
    public void CannonAndConfettiIgnoreTapsWhileBusy()
    {
        var log = Play.ToHub();
        Assert.False(Commands.Find("Fireworks").activeSelf);

        Play.Do("tap _Cannon0", "wait 0.6");
        // 0.6 s after the tap the cannon is still animating and has not fired its blast particles.
        Assert.True(Play.Get<Animation>("_Cannon0").isPlaying);
        Assert.False(Play.Get<ParticleSystem>("_Cannon0/Blast").IsAlive());
        Play.Do("tap _Cannon0", "wait 0.1");
        Assert.True(Play.Get<ParticleSystem>("_Cannon0/Blast").IsAlive());
        Play.Do("wait 1");
        // The tap during the animation added no blast: one in the log after the shot.
        Assert.Equal(1, Count(log, Blast));
        // Once the cannon is idle a tap fires again, giving two.
        Play.Do("tap _Cannon0", "wait 1");
        Assert.Equal(2, Count(log, Blast));

        Play.Do("tap ConfettiCan");
        // The tap sets FlgBurst, and within 0.1 s the confetti starts and the flag is cleared.
        Assert.True(Play.Get<Animator>("ConfettiCan").GetBool("FlgBurst"));
        Play.Do("wait 0.1");
        Assert.True(Play.Get<ParticleSystem>("ConfettiCan/Confetti").IsAlive());
        Assert.False(Play.Get<Animator>("ConfettiCan").GetBool("FlgBurst"));
        Play.Do("wait 2.5", "tap ConfettiCan");
        Assert.Equal(3, Count(log, Blast));
        Play.Do("wait 0.6", "tap ConfettiCan");
        Assert.Equal(4, Count(log, Blast));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PinwheelSpinsBySideAndSwipeAndChains()
    {
        Play.ToHub();
        Transform wheel = Commands.Find("PinWheel").transform;
        // A press and release on the left side turns the wheel to 90 and one on the right brings
        // it back to 0; 2.2 s leaves room for a 2 s spin.
        Play.Do("hold PinLeft 0", "wait 2.2");
        AssertAngle(90, wheel);
        Play.Do("hold PinRight 0", "wait 2.2");
        AssertAngle(0, wheel);

        // Left side swiped upwards turns the other way.
        var press = new Vector3(800, 500, 0);
        Host.SetMouse(press);
        Play.Get<PinWheelSegment>("PinLeft").OnPointerDown(null);
        Commands.Flick(press, press + Vector3.up * 60);
        Play.Do("wait 2.2");
        // Swiped upward from the left side the wheel goes to 270, which is 0 minus 90 modulo 360.
        AssertAngle(270, wheel);

        // A press during a spin starts a faster one from where the wheel is: done in 1.45 s, not 2.
        Play.Do("hold PinLeft 0", "wait 0.5", "hold PinLeft 0");
        // The angle reached halfway through the first spin is where the faster spin starts from.
        float start = wheel.localEulerAngles.z;
        Play.Do("wait 1.45");
        AssertAngle(start + 90, wheel);

        // A press once a spin is over starts a slow one, whose sparks last 0.8 s, not 0.2: at 30
        // frames a second, where the stop timer ends the spin first,
        ParticleSystem sparks = Play.Get<ParticleSystem>("PinWheel/Sparks");
        Play.Do("hold PinLeft 0");
        // 75 steps of 1/30 s make 2.5 s, past the 2 s spin, so the next press comes after a
        // finished spin.
        for (int i = 0; i < 75; i++)
            Host.Step(1f / 30);
        Play.Do("hold PinLeft 0", "wait 0.5");
        Assert.True(sparks.isPlaying);
        // and with a curve whose last key, at 1.5, ends the spin first.
        Play.Do("wait 2");
        PinWheelHandler handler = wheel.GetComponent<PinWheelHandler>();
        // Make.Set returns the handler, so the two curves are set in one chain.
        Make.Set(Make.Set(handler, "UpCurve", Make.Curve(0, 0, 1, 0.5f, 1.5f, 1.125f)), "DownCurve", Make.Curve(0, 0, 1, -0.5f, 1.5f, -1.125f));
        Play.Do("hold PinLeft 0", "wait 1.8", "hold PinLeft 0", "wait 0.5");
        Assert.True(sparks.isPlaying);

        // A tilted wheel keeps its tilt as it spins.
        Play.Do("wait 2");
        wheel.localEulerAngles = new Vector3(10, 20, 0);
        Play.Do("hold PinLeft 0", "wait 2.2");
        // Only x and y are compared, since z is the spin.
        Assert.True(Vector3.Distance(new Vector3(10, 20, 0), new Vector3(wheel.localEulerAngles.x, wheel.localEulerAngles.y, 0)) < 0.1f, "angles " + wheel.localEulerAngles);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FlagLoopsItsSpritesAndAFlagWithoutSpritesStops()
    {
        Play.ToHub();
        Image flag = Play.Get<Image>("Flag");
        var shown = new HashSet<string>();
        for (int i = 0; i < 8; i++)
        {
            shown.Add(flag.sprite.name);
            Play.Do("wait 0.1");
        }
        // Over eight samples 0.1 s apart exactly these three sprite names appear.
        Assert.Equal(new HashSet<string> { "flag0", "flag1", "flag2" }, shown);

        GameObject empty = Make.Node(flag.transform.parent, "EmptyFlag");
        empty.SetActive(false);
        Make.Add<Image>(empty);
        // With an empty sprite array the flag must leave its Image sprite null and log no error.
        Make.Add<FlagAnimControll>(empty)._FlagSprit = new Sprite[0];
        empty.SetActive(true);
        Play.Do("wait 1");
        Assert.Null(empty.GetComponent<Image>().sprite);
        Assert.Empty(Host.Errors);
    }

    static void AssertAngle(float expected, Transform wheel)
    {
        // For expected 0 and z 359.8, Repeat(359.8 + 180, 360) is 179.8, minus 180 is -0.2, and
        // 0.2 is within 0.5, so angles either side of the wrap match.
        Assert.True(Mathf.Abs(Mathf.Repeat(wheel.localEulerAngles.z - expected + 180, 360) - 180) < 0.5f, "angle " + wheel.localEulerAngles.z);
    }

    [Fact]
    public void ButterflyFliesPathsOneToFiveThenWraps()
    {
        Play.ToHub();
        ButterflyHandler fly = Play.Get<ButterflyHandler>("Butterfly");
        for (int i = 0; i < 6; i++)
        {
            // The second tap comes mid-flight and is ignored.
            Play.Do("tap Butterfly", "wait 0.5", "tap Butterfly", "wait 3");
            Assert.Equal(ButterflyHandler.eMovementState.Stopped, fly._MovementState);
            // i % 5 makes the sixth flight end where the first did.
            Assert.True(Vector3.Distance(Scenery.ButterflyEnds[i % 5], fly.transform.position) < 1e-4f, "path " + (i + 1));
            Assert.Equal(0, Play.Get<Animator>("Butterfly").GetInteger("FlapMode"));
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BalloonRefillTakesTheHigherSlotFirstWithTheFirstQueuedSprite()
    {
        Play.ToHub();
        var row = Play.Get<BalloonRespawnControll>("Balloons");
        foreach (int i in new[] { 1, 3 })
        {
            // Slots 1 and 3 are reported and hidden at zero scale; slot 5 is reported but stays in
            // view.
            row.UpdateBallonInfo(i);
            GameObject balloon = Commands.Find("Balloons/Balloon" + i);
            balloon.transform.localScale = Vector3.zero;
            balloon.SetActive(false);
        }
        row.UpdateBallonInfo(5);
        row.AddToQueue(4);
        row.AddToQueue(0);

        // The first refill fills slot 3, the higher hidden slot, with balloon4, the first queued
        // sprite, and leaves slot 1 hidden.
        row.OnBallonRecreation();
        GameObject three = Commands.Find("Balloons/Balloon3");
        Assert.True(three.activeSelf);
        Assert.Equal(Vector3.one, three.transform.localScale);
        Assert.Equal("balloon4", three.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.False(Commands.Find("Balloons/Balloon1").activeSelf);

        // The second refill fills slot 1 with balloon0, the next in the queue.
        row.OnBallonRecreation();
        Assert.True(Commands.Find("Balloons/Balloon1").activeSelf);
        Assert.Equal("balloon0", Play.Get<UnityEngine.UI.Image>("Balloons/Balloon1").sprite.name);
        // Nothing popped: a further call refills nothing and takes nothing from the empty queue.
        row.OnBallonRecreation();
        // Balloon2 was never touched and keeps its own sprite.
        Assert.Equal("balloon2", Play.Get<UnityEngine.UI.Image>("Balloons/Balloon2").sprite.name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DragOverTheHubScrollsTheStripAndTheHills()
    {
        Play.ToHub();
        var scrollbar = Play.Get<UnityEngine.UI.Scrollbar>("Scrollbar");
        // The scrollbar starts at its end value of 1.
        Assert.Equal(1, scrollbar.value);
        Vector3 hills = Commands.Find("Hills").transform.localPosition;
        Transform strip = Commands.Find("ScrollStrip").transform;
        float x = strip.localPosition.x;

        // A 600-pixel drag from right to left over the strip lowers the scrollbar and moves both
        // the strip and the hills left.
        Play.Do("flick 800 384 200 384 ScrollStrip", "wait 2");
        Assert.True(scrollbar.value < 1, "value " + scrollbar.value);
        Assert.True(Commands.Find("Hills").transform.localPosition.x < hills.x);
        Assert.True(strip.localPosition.x < x, "strip " + strip.localPosition.x);

        // A strip in auto mode starts at its left end and a second later glides to its right end.
        GameObject auto = Make.Node(strip.parent, "AutoStrip");
        auto.SetActive(false);
        // The strip is 2048 wide against a 1024 by 768 reference resolution, so it has room to
        // scroll.
        auto.GetComponent<RectTransform>().sizeDelta = new Vector2(2048, 768);
        ScrollSlide slide = Make.Add<ScrollSlide>(auto);
        slide.scrollbar = Make.Add<UnityEngine.UI.Scrollbar>(Make.Node(strip.parent, "AutoScrollbar"));
        slide.ReferenceResolution = new Vector2(1024, 768);
        Make.Set(Make.Set(slide, "canvas", strip.parent.gameObject), "OnlyAutoScroll", true);
        auto.SetActive(true);
        Play.Do("wait 0.5");
        float left = auto.transform.localPosition.x;
        Assert.True(left < 0);
        Play.Do("wait 8");
        // The two end positions mirror each other around 0.
        Assert.Equal(-left, auto.transform.localPosition.x);
        Assert.Empty(Host.Errors);
    }
}
