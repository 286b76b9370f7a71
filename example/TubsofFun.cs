using UnityEngine;

/// <summary>
/// The Tubs of Fun root: the basket game's manager, fruits, disk, baskets and input.
/// </summary>
public static class TubsofFun
{
    public static GameObject Root()
    {
        return null;
    }
}
