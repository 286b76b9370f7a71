/*
 * Clicking the object flies it along the next of five named iTween paths while the Animator plays
 * the flapping mode. A click during a flight is ignored. Each click advances _PathIndex, which
 * picks both the path name and the matching hard-coded end point. A coroutine compares the
 * position with that end point once a second, then stops flapping, marks the butterfly stopped and
 * wraps the index after the fifth path so the cycle repeats.
 */
using UnityEngine;
using System.Collections;

public class ButterflyHandler : MonoBehaviour {

	public enum eMovementState
	{
		Stopped = 0,
		Moving
	}
	
	#region Animation State
	[SerializeField]
	private Animator animButterfly;
	#endregion
	
	#region Member Variable
	public  eMovementState  _MovementState;
	
	[SerializeField]
	private float			_Speed = 0.2f;
	
	[SerializeField]
	private int				_PathIndex;
	
	private Transform mtransform;

	private Vector3 mPath1EndPosition = new Vector3(-0.3979797f, -0.157499f, -31.00325f);
	
	private Vector3 mPath2EndPosition = new Vector3(-1.120758f, 0.1857833f, -31.00325f);
	
	private Vector3 mPath3EndPosition = new Vector3(-1.687816f, 0.1025988f, -31.00325f);
	
	private Vector3 mPath4EndPosition = new Vector3(1.529057f, -0.1347445f, -31.00325f);
	
	private Vector3 mPath5EndPosition = new Vector3(-0.4667236f, -0.1132635f, -31.00325f);

	private Vector3 mPointOfTarget = new Vector3(0, 0, 0);
	
	#endregion
		
	void Start()
	{
		this.mtransform = transform;
	}

	void OnMouseDown()
	{
		// Returning early keeps _PathIndex from advancing while a path is still being flown.
		if( _MovementState == eMovementState.Moving)	return;
	
		_MovementState	= eMovementState.Moving;
		
		
		//Start Flapping
		animButterfly.SetInteger("FlapMode", 1);
		
		// From the start value 0 the first click gives 1 and ButterFlyPath1; OnFinishPath sets it
		// back to 0 after path 5.
		_PathIndex ++;
		
		// Any index outside 1 to 5 falls through the switch and keeps this default.
		string	path_Name = "ButterFlyPath1";
		
		switch( _PathIndex )
		{
		case 1: path_Name = "ButterFlyPath1";
				break;
		case 2:	path_Name = "ButterFlyPath2";
				break;
		case 3:	path_Name = "ButterFlyPath3";
				break;
		case 4:	path_Name = "ButterFlyPath4";
				break;
		case 5: path_Name = "ButterFlyPath5";
				break;
		}
				
		iTween.MoveTo( gameObject,
						iTween.Hash(
											"path"			,	iTweenPath.GetPath(path_Name),
											"speed"			,		_Speed,			
											"easetype"		,		iTween.EaseType.easeInOutSine, 
											"orienttopath"	,		true
									)
					);
		
		
		StartCoroutine(CheckPathFinish());
	}
	
	//To Stop, When reached destination
	IEnumerator CheckPathFinish()
	{
		// The first check happens one second after the move starts, and each later pass waits
		// another second.
		yield return new WaitForSeconds(1.0f);
		
		switch(_PathIndex)
		{
		case 1:	mPointOfTarget = mPath1EndPosition;
				break;
		case 2:	mPointOfTarget = mPath2EndPosition;
				break;
		case 3:	mPointOfTarget = mPath3EndPosition;
				break;
		case 4:	mPointOfTarget = mPath4EndPosition;
				break;
		case 5:	mPointOfTarget = mPath5EndPosition;
				break;
		}
		
		// Only x and y are compared, so the z of the end points does not decide arrival.
		if( Mathf.Approximately(mtransform.position.x, mPointOfTarget.x) && Mathf.Approximately(mtransform.position.y, mPointOfTarget.y))
		{
			OnFinishPath();
			yield break;
		}
		
		// Instead of looping, a new coroutine is started for the next check.
		StartCoroutine(CheckPathFinish());
	}
	
	void OnFinishPath()
	{
		StopCoroutine(CheckPathFinish());
		
		_MovementState	= eMovementState.Stopped;
		
		//Stop Flapping
		animButterfly.SetInteger("FlapMode", 0);
		
		// Wrapping here makes the next click compute index 1 again.
		if( _PathIndex == 5)	_PathIndex = 0;
	}
}
