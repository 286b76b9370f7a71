/*
 * Holds the object's world rotation at its value on enable, reapplying it every 0.5 s while
 * active. A rotating parent can therefore turn it for at most half a second before it snaps back.
 */
using UnityEngine;
using System.Collections;

public class StopRotating : MonoBehaviour {

    private Quaternion mStartRotation;
    private Transform mTransform;
    private Vector3 mStartPos;
    // Use this for initialization
    void OnEnable()
    {
        mTransform = gameObject.GetComponent<Transform>();
        mStartRotation = mTransform.rotation;
        StartCoroutine(StopRotatingWithParent());
    }
    
 
    IEnumerator StopRotatingWithParent()
    {
        while (gameObject.activeInHierarchy)
        {
            mTransform.rotation = mStartRotation;
            yield return new WaitForSeconds(0.5f);
        }
    }
}
