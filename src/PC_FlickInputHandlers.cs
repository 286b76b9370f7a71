/*
 * Reads the left mouse button each frame as a single touch with id 0 and turns press, drag and
 * release into a throw of the assigned object's Rigidbody. A press starts a flick only when its
 * world point lies near the origin. Release, or a drag that grows long enough or lasts over 0.15
 * seconds, runs TouchEndEvent. That method derives direction and force from drag distance or drag
 * speed, depending on _ControType. ApplyForceToObject then aims the object, sets its velocity and
 * switches to thrown, which adds a forward impulse and torque. It acts only in idle, so later
 * flicks wait for Reset or a new assignment.
 */
using UnityEngine;

public class PC_FlickInputHandlers : MonoBehaviour {
	
	//Control Parameter
	public	eFlickParameter	_ControType;
	
	//Flicked Object
	public GameObject mGo_FlickObject;
	private	Transform mT_FlickObj;
	private	Rigidbody mRB_FlickRigidbody;
	
	//Camera Needed for SreenToWorld
	public	Camera _FlickCamera;
	
	//Projectile Angle
	public	float _DefaultPrjectileAngle ;		//For Throw Angle and sword angle
	
	//Sled Flick
	public	float _MaxTouchOffset = 1.0f;		//Max Touch Offfset
	
	/// <summary>
	/// x is the smallest world drag distance that counts as a flick in distance mode; y is the cap
	/// the distance is clamped to.
	/// </summary>
	public Vector2 _FlickDistBounds = new Vector2(1.0f, 3.0f);
	
	/// <summary>
	/// Distance-mode force is this times the clamped distance; a drag of 2.5 gives 5.
	/// </summary>
	public float _FlickSpeedMultiplier = 2.0f;			//Flick Speed Multiple
	
	/// <summary>
	/// Range for the touchspeed-mode force after ApplyForceToObject divides it by 500.
	/// </summary>
	public Vector2 _SpeedBounds = new Vector2(0.0f, 20.0f);
	
	//Flick Parameter
	private Vector3 mvStartTouchPos		= Vector3.zero;
	private Vector3	mvEndTouchPos		= Vector3.zero;
	
	//CDk Can Specific
	public float _ZSpeed = 100.0f;
	
	//Object State - Idle, Thrown
	private	eFlickObjState	mObjState;
	
	/// <summary>
	/// Seconds from the press to the latest move frame; TouchMoveEvent ends the flick early once it
	/// passes 0.15.
	/// </summary>
	private float	TouchDuration;
	
	private float	StartTime;
	
	private float 	EndTime;
	
	//Touch Parameter
	private int		miFingerId = -1;
	private	float	mfTouchBeginSecond;
	
	//Velocity Parameter
	private float 	mf_Force;
	private	bool	mbTouchBegin ;
	
	//Projectile Motion
	Quaternion	mRotation = Quaternion.identity;
	
	////////////////////////////////////////////////////////////////////////////
	private	Vector3	mvZero	{ 
									get	{	return Vector3.zero; }
								}
	////////////////////////////////////////////////////////////////////////////
	
    private void  Awake()
    {
		// Falls back to Camera.main when no camera is set in the inspector.
		if( _FlickCamera == null)
		    _FlickCamera = Camera.main;
			
		//Initialize
		mRotation.eulerAngles = new Vector3(90, 0, 0);
		
	}
	
	/// Sled care about which object it touched, for throwing can it doesn't matter.
	private bool IsTouchNearToBall()
	{
		Vector3	touchpos = _FlickCamera.ScreenToWorldPoint( Input.mousePosition);
		
		Vector3	thispos = mT_FlickObj.localPosition;

		float	dist = Vector3.Distance( touchpos, thispos );
		
		if( dist < 3.5f && dist > 2.10f)
			return true;
		
		return false;
	}
	
    private void OnMouseDown()
	{
		mbTouchBegin = true;
	}

    private void TouchStartEvent(int pFingerId, Vector3 pTouchPos)
    {
        // IsValidInput writes mbTouchBegin itself, so a press outside the zone leaves it false and
        // later moves and releases are ignored.
        if (IsValidInput())
        {
            mbTouchBegin = true;
            miFingerId = pFingerId;
            mfTouchBeginSecond = Time.time;
            mvStartTouchPos = pTouchPos;
            StartTime = Time.time;
        }
    }
	
