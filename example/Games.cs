using UnityEngine;

/// <summary>
/// The booth games: the game manager with each game's root, and the in-game screens.
/// </summary>
public static class Games
{
    public static GameObject Manager()
    {
        GameObject go = Make.Node((Transform)null, "MiniGameManager");
        Make.Add<MiniGameManager>(go);
        return go;
    }

    public static GameObject[] Screens()
    {
        return new GameObject[0];
    }

    public static GameObject FadeIn()
    {
        return Make.Node((Transform)null, "FadeIn");
    }
}
