/*
 * Forwards a press on this segment to its PinWheelHandler with the mouse position and
 * inspector-set side.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PinWheelSegment : MonoBehaviour , IPointerDownHandler {

	[SerializeField]
    bool isLeft;
    
	[SerializeField]
	PinWheelHandler	parent;

    public void OnPointerDown (PointerEventData eventData)
    {
		parent.Receive( Input.mousePosition, isLeft );
    }

}
