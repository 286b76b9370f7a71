/*
 * Plays Tubs of Fun through hit commands that put a numbered fruit into a basket's cylinder and
 * then the basket, or onto the floor. It checks stars, basket and fail effects, round state and
 * the turn of the disk. Fruits are found by index among 27 Ball objects, and the index divided by
 * 9 selects the colour in the Allowed table. Turn samples the disk over one second. Rounds 4 to 6
 * are reached by calling InitNextRound directly.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Tubs of Fun from the hub: fruits thrown into the baskets on the turning disk, round by round.
/// </summary>
public class TubsofFunTests
{
    /// <summary>
    /// The order of the baskets matches the bit positions used in Allowed.
    /// </summary>
    static readonly string[] Baskets = { "D_basket001", "D_basket003", "D_basket004" };

    /// <summary>Per round 4 to 6, per colour (red, yellow, green): the baskets it scores in (bit 0: 001, 1: 003, 2: 004).</summary>
    static readonly int[][] Allowed = { new[] { 3, 4, 0 }, new[] { 0, 3, 4 }, new[] { 1, 2, 4 } };

    static System.IO.StringWriter Launch()
    {
        var log = Play.ToHub();
        Play.Do("tap btnBushelBasket", "wait 4");
        return log;
    }

    /// <summary>The indices of the fruits on the tray, in order.</summary>
    static List<int> Fruits()
    {
        // A fruit counts as on the tray while its object is active; 27 covers three blocks of 9
        // indices.
        return Enumerable.Range(0, 27).Where(i => Host.Find("Ball " + i).activeInHierarchy).ToList();
    }

    static void Throw(int fruit, string target)
    {
        // A basket throw touches the cylinder before the basket itself; a floor throw sends only
        // one hit.
        if (target != "Floor")
            Play.Do("hit \"Ball " + fruit + "\" \"" + target + "/Cylinder\"");
        Play.Do("hit \"Ball " + fruit + "\" " + target);
    }

    static int Stars { get { return Object.FindObjectOfType<CommonGameGUI>().stars.Star; } }

    static bool Alive(string fx) { return Play.Get<ParticleSystem>("FX/" + fx).IsAlive(false); }

    /// <summary>Degrees the disk turns about its up axis in a second; positive is clockwise.</summary>
    static float Turn()
    {
        float from = Play.Get<Transform>("Disk").eulerAngles.y;
        Play.Do("wait 1");
        // Going from 355 to 5 degrees gives (5 - 355 + 540) % 360 - 180 = 10, so the wrap at 360
        // still yields a small signed turn.
        return (Play.Get<Transform>("Disk").eulerAngles.y - from + 540) % 360 - 180;
    }

    [Fact]
    public void ARedFruitInABasketScoresAndFiveFruitsCompleteTheRound()
    {
        Launch();
        List<int> fruits = Fruits();
        Assert.Equal(5, fruits.Count);
        Assert.All(fruits, i => Assert.InRange(i, 0, 5));
        // Round 1 has five fruits indexed 0 to 5, and the disk turns 10 degrees a second, within
        // 1.
        Assert.Equal(10f, Turn(), 1);

        Throw(fruits[0], "D_basket001");
        Assert.True(Alive("BasketFX0"));
        // One fruit in a basket gives one star; the four floor throws add none and end the round
        // with the report shown.
        Play.Do("wait 1");
        Assert.Equal(1, Stars);
        foreach (int fruit in fruits.Skip(1))
        {
            Throw(fruit, "Floor");
            Play.Do("wait 0.5");
        }
        Assert.Equal(1, Stars);
        Assert.Equal(ISTATE.GAMEOVER, MiniGameInterface.Instance.GameState);
        Assert.NotNull(GameObject.Find("RoundCompleteUI"));

        Play.Do("tap BtnNext", "wait 2");
        // Next after a starred round goes to round 2, whose fruits are 9 to 14 and whose disk
        // angle is 9.
        Assert.Equal(2, PT_GameManager.Instance.MiRound);
        Assert.All(Fruits(), i => Assert.InRange(i, 9, 14));
        Assert.Equal(9f, Play.Get<PT_DiskRotation>("Disk").mfAngle);
        Assert.Equal(0, Stars);

        // By the basket's catch chance a fruit coming in is slowed to 1% or sped up by 5%.
        string ball = "Ball " + Fruits()[0];
        string entry = "\"" + ball + "\" D_basket003/Cylinder";
        Rigidbody body = Host.Find(ball).GetComponent<Rigidbody>();
        var speeds = new HashSet<float>();
        for (int i = 0; i < 8; i++)
        {
            body.velocity = Vector3.forward * 5;
            Play.Do("hit " + entry, "leave " + entry);
            // Rounding to two places keeps float noise from splitting the set, and the equality
            // requires both outcomes within the eight entries.
            speeds.Add((float)System.Math.Round(body.velocity.z, 2));
        }
        Assert.Equal(new HashSet<float> { 0.05f, 5.25f }, speeds);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ARoundWithoutAStarIsLostAndReplayed()
    {
        var log = Launch();
        foreach (int fruit in Fruits())
        {
            Throw(fruit, "Floor");
            Play.Do("wait 0.5");
        }
        // Floor throws start neither effect, and the round with no star is replayed as round 1
        // with five fruits below 6.
        Assert.False(Alive("BasketFX0") || Alive("FailFX0"));
        Assert.Contains("Voice plays TryAgain", log.ToString());
        Play.Do("tap BtnNext", "wait 2");
        Assert.Equal(1, PT_GameManager.Instance.MiRound);
        Assert.Equal(5, Fruits().Count(i => i < 6));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RoundsOneToThreeTakeTheirColourInEveryBasket()
    {
        Launch();
        string[] colours = { "Red", "Yellow", "Green" };
        for (int round = 1; round <= 3; round++)
        {
            List<int> fruits = Fruits();
            // Round r uses fruits 9(r-1) to 9(r-1)+5, for example 18 to 23 in round 3, and every
            // basket shows that round's colour.
            Assert.All(fruits, i => Assert.InRange(i, 9 * (round - 1), 9 * (round - 1) + 5));
            Assert.All(Baskets, b => Assert.Equal("Basket" + colours[round - 1], Play.Get<MeshFilter>(b).mesh.name));
            for (int k = 0; k < fruits.Count; k++)
            {
                // k % 3 cycles through the three baskets, and every throw adds a star.
                Throw(fruits[k], Baskets[k % 3]);
                Assert.True(Alive("BasketFX" + k % 3));
                Play.Do("wait 1");
                Assert.Equal(k + 1, Stars);
            }
            Play.Do("tap BtnNext", "wait 2");
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RoundsFourToSixTieColoursToBasketsAndRoundFiveReverses()
    {
        Launch();
        for (int i = 0; i < 3; i++)
        {
            // Three calls a second apart bring the game to round 4, where the loop below starts.
            MiniGameInterface.Instance.InitNextRound(1);
            Play.Do("wait 1");
        }
        // The first basket each round starts from, so every round has matches and misses.
        int[] offsets = { 2, 1, 1 };
        for (int round = 4; round <= 6; round++)
        {
            if (round == 5)
                Assert.True(Turn() > 0);
            List<int> fruits = Fruits();
            for (int k = 0; k < fruits.Count; k++)
            {
                // In round 4, fruit k = 0 goes to basket (0 + 2) % 3 = 2, which is D_basket004.
                int basket = (k + offsets[round - 4]) % 3;
                // A yellow fruit, index 9 to 17, has Allowed[0][1] = 4 in round 4, bit 2, so it
                // matches only basket 2.
                bool match = (Allowed[round - 4][fruits[k] / 9] & (1 << basket)) != 0;
                int stars = Stars;
                Throw(fruits[k], Baskets[basket]);
                Assert.Equal(match, Alive("BasketFX" + basket));
                Assert.Equal(!match, Alive("FailFX" + basket));
                Play.Do("wait 1");
                Assert.Equal(stars + (match ? 1 : 0), Stars);
            }
            if (round == 5)
            {
                Play.Do("wait 3.5");
                // After 3.5 s more the turn is negative, so the disk has reversed.
                Assert.True(Turn() < 0);
            }
            Play.Do("tap BtnNext", "wait 1");
        }
        Assert.Empty(Host.Errors);
    }
}
