/*
 * Spins a pinwheel on press and release. A press from OnPointerDown, with a random side, or from
 * Receive records the press point and side. It moves idle to Down, or a running spin to append. On
 * release Update stops any spin and starts CurveAnimation, which turns z by the curve value times
 * 720 degrees, with the curve chosen by isDownCurve. Timed Invokes stop the particles and end the
 * rotation; an append spin starts further along the curve and gets shorter timers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class PinWheelHandler : MonoBehaviour, IPointerDownHandler {

	///<summary>
	///PinWheel State
	///<summary>
    private enum states
    {
        idle = 0,
		Down,
		up,
        animate,
        append
    }
    private states wheelstate;
    private Transform myTransform;
	
	/// <summary>
	///Curve
	/// <summary>
    private enum Curve
    {
        UpCurve = 0,
        DownCurve
    }
    private enum SpinType
    {
        SlowStart = 0,
        Speed,
        SlowEnd
    }
    [SerializeField]
    private AnimationCurve UpCurve;
    
    [SerializeField]
    private AnimationCurve DownCurve;
    
    [SerializeField]
    ParticleSystem psOne;
	
	///<summary>
	///Private Var
	///<summary>
    private Vector3 StartRot;
    private Vector3 mouseUpPosition;
    private Vector3 mouseDnPosition;
    private AnimationCurve currentCurve;
	/// <summary>
	/// Combined with the vertical drag direction, this side picks the curve.
	/// </summary>
	private bool flgLeftSideClicked;
    private bool flgAnimate;
    private float mfValue;

    void Start()
    {
        myTransform = gameObject.transform;
        wheelstate = states.idle;
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (wheelstate == states.Down)
            {
                //Stop Pin Wheel
                StopPinWheel();
                wheelstate = states.up;
                mouseUpPosition = Input.mousePosition;
                wheelstate = states.animate;
                // Rotation is added to the angle at release, so each spin continues from where the
                // wheel stopped.
                StartRot = myTransform.localEulerAngles;
                if (isDownCurve())
                    StartCoroutine(CurveAnimation(Curve.DownCurve, SpinType.SlowStart));
                else
                    StartCoroutine(CurveAnimation(Curve.UpCurve, SpinType.SlowStart));
                psOne.Play();
                Invoke("StopParticles", 0.80f);
                // Ends the spin after 2.1 seconds even if the curve has not reached its last key.
                Invoke("StopRotation", 2.10f);
            }
            // The first branch leaves the state at animate, so this branch cannot also run on the
            // same release.
            if (wheelstate == states.append)
            {
                StopPinWheel();
                wheelstate = states.up;
                mouseUpPosition = Input.mousePosition;
                wheelstate = states.animate;
                StartRot = myTransform.localEulerAngles;
                if (isDownCurve())
                    StartCoroutine(CurveAnimation(Curve.DownCurve, SpinType.Speed));
                else
                    StartCoroutine(CurveAnimation(Curve.UpCurve, SpinType.Speed));
                psOne.Play();
                Invoke("StopParticles", 0.20f);
                Invoke("StopRotation", 1.50f);
            }
        }
    }

    #region Macros
    /// <summary>
    /// A left press with an upward drag, or a right press with a downward or zero drag, gives the
    /// down curve; a left press dragged up 50 pixels returns true.
    /// </summary>
    private bool isDownCurve()
    {
        bool flg;
        Vector3 motionVector = (mouseUpPosition - mouseDnPosition);
        if (flgLeftSideClicked)
        {
            flg = false;
            if (motionVector.y > 0)
                flg = true;
        }
        else
        {
            flg = true;
            if (motionVector.y > 0)
                flg = false;
        }
        return flg;
    }
    private void StopPinWheel()
    {
		//Clear Old State
        flgAnimate = false;
        StopAllCoroutines();
        mfValue = 2;
        psOne.Stop();
        // Dropping pending StopParticles and StopRotation calls keeps timers from the previous
        // spin from cutting the new one short.
        CancelInvoke();
    }
    private void StopParticles()
    {
        psOne.Stop();
    }
    private void StopRotation()
    {
        wheelstate = states.idle;
        flgAnimate = false;
        StopAllCoroutines();
    }
    #endregion

    #region Uniform Touch Simulator
    public void OnPointerDown(PointerEventData eventData)
    {
		bool _flgleft = false;
		// The integer overload excludes the upper bound, so temp is 0 or 1 and each side is
		// equally likely.
		int temp = Random.Range(0,2) ;
		if(temp == 0)
			_flgleft = true;
		else
			_flgleft = false;
		
        Receive(Input.mousePosition, _flgleft );
    }
    #endregion
	
	public void Receive(Vector3 pMousePosition, bool flgLeft) {

        mouseDnPosition = pMousePosition;
		
		flgLeftSideClicked	=	flgLeft;
        if (wheelstate == states.idle)
        {
            wheelstate = states.Down;
        }
        // A press during a spin makes the coming release start from a head start on the curve;
        // presses in other states leave the state unchanged.
        if (wheelstate == states.animate)
        {
            wheelstate = states.append;
        }
		// This static scale multiplies the per-frame step in CurveAnimation.
		AnimationStateController._TimeScale = 1;
	}
	
    IEnumerator CurveAnimation(Curve curveType, SpinType pSpin)
    {
        SoundManager.Instance.PlaySFX(enSFX.Pinwheel, 0);
        mfValue = 0;
        flgAnimate = true;
		//New Angles
        Vector3 mTargetVector = Vector3.zero;
        if (pSpin == SpinType.Speed)
            mfValue = 0.6f;
        currentCurve = UpCurve;
        if (curveType == Curve.DownCurve)
            currentCurve = DownCurve;
        while (flgAnimate)
        {
            yield return null;
            // At scale 1 each frame adds 0.02, so a curve ending at time 1 takes 50 frames, or 20
            // from 0.6.
            mfValue += 0.02f*AnimationStateController._TimeScale;
            mTargetVector.z =  currentCurve.Evaluate(mfValue) * 720;
            myTransform.localEulerAngles = StartRot + mTargetVector;
            // The spin ends when the value reaches the time of the last key.
            if (mfValue >= currentCurve.keys[currentCurve.length - 1].time)
            {
                wheelstate = states.idle;
                flgAnimate = false;
            }
        }
    }
}
