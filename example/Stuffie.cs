using UnityEngine;

/// <summary>
/// The prize chest: the toy collection and its screen.
/// </summary>
public static class Stuffie
{
    public static GameObject Manager()
    {
        GameObject go = Make.Node((Transform)null, "StuffieManager");
        Make.Add<StuffieManager>(go);
        return go;
    }

    public static GameObject[] Screens()
    {
        return new GameObject[0];
    }

    public static GameObject ChestEffect()
    {
        return Make.Node((Transform)null, "FadeInOutEffect");
    }
}
