/// <summary>
/// How PC_FlickInputHandlers turns a drag into a throw: by its length or by its speed.
/// </summary>
public enum eFlickParameter
{
    distance,
    touchspeed
}

public enum eFlickObjState
{
    idle,
    thrown
}
