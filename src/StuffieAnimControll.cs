/*
 * Repeatedly picks a random entry of the shared StuffieOnScreen list that lies horizontally
 * between LeftRefPos and RightRefPos. It plays that entry's AnimationWithCurves for two seconds,
 * resets its rotation and schedules the next pass three seconds later. StuffieUI fills the static
 * list and sets StuffieRunning while the user holds a stuffie, which suspends the cycle until
 * StuffieUICallBack restarts it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StuffieAnimControll : MonoBehaviour {

    public static List<GameObject> StuffieOnScreen = new List<GameObject>();

    [SerializeField] private Transform LeftRefPos;

    [SerializeField] private Transform RightRefPos;

    public  static bool StuffieRunning = false;

    private Quaternion InitRotation;

    private int mIRandom;

    List<GameObject> StuffieInView = new List<GameObject>();

	void Start () 
    {
        StuffieOnScreen.Clear();
        InitRotation = Quaternion.Euler(Vector3.zero);
        mIRandom = 0;
        Invoke("StuffieAnim", 4);
	}

    public void StuffieUICallBack()
    {
        Invoke("StuffieAnim", 3);
    }
	
    public void StuffieAnim()
    {
        // Clears pending invokes so that only one scheduled pass exists. While StuffieRunning is
        // set, the cycle stops and waits for StuffieUICallBack, and an empty list ends it with no
        // retry.
        CancelInvoke();
        if (StuffieRunning)
            return;
        int Count = StuffieOnScreen.Count;
        if (Count < 1)
            return;
        for (int i = 0; i < StuffieOnScreen.Count; i++)
        {
            if (StuffieOnScreen[i].transform.position.x > LeftRefPos.position.x)
            {
                if (StuffieOnScreen[i].transform.position.x < RightRefPos.transform.position.x)
                {
                    StuffieInView.Add(StuffieOnScreen[i].gameObject);
                }               
            }
        }
        if (StuffieInView.Count < 1)
        {
            Invoke("StuffieAnim", 2);
            return;
        }
        mIRandom = Random.Range(0, StuffieInView.Count);
        StartAnimForStuffie(mIRandom);
    }

    private void StartAnimForStuffie(int pIndex)
    {
        StuffieInView[pIndex].GetComponent<AnimationWithCurves>().Animate();
        StartCoroutine(StopAnimForStuffie(pIndex));
    }

    IEnumerator StopAnimForStuffie(int pIndex)
    {
        yield return new WaitForSeconds(2.0f);
        StuffieInView[pIndex].GetComponent<AnimationWithCurves>().StopAnimating();
        StuffieInView[pIndex].transform.localRotation  = InitRotation;

        // StuffieInView keeps its entries during the two-second wait so pIndex stays valid; it is
        // then emptied for the next scan.
        StuffieInView.Clear();
        Invoke("StuffieAnim", 3);
    }

}
