/*
 * Each end of frame, adds the element's movement since the last frame, divided by 5, to the
 * scrollbar value. The sum is written back to the scrollbar when it lies within 0.02–0.91. Once
 * the scrollbar is at or below 0.02, or at or above 0.91, the element is pinned to the position
 * first recorded at that end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ScrollrectInterface : MonoBehaviour
{
    public UnityEngine.UI.Scrollbar scrollbar;
    [SerializeField]
    private Vector3 curVelocity, lasPos;
    private RectTransform thisRectTransform;
    private Vector3 posZero;
    private Vector3 posOne;

    void Awake ()
    {
        thisRectTransform = GetComponent<RectTransform>();
    }

    void Start()
    {
        lasPos = thisRectTransform.position;
        posZero = Vector3.zero;
        posOne = Vector3.zero;
        StartCoroutine(ScrollUpdate());
    }

   public IEnumerator ScrollUpdate()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();

            // Moving 0.5 units right with the scrollbar at 0.4 gives 0.1 + 0.4 = 0.5.
            curVelocity = (thisRectTransform.position - lasPos) / (5.0f);
            curVelocity.x += (scrollbar.value) ;
            lasPos = thisRectTransform.position;
            
          

            if (CustomFunctions.InRange(curVelocity.x, .02f, .91f))
            {
                scrollbar.value = curVelocity.x;
            }
            if (scrollbar.value <= .02f)
            {
                // Zero means "not yet recorded", so an end position exactly at the origin is taken
                // again each frame.
                if (posZero == Vector3.zero) {
                   
                    posZero = lasPos;
                }
                thisRectTransform.position= posZero;
            }
            else if(scrollbar.value >= .91f)
            {
                if (posOne == Vector3.zero)
                {
                    
                    posOne = lasPos;
                }
                thisRectTransform.position = posOne;
            }
        }
    }
}
