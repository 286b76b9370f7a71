using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hub screen, CarnivalAreaGUI: the three booth buttons and their doors, the chest, the sound toggle,
/// the hold-to-unlock and rate buttons, the exit button, and the scenery on its canvas.
/// </summary>
public static class Hub
{
    public static GameObject Screen()
    {
        GameObject canvas;
        CarnivalAreaGUI hub = Make.Screen<CarnivalAreaGUI>("CarnivalAreaGUI", eSCREENTYPE.MENU, out canvas);
        Make.Button(canvas, "btnPyramidToss", new Vector3(-3, 0, 0));
        Make.Button(canvas, "btnBasketball", new Vector3(0, 0, 0));
        Make.Button(canvas, "btnBushelBasket", new Vector3(3, 0, 0));
        Make.Button(canvas, "BtnExit", new Vector3(-4, 3, 0));
        Make.Set(hub, "_DoorTransform", new[]
        {
            Make.Node(canvas, "Door0", new Vector3(-3, 0, 5)).transform,
            Make.Node(canvas, "Door1", new Vector3(0, 0, 5)).transform,
            Make.Node(canvas, "Door2", new Vector3(3, 0, 5)).transform,
        });
        Make.Set(hub, "btTreasureChest", Make.Button(canvas, "BtnShop", new Vector3(4, 3, 0)));
        GameObject sound = Make.Node(canvas, "BtnSound", new Vector3(4, -3, 0));
        Make.Add<Image>(sound);
        Make.Set(hub, "btnSound", Make.Add<Toggle>(sound));
        Make.Set(hub, "UnlockBtn", HoldButton(canvas, "UnlockBtn", new Vector3(-4, -3, 0)));
        HoldButton(canvas, "BtnRateMe", new Vector3(-2, -3, 0));
        Make.Set(hub, "FadeInStuffie", Stuffie.ChestEffect());
        Make.Set(hub, "FadeIn", Games.FadeIn());
        Scenery.AddTo(hub, canvas);
        return hub.gameObject;
    }

    /// <summary>A button held for 3 s; its hidden child "UnlockInfo" holds the countdown Text "Info".</summary>
    static GameObject HoldButton(GameObject canvas, string name, Vector3 position)
    {
        GameObject button = Make.Button(canvas, name, position).gameObject;
        GameObject info = Make.Node(button, "UnlockInfo");
        Make.Add<Text>(Make.Node(info, "Info"));
        info.SetActive(false);
        return button;
    }
}
