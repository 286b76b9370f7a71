using UnityEngine;

/// <summary>
/// The Pyramid Toss root: the can game's manager, level, cans, balls and input.
/// </summary>
public static class PyramidToss
{
    public static GameObject Root()
    {
        return null;
    }
}
