using UnityEngine;

/// <summary>
/// Curve animation for an object that moves on: its start is not fixed at Awake but taken again
/// from wherever the object is each time UpdateTransform is called.
/// </summary>
public class TransformWithCurves : AnimationWithCurves
{
    public void UpdateTransform()
    {
        CaptureStartValues();
    }
}