	private void	TouchEndEvent( int pFingerId, Vector3 pTouchPos)
	{
		// Only the finger that began the touch can end it; clearing the flag and id makes a
		// repeated end call do nothing.
		if( mbTouchBegin && pFingerId == miFingerId)
		{
			mvEndTouchPos 	= pTouchPos;
			mbTouchBegin = false;
			miFingerId = -1;

			// Resolves the transform on demand when the object was set through the public field
			// rather than AssignFlickObject.
			if( mT_FlickObj == null)
			{
				if( mGo_FlickObject == null )	return;
				 
				mT_FlickObj = mGo_FlickObject.transform;
			}
			
			if( _ControType == eFlickParameter.distance)
			{
				//Distance Calculation For flick Object
				Vector3 mvStartWorldPos = _FlickCamera.ScreenToWorldPoint(mvStartTouchPos);
				Vector3 mvEndWorldPos 	= _FlickCamera.ScreenToWorldPoint(mvEndTouchPos);
				
				float 	dist			= Vector3.Distance( mvStartWorldPos, mvEndWorldPos);

				// Screen y grows upward, so a release below the start point is ignored and only
				// upward drags throw.
				if( (mvStartTouchPos.y - mvEndTouchPos.y) > 0)
					return;
					
				if( dist >= _FlickDistBounds.x )
				{
					dist	= Mathf.Clamp(dist, _FlickDistBounds.x, _FlickDistBounds.y);
					
					// Points from the drag start toward its end in screen space; z is set to 1 so
					// the vector always has a positive z part.
					Vector3 mflickdir = -(mvStartTouchPos - mvEndTouchPos).normalized;
					
					mflickdir.z = 1;
					
					mf_Force = _FlickSpeedMultiplier * dist ;
					
					float back = _DefaultPrjectileAngle;
					
					// Scales the angle by where the distance lies in the bounds: with bounds 1 to
					// 3, a drag of 2 turns a 40 degree default into 20. The saved value is
					// restored afterwards, so only this throw uses the scaled angle.
					_DefaultPrjectileAngle	= _DefaultPrjectileAngle * (dist - _FlickDistBounds.x) / (_FlickDistBounds.y - _FlickDistBounds.x);
					
					ApplyForceToObject(mflickdir, mf_Force);
					
					_DefaultPrjectileAngle  = back;
				}
			}
			else if( _ControType == eFlickParameter.touchspeed)
			{
				//Velocity Calculation
				Vector3 mflickdir = -(mvStartTouchPos - mvEndTouchPos).normalized;
				
				mflickdir.z = 1;
				
				// Pixels per second of the drag. A 600 pixel drag over 0.3 seconds gives 2000,
				// which ApplyForceToObject turns into 4.
				mf_Force = (Vector3.Distance(mvStartTouchPos, mvEndTouchPos)) / (Time.time - mfTouchBeginSecond);

				ApplyForceToObject(mflickdir, mf_Force);
			}
		}
	}
	
	private void	TouchMoveEvent( int pFingerId, Vector3 pTouchPos)
	{
		
		// Measured on every call, before checking that a touch is active.
		EndTime = Time.time;
		
		TouchDuration = EndTime - StartTime;
		if( mbTouchBegin)
		{
			if( mT_FlickObj == null)
			{
				if( mGo_FlickObject == null )	return;
				
				mT_FlickObj = mGo_FlickObject.transform;
			}
			if( pFingerId == miFingerId)
			{
				//Distance Calculation
				Vector3 mvStartWorldPos = _FlickCamera.ScreenToWorldPoint(mvStartTouchPos);
				
				Vector3 mvEndWorldPos 	= _FlickCamera.ScreenToWorldPoint(pTouchPos);
				
				// Only the vertical world distance counts here, while release in distance mode
				// uses the full distance.
				float dist = Mathf.Abs(mvStartWorldPos.y - mvEndWorldPos.y);
				
				//Velocity for projectile
				mf_Force	=  _FlickSpeedMultiplier * dist;
				
				
				
				// Ends the touch early once the drag reaches the upper distance bound or 0.15
				// seconds have passed, so the throw fires without waiting for release.
				if( dist >= _FlickDistBounds.y || TouchDuration > 0.150f)
				{
					//Terminate Force and Execute Flick Motion
				TouchEndEvent( pFingerId, pTouchPos);
				}
			}
		}
	}

    private bool IsValidInput()
    {
        Vector3 vworldpos = _FlickCamera.ScreenToWorldPoint(Input.mousePosition);
        // With z fixed at -0.5, the distance to the origin stays under 1.5 only when the x and y
        // offset is under about 1.41 units.
        vworldpos.z = -0.5f;

        float m_tdist = Vector3.Distance(vworldpos, Vector3.zero);

        mbTouchBegin = false;
        if (m_tdist < 1.5f)
        {
            mbTouchBegin = true;
        }

        return mbTouchBegin;
    }

