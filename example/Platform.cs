using UnityEngine;

/// <summary>
/// The platform requests: the handler in the boot scene and the sales screens, the hub's
/// SalesPitchUI and the in-game shop ShopUI, both run by the SalesPitchUI script.
/// </summary>
public static class Platform
{
    public static GameObject Handler()
    {
        GameObject go = Make.Node((Transform)null, "ExternalInterfaceHandler");
        Make.Add<ExternalInterfaceHandler>(go);
        return go;
    }

    public static GameObject[] Screens()
    {
        return new[] { Sales("SalesPitchUI"), Sales("ShopUI") };
    }

    /// <summary>A sales popup with its buy and close buttons.</summary>
    static GameObject Sales(string name)
    {
        GameObject canvas;
        SalesPitchUI screen = Make.Screen<SalesPitchUI>(name, eSCREENTYPE.POPUP, out canvas);
        Make.Image(canvas, "Pitch");
        Make.Button(canvas, "BuyBtn", new Vector3(0, -2, 0));
        Make.Button(canvas, "CloseBtn", new Vector3(4, 3, 0));
        return screen.gameObject;
    }
}
