/*
 * Keeps an object looping across the screen. The curve animation starts on enable. When the object
 * leaves a bounds trigger, it is put back at the x of _LeftInitPos and the animation restarts. An
 * object named "Plane" wraps when it leaves the left bounds; any other name wraps when it leaves
 * the right bounds.
 */
using UnityEngine;

public class HotAirBalloonControll : MonoBehaviour
{
    public TransformWithCurves _FwdMovement;
    public Transform _LeftInitPos;
    private float XValue;
    private Vector3 Pos;

    void OnEnable()
    {
        _FwdMovement.UpdateTransform();
        _FwdMovement.Animate();
        Pos = _LeftInitPos.transform.localPosition;
        XValue = Pos.x;
    }

    void OnTriggerExit2D(Collider2D Other)
    {
        if (Other.name.Contains("Left Ball Bounds") && transform.name == "Plane")
        {
            _FwdMovement.StopAnimating();
            Pos = transform.localPosition;
            // Only x is reset; y and z keep their current local values.
            Pos.x = XValue;
            transform.localPosition = Pos;
            _FwdMovement.UpdateTransform();
            _FwdMovement.Animate();
        }

        if (Other.name.Contains("Right Ball Bounds") && transform.name != "Plane")
        {
            _FwdMovement.StopAnimating();
            Pos = transform.localPosition;
            Pos.x = XValue;
            transform.localPosition = Pos;
            _FwdMovement.UpdateTransform();
            _FwdMovement.Animate();
        }
    }
}
