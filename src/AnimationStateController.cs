/// <summary>
/// Holds the speed factor shared by the curve animations: 1 plays them at normal speed, 0.5 at half
/// speed. PinWheelHandler sets it back to 1 on every press.
/// </summary>
public static class AnimationStateController
{
    public static float _TimeScale = 1.0f;
}
