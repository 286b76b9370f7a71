using UnityEngine;

/// <summary>
/// The platform requests: the handler in the boot scene and the sales screens.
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
        return new GameObject[0];
    }
}