    private void UserInput()
    {
        // The mouse uses id 0 for start, move and end alike.
        int iTouchId = 0; //For mouse

        if (Input.GetMouseButtonDown(0))
        {
            TouchStartEvent(iTouchId, Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            TouchEndEvent(iTouchId, Input.mousePosition);
        }
        else if (mbTouchBegin)
        {
            TouchMoveEvent(iTouchId, Input.mousePosition);
        }
    }
	
    private void Update()
    {

        UserInput();
    }

    private void SetObjState(eFlickObjState pFlickObjState)
    {
        mObjState = pFlickObjState;
        switch( mObjState)
        {
            case eFlickObjState.idle:
            {
                
                break;
            }
            case eFlickObjState.thrown:
            {
                Cdkzspeed();
                break;
            }
        }
    }
	
	//Properties
	/// Assign Flick Object
	public	GameObject	AssignFlickObject
	{
		set	{
				// A null value clears only mGo_FlickObject and the state; the force is zeroed in
				// both cases.
				if(value != null)
				{
					mGo_FlickObject			=	value;
					mT_FlickObj				=	mGo_FlickObject.transform;
					mRB_FlickRigidbody 		= 	mGo_FlickObject.GetComponent<Rigidbody>();
					SetObjState( eFlickObjState.idle);
				}
				else
				{
					//Reset Everything
					mGo_FlickObject		=		null;
					mObjState			=		eFlickObjState.idle;
				}
				mf_Force					= 		0 ; 				//We have to reset motion force everytime
			}
	}

    public eFlickObjState ObjState
    {
        get
        {
            return mObjState;
        }
    
    }
	
	//Get Velocity of the after flick
	public	float	GetForce
	{
		get	{	return mf_Force;	}
	}
	
	public Vector3	GetDirection
	{
		// World euler angles of the object, or zero before any object is known.
		get	{	return (mT_FlickObj != null) ? mT_FlickObj.eulerAngles : Vector3.zero;	}
	}
	
	public eFlickObjState GetFlickState
	{
		get	{	return mObjState;	}
	}

    /// Apply Force to Object
    private void ApplyForceToObject(Vector3 pDirection, float pForce)
    {
		//Controller can change object only in idle state

        if (mObjState == eFlickObjState.idle)
        {
            // The Rigidbody is fetched on first use when the object was not assigned through
            // AssignFlickObject.
            if (mRB_FlickRigidbody == null)
            {
                if (mGo_FlickObject == null) return;
				
                mRB_FlickRigidbody = mGo_FlickObject.GetComponent<Rigidbody>();
            }
			
            // The normalized object-to-camera vector is subtracted from the flick direction so the
            // throw leans away from the camera; z is then forced to 1.
            Vector3 mCamPosition = _FlickCamera.transform.position - mT_FlickObj.position;

            mCamPosition = mCamPosition.normalized;
			
			Vector3 mvdir = pDirection;
			
			mvdir = mvdir - mCamPosition;
			
			mvdir.z = 1;
			
			if( _ControType == eFlickParameter.touchspeed)
			{
			// 2000 becomes 4 here, which lies inside the default 0 to 20 bounds.
			pForce	/= 500;						//For Dividing the accelration
			pForce	= Mathf.Clamp(pForce, _SpeedBounds.x, _SpeedBounds.y);
			}
			
			mT_FlickObj.forward = mvdir;
			
			// A negative x rotation pitches the forward axis upward by the projectile angle.
			mT_FlickObj.eulerAngles += new Vector3(-_DefaultPrjectileAngle, 0 ,0);

            // The body must be non-kinematic for the velocity set below to move it.
            mRB_FlickRigidbody.isKinematic = false;



            mRB_FlickRigidbody.velocity = mT_FlickObj.forward * pForce;

            // Entering thrown runs Cdkzspeed, and any later flick is skipped until the state
            // returns to idle.
            SetObjState(eFlickObjState.thrown);

            mf_Force = 0;		//Because we didn't need this anymore, object state says directly thrown so no need to bother
        }
    }
	
	/// <summary>
	/// Returns to idle so the next flick can throw; the object's Rigidbody and transform are left
	/// as they are.
	/// </summary>
	public	void	Reset()
	{
        mObjState = eFlickObjState.idle;
        mvStartTouchPos = Vector3.zero;
        mvEndTouchPos = Vector3.zero;
        mfTouchBeginSecond = 0;
        mf_Force = 0;
        miFingerId = -1;
        mbTouchBegin = false;
        mRotation = Quaternion.identity;
	}
  
    private void Cdkzspeed()
    {
		// The impulse follows this component's forward axis, not the thrown object's, scaled by
		// _ZSpeed; the torque uses this component's up axis.
		mT_FlickObj.GetComponent<Rigidbody>().AddForce(transform.forward *_ZSpeed, ForceMode.Impulse);
		
		mT_FlickObj.GetComponent<Rigidbody>().AddTorque(transform.up , ForceMode.Impulse);
    }

}
