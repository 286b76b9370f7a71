using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hub's scenery and toys.
/// </summary>
public static class Scenery
{
    public static void AddTo(CarnivalAreaGUI hub, GameObject canvas)
    {
        Make.Set(hub, "_Cannon", new[] { Make.Node(canvas, "_Cannon0"), Make.Node(canvas, "_Cannon1") });
        GameObject strip = Make.Node(canvas, "ScrollStrip");
        ScrollrectInterface scroll = Make.Add<ScrollrectInterface>(strip);
        scroll.scrollbar = Make.Add<Scrollbar>(Make.Node(canvas, "Scrollbar"));
        Make.Set(hub, "scrollscript", scroll);
    }
}
