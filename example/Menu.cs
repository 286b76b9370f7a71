using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The splash screens: MenuGUI with its sprite animation and launch transition, and MenuGUITest with its
/// scaling title.
/// </summary>
public static class Menu
{
    public static GameObject Screen()
    {
        GameObject canvas;
        MenuGUI menu = Make.Screen<MenuGUI>("MenuGUI", eSCREENTYPE.MENU, out canvas);
        Make.Set(menu, "_FadeInOutTransition", Transition());
        Parts(menu, canvas, 6);
        return menu.gameObject;
    }

    public static GameObject TestScreen()
    {
        GameObject canvas;
        MenuGUITest menu = Make.Screen<MenuGUITest>("MenuGUITest", eSCREENTYPE.MENU, out canvas);
        menu._SkyImage = Make.Image(canvas, "Sky");
        Parts(menu, canvas, 45);
        return menu.gameObject;
    }

    static void Parts(BaseGUI menu, GameObject canvas, int frames)
    {
        Make.Set(menu, "_SplashImage", Make.Image(canvas, "Splash"));
        Make.Set(menu, "_SpriteAnimImage", Make.Image(canvas, "SpriteAnim"));
        Make.Set(menu, "_carnivalCraze", Make.Image(canvas, "Title"));
        Make.Set(menu, "_AnimateSprites", Make.Sprites("intro", frames));
    }

    /// <summary>The launch transition: a GUITexture that fades up, then drops its star and removes itself.</summary>
    public static GameObject Transition()
    {
        GameObject go = Make.Node((Transform)null, "FadeInOutEffect");
        GUITexture texture = Make.Add<GUITexture>(go);
        texture.color = new Color(1, 1, 1, 0);
        FadeInOutLaunch fade = Make.Add<FadeInOutLaunch>(go);
        fade._eFadeInOut = FadeInOutLaunch.eFadeInOutInGame.FadeIn;
        Make.Set(fade, "_TrStarFall", Make.Node(go, "Star", new Vector3(0, 100, 95)).transform);
        return go;
    }
}
