/*
 * Slides a wide UI element horizontally inside a canvas and keeps a scrollbar roughly in step.
 * Start sets symmetric x bounds from the width difference between this element and the canvas. In
 * auto mode it places the element at the left bound and, after one second, lets Update move it
 * toward the right bound. Update moves toward posFinal while flgScroll is set. CheckStop,
 * repeating every 0.1 s, clears the flag once x passes a bound. Pointer down stops movement;
 * pointer up sets a new target from the drag delta.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollSlide : MonoBehaviour,IPointerUpHandler,IPointerDownHandler,IDragHandler
{
    private RectTransform rectTransform;

    private struct structMinMax
    {
        public float min;
        public float max;
    };

    public UnityEngine.UI.Scrollbar scrollbar;
    [SerializeField]
    private GameObject canvas;

    [SerializeField]
    private float Sensitivity = 1f;

    private enum eAxis
    {
        Xaxis,
        YAxis,
    }

    [SerializeField]
    private eAxis Axis;

    [SerializeField]
    private bool OnlyAutoScroll;

    private RectTransform canvasRectTransform;
    private Canvas refCanvas;
    public Vector2 ReferenceResolution;

    private structMinMax Ybounds;
    private structMinMax Xbounds;
    private float ScrollSpeed;
    private bool flgScroll;

    private Vector3 postemp;
    private Vector3 posFinal;
    private float scrollvalue;

    // Use this for initialization
    void Start ()
    {
        rectTransform = GetComponent<RectTransform>();
        canvasRectTransform = canvas.GetComponent<RectTransform>();
        refCanvas = canvas.GetComponent<Canvas>();
        postemp = Vector3.zero;

        var max = GetBounds(eAxis.Xaxis);
         
        Xbounds.min = -max;
        Xbounds.max = max;
        // In non-auto mode the flag starts set while posFinal is still zero, so Update moves the
        // element toward the local origin until a pointer release sets a target.
        flgScroll = true;
        // At this speed, auto mode travels 300*Sensitivity units per second toward the right
        // bound.
        ScrollSpeed = 300f;

        if(OnlyAutoScroll)
        {
            var temp = rectTransform.localPosition;
            temp.x = -max;

            posFinal = rectTransform.localPosition;
            posFinal.x = max;

            flgScroll = false;
            // AutoScroll only sets flgScroll after 1 s; until then the element sits at -max.
            Invoke("AutoScroll", 1f);
            rectTransform.localPosition = temp;

        } 
        scrollvalue = scrollbar.value; 
        InvokeRepeating("CheckStop", 0.2f, 0.1f);

        
    }

    void AutoScroll()
    {
        flgScroll = true;
    }
    // Update is called once per frame
    void Update ()
    {
           if (flgScroll)
           {        
                   rectTransform.localPosition = Vector3.MoveTowards(rectTransform.localPosition, posFinal, Sensitivity * Mathf.Abs(ScrollSpeed) * Time.deltaTime);
                // The scrollbar moves Sensitivity per second in the direction of ScrollSpeed's
                // sign, whatever the distance left, and is clamped to 0..1.
                scrollvalue += CustomFunctions.getSign(ScrollSpeed) *Sensitivity* Time.deltaTime;
                scrollvalue = Mathf.Clamp(scrollvalue, 0, 1);
                scrollbar.value = scrollvalue;
        }

    }

    public void OnScroll(Vector2 vectorScroll)
    {
        

        scrollbar.value = (vectorScroll.x) ;
        
    }

    void CheckStop()
    {
        postemp = (rectTransform.localPosition);

        // Only flgScroll changes here; the clamped postemp is never written back to the element.
        // The right bound trips only strictly past max, the left one already at min.
        if (postemp.x > Xbounds.max)
        { postemp.x = Xbounds.max; flgScroll = false;}

        if(postemp.x <= Xbounds.min)
        { postemp.x = Xbounds.min; flgScroll = false; }
         // In auto mode the first check cancels the repeating check and switches auto mode off
         // permanently; the pending AutoScroll still runs.
         if(!flgScroll&&OnlyAutoScroll)
        {CancelInvoke("CheckStop"); OnlyAutoScroll = false; flgScroll = false;}
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Release aims three times the last pointer delta ahead. A delta of 20 gives a target 60
        // units right, reached at 60*Sensitivity units per second.
        ScrollSpeed = (eventData.delta.x * 3);
        posFinal = rectTransform.localPosition;
        posFinal.x += (ScrollSpeed);
        flgScroll = true;

    }

    public void OnPointerDown(PointerEventData eventData)
    {
         // Pressing halts Update's movement until the next release.
         ScrollSpeed = (eventData.delta.x * 1);
                flgScroll = false;
    }

    /// <summary>
    /// Returns the absolute half-difference between the element's scaled width and the canvas
    /// width. For example, 2000 wide at scale 1 in a 1280 canvas gives 360. A canvas width of 0
    /// falls back to ReferenceResolution.x.
    /// </summary>
    float GetBounds(eAxis argAxis)
    {
        float ReferenceReso = 0,CanvasReso = 0 ,ThisScaledWidth= 0;
        float distance = 0;

        CanvasReso= canvasRectTransform.rect.width ;
        ReferenceReso= ReferenceResolution.x;

        if(CanvasReso == 0)
        {
            CanvasReso = ReferenceReso;
        }

        ThisScaledWidth = (rectTransform.rect.width*rectTransform.localScale.x);

       distance = ((ThisScaledWidth / 2)- (CanvasReso / 2));
        distance = Mathf.Abs(distance);
        return distance;
    }

    public void OnDrag(PointerEventData eventData)
    {
        
        
    }

    /// <summary>
    /// Converts a screen point to canvas-local coordinates clamped to the canvas rect. Overlay and
    /// camera-less canvases use the point directly with range 0..size. Otherwise a camera ray is
    /// cast onto the canvas plane and the range comes from the pivot: pivot 0.5 on 1280x720 gives
    /// -640..640 by -360..360.
    /// </summary>
    Vector3 ScreenToCanvas(Vector3 screenPosition)
    {
        var canvasSize = canvasRectTransform.sizeDelta;

        Vector3 canvasPosition;
        Vector2 minPosition;
        Vector2 maxPosition;

        if (refCanvas.renderMode == RenderMode.ScreenSpaceOverlay ||
            (refCanvas.renderMode == RenderMode.ScreenSpaceCamera && refCanvas.worldCamera == null))
        {
            canvasPosition = screenPosition;

            minPosition = Vector2.zero;
            maxPosition = canvasSize;
        }
        else
        {
            var ray = refCanvas.worldCamera.ScreenPointToRay(screenPosition);
            var plane = new Plane(canvasRectTransform.forward, canvasRectTransform.position);

            float distance;

            if (!plane.Raycast(ray, out distance))
            {
                // Reached when the ray runs parallel to the canvas plane or points away from it.
                throw new System.Exception("Is it practically possible?");
            }

            var worldPosition = ray.origin + ray.direction * distance;

            canvasPosition = canvasRectTransform.InverseTransformPoint(worldPosition);

            minPosition = -Vector2.Scale(canvasSize, canvasRectTransform.pivot);
            maxPosition = Vector2.Scale(canvasSize, Vector2.one - canvasRectTransform.pivot);
        }

        canvasPosition.x = Mathf.Clamp(canvasPosition.x, minPosition.x, maxPosition.x);
        canvasPosition.y = Mathf.Clamp(canvasPosition.y, minPosition.y, maxPosition.y);

        return canvasPosition;
    }
}
