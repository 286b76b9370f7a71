/*
 * Boots the hub with a prefs file that holds a toy collection and a last-opened time, then opens
 * the chest. The tests check the rows, toy sizes and stars, the glow on new toys, the saved visit
 * time and the animation of a held toy. Prefs builds that JSON from short "ID:stars:days" strings
 * measured from a fixed LastOpened. Picture reaches a toy's image inside a row.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The prize chest: the hub's chest opens StuffieUI with the saved toys in their rows, and toys won
/// since the last visit glow for a while.
/// </summary>
public class StuffieTests
{
    /// <summary>
    /// A fixed reference time: toys with negative day offsets predate the last visit, and positive
    /// ones come after it.
    /// </summary>
    static readonly DateTime LastOpened = new DateTime(2024, 4, 1, 10, 0, 0);

    /// <summary>A prefs file with the collection, each toy "ID:stars:days after the last visit".</summary>
    static string Prefs(string cdk, string pt, string mh)
    {
        // For "Lion:5:1" this yields {"ID":"Lion","TS":<LastOpened plus one day>,"Size":5}; an
        // empty string yields "[]", since RemoveEmptyEntries leaves no toys.
        Func<string, string> row = toys => "[" + string.Join(",", toys.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(t =>
        {
            string[] p = t.Split(':');
            string ts = LastOpened.AddDays(int.Parse(p[2])).ToString("G");
            return "{\"ID\":\"" + p[0] + "\",\"TS\":\"" + ts + "\",\"Size\":" + p[1] + "}";
        })) + "]";
        // The collection is a JSON text stored as a string value, so the serializer below escapes
        // its quotes inside the outer object.
        string collection = "{\"CDK\":" + row(cdk) + ",\"PT\":" + row(pt) + ",\"MH\":" + row(mh) + "}";
        // TS and StuffieLastOpened share the "G" format, so both are written alike.
        return JsonSerializer.Serialize(new { StuffieCollection = collection, StuffieLastOpened = LastOpened.ToString("G") });
    }

    static Image Picture(string row, int index = 0)
    {
        // The toy's StuffieRef image within the index-th child of the row.
        return Commands.Find(row).transform.GetChild(index).Find("StuffieRef").GetComponent<Image>();
    }

    [Fact]
    public void ChestShowsTheRowsSizedByStarsAndClosesBackToTheHub()
    {
        var log = Play.ToHub(Prefs("Bear:2:-30 Lion:5:-20", "Duck:3:-10", "Owl:1:-5"));
        // A second tap while the chest grows opens nothing more.
        Play.Do("tap BtnShop", "wait 0.5", "tap BtnShop", "wait 1");
        // During opening the chest button is scaled to 3, and the second tap started no second
        // fade.
        Assert.Equal(Vector3.one * 3, Commands.Find("BtnShop").transform.localScale);
        Assert.NotNull(GameObject.Find("FadeInOutEffect(Clone)"));

        Play.Do("wait 2");
        Assert.Equal(new[] { 2, 1, 1 }, new[] { "RowCDK", "RowPT", "RowMH" }.Select(r => Commands.Find(r).transform.childCount));
        // Lion comes before Bear in the CDK row, the reverse of their order in the prefs.
        foreach (var (row, index, name, stars) in new[] { ("RowCDK", 0, "Lion-CDK", 5), ("RowCDK", 1, "Bear-CDK", 2), ("RowPT", 0, "Duck-PT", 3), ("RowMH", 0, "Owl-MH", 1) })
        {
            Image picture = Picture(row, index);
            Assert.Equal(name, picture.sprite.name);
            Assert.Equal(100 * StuffieManager.Instance.getSizefromStar(stars), picture.rectTransform.sizeDelta.x);
            var starImages = picture.transform.parent.GetComponentsInChildren<Image>().Where(i => i.name.StartsWith("Star"));
            Assert.Equal(stars, starImages.Count(i => i.sprite.name == "YellowStar"));
        }
        RectTransform holder = Play.Get<RectTransform>("StuffieHolder");
        // Width 2 × 198 + 2 × 10 + 200 = 616 for the two CDK toys, and the x position of 308 is
        // half of that.
        Assert.Equal(new Vector2(2 * 198 + 2 * 10 + 200, 0), holder.sizeDelta);
        Assert.Equal(308f, holder.localPosition.x);

        string saved = JsonDocument.Parse(File.ReadAllText(Path.Combine(Path.GetTempPath(), "carnival-test.prefs.json")))
            .RootElement.GetProperty("StuffieLastOpened").GetString();
        // Opening the chest saved the visit time, within a minute of now in UTC.
        Assert.InRange((DateTime.UtcNow - DateTime.Parse(saved)).TotalMinutes, -1, 1);

        // Held, the toy grows to 1.5 times and plays a toy sound every 2 s; let go, it shrinks back.
        Image held = Picture("RowPT");
        var hold = held.GetComponent<AnimalAnimationCntroller>();
        hold.OnPointerEnter(null);
        Play.Do("wait 2.1");
        Assert.Equal(Vector3.one * 1.5f, held.transform.localScale);
        // Two toy sounds were logged in the 2.1 s hold.
        Assert.Equal(2, log.ToString().Split('\n').Count(l => l.Contains("plays sfx6") || l.Contains("plays sfx19")));
        hold.OnPointerExit(null);
        Assert.Equal(Vector3.one, held.transform.localScale);

        Play.Do("tap StuffieUI/Canvas/BtnExit");
        Assert.Null(GameObject.Find("StuffieUI"));
        Assert.Equal(Vector3.one, Commands.Find("BtnShop").transform.localScale);
        Assert.True(Commands.Find("CarnivalAreaGUI/EventSystem").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ToyWonSinceTheLastVisitGlowsUntilTheNextVisit()
    {
        Play.ToHub(Prefs("Bear:2:-1 Lion:5:1", "", ""));
        Play.Do("tap BtnShop", "wait 3.5");
        // Lion is one day after the last visit and so shows its glow sprite; Bear, one day before,
        // does not.
        Assert.Equal("Lion-CDK-glow", Picture("RowCDK", 0).sprite.name);
        Assert.Equal("Bear-CDK", Picture("RowCDK", 1).sprite.name);
        Play.Do("wait 2");
        // Two seconds later the glow has gone back to the plain sprite.
        Assert.Equal("Lion-CDK", Picture("RowCDK", 0).sprite.name);

        // The visit was saved, so on the next one no toy is new.
        Play.Do("tap StuffieUI/Canvas/BtnExit", "tap BtnShop", "wait 3.5");
        Assert.Equal("Lion-CDK", Picture("RowCDK", 0).sprite.name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WithNoSavedCollectionTheChestOpensEmpty()
    {
        Play.ToHub();
        Play.Do("tap BtnShop", "wait 3.5");
        Assert.Equal(0, Commands.Find("RowCDK").transform.childCount + Commands.Find("RowPT").transform.childCount + Commands.Find("RowMH").transform.childCount);
        // With no toys the holder keeps only the fixed 200 width.
        Assert.Equal(new Vector2(200, 0), Play.Get<RectTransform>("StuffieHolder").sizeDelta);
        Assert.Empty(Host.Errors);
    }
}
