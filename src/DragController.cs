using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sets the EventSystem drag threshold from the screen DPI, so a drag covers about the same
/// physical distance on every device.
/// </summary>
public class DragController : MonoBehaviour
{
    public int dragTH ;
    public int baseTH = 8;
    public int basePPI = 210;

    // Use this for initialization
    void Start()
    {
        // Integer maths: at 420 dpi this gives 8 times 420 divided by 210, which is 16, and
        // doubling makes 32 pixels. When Screen.dpi reports 0, basePPI stands in for it.
        dragTH = this.baseTH * (Screen.dpi > 0 ? (int)Screen.dpi : this.basePPI) / this.basePPI;
        EventSystem mEventSystem = GetComponent<EventSystem>();
        dragTH *= 2;

        if (mEventSystem)
        {
            mEventSystem.pixelDragThreshold = dragTH;
        }
    }
}
