/*
 * Spins the object about its own forward axis by 0.25 degrees every 0.1 s while it is active,
 * roughly 2.5 degrees per second.
 */
using UnityEngine;
using System.Collections;

public class RoatateWheel : MonoBehaviour
{

    private Transform mTransform;
    // Use this for initialization
    void OnEnable()
    {
        mTransform = gameObject.GetComponent<Transform>();
        StartCoroutine(StartRotatingWheel());
    }
   

    private IEnumerator StartRotatingWheel()
    {
        // Deactivating the object stops this coroutine; OnEnable starts a fresh one.
        while (gameObject.activeInHierarchy)
        {
            mTransform.RotateAround(mTransform.position, transform.forward, .25f);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
