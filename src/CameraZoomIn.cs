/*
 * Moves the camera toward a set target while the static _ZoomIn flag is on, and puts it back at
 * its Start position on request.
 */
using UnityEngine;

public class CameraZoomIn : MonoBehaviour 
{
	public static bool _ZoomIn = false;
	Transform mTransform;
	Vector3 InitPos;
	Vector3 mTarget;
	float speed;

	
	 // Use this for initialization
	void Start () 
	{
		mTransform = GetComponent<Transform>();
		InitPos = mTransform.position;
	}
	
	public void SetTargetPos(Transform mtarget, float Speed)
	{
		mTarget = mtarget.position;
		speed = Speed;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!_ZoomIn)
		return;
		if(_ZoomIn)
		{
			// At speed 0.5 this covers half a unit per second and stops on the target.
			mTransform.position = Vector3.MoveTowards(mTransform.position, mTarget, Time.deltaTime * speed);
		}
	}

	public void SetCameraPos()
	{
		mTransform.position = InitPos;
	}
}
