/// <summary>
/// Small number helpers shared by the scroll scripts.
/// </summary>
public static class CustomFunctions
{
    /// <summary>
    /// 1 for a positive value, -1 for a negative one and 0 for zero.
    /// </summary>
    public static float getSign(float pValue)
    {
        if (pValue > 0)
            return 1;
        if (pValue < 0)
            return -1;
        return 0;
    }

    /// <summary>
    /// True when the value lies between min and max, both included.
    /// </summary>
    public static bool InRange(float pValue, float pMin, float pMax)
    {
        return pValue >= pMin && pValue <= pMax;
    }
}
