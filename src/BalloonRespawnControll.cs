/*
 * Tracks which of five balloon slots have been used and refills them one at a time with a queued
 * sprite. UpdateBallonInfo marks a slot used, AddToQueue stores sprite indices, and
 * OnBallonRecreation restores one slot and its balloon. Start must run before the others, since it
 * builds the slot array.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BalloonRespawnControll : MonoBehaviour 
{
	[SerializeField]
	private Image[] _ObjBallonTransform;

	public int _BalloonHolderIndex;
	[SerializeField]
	private IEBalloon[] BallonRef;
	[SerializeField]
	private List<Sprite> Ballons = new List<Sprite>();

	[SerializeField]
	private Queue<int> balloonQueue = new Queue<int>();

	[SerializeField]
	private bool[] isBallonAvilable;

	void Start()
	{
		isBallonAvilable = new bool[5];
		for(int i = 0; i < isBallonAvilable.Length; i++)
		{
			isBallonAvilable[i] = true;
		}
	}

	public void OnBallonRecreation()
	{
		// Scans downward, so with slots 1 and 3 used, slot 3 is refilled first; Dequeue throws on
		// an empty queue.
		for(int i = isBallonAvilable.Length-1; i >= 0; i--)
		{
			if(!isBallonAvilable[i])
			{
				BallonRef[i].OnBallonRecreation();
                // change ballon
                // assign queueValue
                _ObjBallonTransform[i].sprite = Ballons[GetBallonIndexToRecreate()];
				isBallonAvilable[i] = true;
				break;
			}
		}
	}

	public void UpdateBallonInfo(int index)
	{
		if(index >= isBallonAvilable.Length || index < 0)
			return;
		isBallonAvilable[index] = false;
	}

	public void AddToQueue(int index)
    {
        balloonQueue.Enqueue(index);
    }

    public  int GetBallonIndexToRecreate()
    {
        return balloonQueue.Dequeue();
    }
}
