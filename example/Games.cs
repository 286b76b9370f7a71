using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The booth games: the game manager with each game's root template, the in-game screen CommonGameGUI,
/// the round report RoundCompleteUI, and the fade the hub plays when a game launches.
/// </summary>
public static class Games
{
    public static GameObject Manager()
    {
        GameObject go = Make.Node((Transform)null, "MiniGameManager");
        // Indexed by MinigameNames: the basketball and quiz games are not part of this code.
        Make.Set(Make.Add<MiniGameManager>(go), "pfGames", new[] { null, PyramidToss.Root(), TubsofFun.Root(), null });
        return go;
    }

    public static GameObject[] Screens()
    {
        return new[] { InGame(), RoundComplete() };
    }

    /// <summary>The launch fade: it fades up, drops its star and removes itself.</summary>
    public static GameObject FadeIn()
    {
        GameObject go = Menu.Transition();
        go.name = "FadeIn";
        return go;
    }

    static GameObject InGame()
    {
        GameObject canvas;
        CommonGameGUI screen = Make.Screen<CommonGameGUI>("CommonGameGUI", eSCREENTYPE.MENU, out canvas);
        GameObject stars = Make.Node(canvas, "Stars");
        screen.stars = Make.Add<StarRating>(stars);
        var starImages = new GameObject[5];
        for (int i = 0; i < starImages.Length; i++)
            starImages[i] = Make.Image(stars, "Star" + i).gameObject;
        Make.Set(screen.stars, "goStars", starImages);
        var curtains = new GameObject[6];
        for (int i = 0; i < curtains.Length; i++)
        {
            curtains[i] = Make.Image(canvas, "Curtain" + i).gameObject;
            curtains[i].SetActive(false);
        }
        Make.Set(screen, "GoCurtain", curtains);
        Make.Button(canvas, "BtnShop");
        Make.Button(canvas, "BtnExit");
        return screen.gameObject;
    }

    static GameObject RoundComplete()
    {
        GameObject canvas;
        RoundCompleteUI screen = Make.Screen<RoundCompleteUI>("RoundCompleteUI", eSCREENTYPE.POPUP, out canvas);
        Make.Set(screen, "spNext", Make.Sprite("Next"));
        Make.Set(screen, "spRetry", Make.Sprite("Retry"));
        Make.Set(screen, "btnNext", Make.Button(canvas, "BtnNext").GetComponent<Image>());
        Make.Set(screen, "btTreasureChest", Make.Button(canvas, "BtnTreasure"));
        Make.Button(canvas, "BtnExit");
        Make.Set(screen, "FadeInoutStuffie", Stuffie.ChestEffect());
        var info = new GameObject[7];
        for (int i = 0; i < info.Length; i++)
        {
            info[i] = Make.Node(canvas, "RoundInfo" + i);
            info[i].SetActive(false);
        }
        Make.Set(screen, "_RoundInfo", info);
        return screen.gameObject;
    }
}
