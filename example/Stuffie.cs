using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prize chest: the toy collection, its screen StuffieUI, and the glow the chest plays as it opens.
/// </summary>
public static class Stuffie
{
    /// <summary>The toys; each has a normal and a glow sprite per game (MH 0, CDK 1, PT 2).</summary>
    public static readonly string[] Toys = { "Bear", "Lion", "Duck", "Owl" };

    static readonly string[] GameNames = { "MH", "CDK", "PT" };

    public static GameObject Manager()
    {
        GameObject go = Make.Node((Transform)null, "StuffieManager");
        var data = new StuffieData[Toys.Length];
        for (int i = 0; i < Toys.Length; i++)
        {
            data[i] = new StuffieData { _Name = Toys[i], NormalStuffie = new Normal[3], _Glow = new Sprite[3] };
            for (int g = 0; g < 3; g++)
            {
                string name = Toys[i] + "-" + GameNames[g];
                data[i].NormalStuffie[g] = new Normal { StuffieName = name, _Normal = Make.Sprite(name) };
                data[i]._Glow[g] = Make.Sprite(name + "-glow");
            }
        }
        Make.Set(Make.Add<StuffieManager>(go), "_Stuffies", data);
        return go;
    }

    public static GameObject[] Screens()
    {
        return new[] { Screen() };
    }

    /// <summary>
    /// StuffieUI. Its canvas is scaled so one local unit is one screen pixel; the scroll holder carries
    /// the rows (CDK, PT, MH) and the hidden toy template; the wiggle markers sit at the screen edges.
    /// </summary>
    static GameObject Screen()
    {
        GameObject canvas;
        StuffieUI screen = Make.Screen<StuffieUI>("StuffieUI", eSCREENTYPE.POPUP, out canvas);
        canvas.transform.localScale = Vector3.one / 76.8f;
        GameObject holder = Make.Node(canvas, "StuffieHolder");
        screen._StuffieElementHolder = holder.GetComponent<RectTransform>();
        Make.Set(screen, "arrGameHeader", new[]
        {
            Make.Node(holder, "RowCDK", new Vector3(0, 220, 0)).transform,
            Make.Node(holder, "RowPT").transform,
            Make.Node(holder, "RowMH", new Vector3(0, -220, 0)).transform,
        });
        Make.Set(screen, "RefButton", Toy(holder, screen));

        GameObject wiggle = Make.Node(canvas, "StuffieAnim");
        StuffieAnimControll anim = Make.Add<StuffieAnimControll>(wiggle);
        Make.Set(anim, "LeftRefPos", Make.Node(wiggle, "LeftRef", new Vector3(-512, 0, 0)).transform);
        Make.Set(anim, "RightRefPos", Make.Node(wiggle, "RightRef", new Vector3(512, 0, 0)).transform);
        Make.Button(canvas, "BtnExit", new Vector3(-450, 330, 0));
        return screen.gameObject;
    }

    /// <summary>The hidden toy template: its picture "StuffieRef" (held to enlarge, wiggles) and five stars.</summary>
    static GameObject Toy(GameObject holder, StuffieUI screen)
    {
        GameObject button = Make.Node(holder, "RefButton");
        Make.Add<LayoutElement>(button).preferredHeight = 100;
        Image picture = Make.Image(button, "StuffieRef");
        AnimationWithCurves shake = Make.Add<AnimationWithCurves>(picture.gameObject);
        Make.Set(shake, "mDuration", 0.5f);
        Make.Set(shake, "mLoop", true);
        Make.Set(shake, "mRotationZCurve", Make.Curve(0, 0, 0.25f, 8, 0.75f, -8, 1, 0));
        Make.Set(Make.Add<AnimalAnimationCntroller>(picture.gameObject), "stuffUI", screen);

        FillStarForStuffie stars = Make.Add<FillStarForStuffie>(button);
        var images = new Image[5];
        for (int i = 0; i < images.Length; i++)
        {
            images[i] = Make.Image(button, "Star" + i, new Vector3(-60 + 30 * i, -90, 0));
            images[i].sprite = Make.Sprite("GreyStar");
        }
        Make.Set(stars, "YellowStar", Make.Sprite("YellowStar"));
        Make.Set(stars, "FiveStar", images);
        Make.Set(stars, "_Stuffie", picture.rectTransform);
        button.SetActive(false);
        return button;
    }

    /// <summary>The glow over the screen as the chest opens: a texture fading up.</summary>
    public static GameObject ChestEffect()
    {
        GameObject go = Make.Node((Transform)null, "FadeInOutEffect");
        Make.Add<GUITexture>(go).color = new Color(1, 1, 1, 0);
        Make.Set(Make.Add<FadeInStuffie>(go), "_eFadeInOut", FadeInStuffie.eFadeInStuffie.FadeIn);
        return go;
    }
}
