using UnityEngine;

/// <summary>
/// Plays its curves over Duration seconds on its own object. Each curve is read at a time from 0 at
/// the start to 1 at the end; a curve left empty (or with no keys) leaves that part of the object
/// alone. Position curves are offsets added to the start local position, the rotation curve is
/// degrees added to the start euler z, the scale curve multiplies the start scale, and the alpha
/// curve sets the object's CanvasGroup alpha when it has one.
/// </summary>
public class AnimationWithCurves : MonoBehaviour
{
    [SerializeField]
    private float mDuration = 1.0f;

    /// <summary>
    /// A looping animation starts over from the beginning of its curves until StopAnimating.
    /// </summary>
    [SerializeField]
    private bool mLoop = false;

    [SerializeField]
    private AnimationCurve mPositionXCurve;

    [SerializeField]
    private AnimationCurve mPositionYCurve;

    [SerializeField]
    private AnimationCurve mRotationZCurve;

    [SerializeField]
    private AnimationCurve mScaleCurve;

    [SerializeField]
    private AnimationCurve mAlphaCurve;

    private CanvasGroup mCanvasGroup;

    private Vector3 mStartPosition;
    private Vector3 mStartRotation;
    private Vector3 mStartScale;

    private bool mIsAnimating;
    private float mElapsed;

    public float Duration
    {
        get { return mDuration; }
    }

    void Awake()
    {
        mCanvasGroup = GetComponent<CanvasGroup>();
        CaptureStartValues();
    }

    /// <summary>
    /// Takes the object's present local position, rotation and scale as the values the curves start
    /// from.
    /// </summary>
    protected void CaptureStartValues()
    {
        mStartPosition = transform.localPosition;
        mStartRotation = transform.localEulerAngles;
        mStartScale = transform.localScale;
    }

    /// <summary>
    /// Starts from the beginning of the curves; a call while playing starts over.
    /// </summary>
    public void Animate()
    {
        mElapsed = 0.0f;
        mIsAnimating = true;
        ApplyCurves(0.0f);
    }

    /// <summary>
    /// Stops where the animation is, leaving the object as it is now.
    /// </summary>
    public void StopAnimating()
    {
        mIsAnimating = false;
    }

    /// <summary>
    /// A hidden object stops where it is, as a screen that is closed mid-fade does.
    /// </summary>
    void OnDisable()
    {
        StopAnimating();
    }

    void Update()
    {
        if (!mIsAnimating)
            return;

        mElapsed += Time.deltaTime * AnimationStateController._TimeScale;
        if (mElapsed >= mDuration)
        {
            if (mLoop)
            {
                mElapsed -= mDuration;
            }
            else
            {
                // The last frame lands exactly on the end of the curves.
                mIsAnimating = false;
                ApplyCurves(1.0f);
                return;
            }
        }
        ApplyCurves(mElapsed / mDuration);
    }

    private void ApplyCurves(float argTime)
    {
        Vector3 lPosition = transform.localPosition;
        if (HasKeys(mPositionXCurve))
            lPosition.x = mStartPosition.x + mPositionXCurve.Evaluate(argTime);
        if (HasKeys(mPositionYCurve))
            lPosition.y = mStartPosition.y + mPositionYCurve.Evaluate(argTime);
        transform.localPosition = lPosition;

        if (HasKeys(mRotationZCurve))
            transform.localEulerAngles = mStartRotation + new Vector3(0.0f, 0.0f, mRotationZCurve.Evaluate(argTime));

        if (HasKeys(mScaleCurve))
            transform.localScale = mStartScale * mScaleCurve.Evaluate(argTime);

        if (HasKeys(mAlphaCurve) && mCanvasGroup != null)
            mCanvasGroup.alpha = mAlphaCurve.Evaluate(argTime);
    }

    private bool HasKeys(AnimationCurve argCurve)
    {
        return argCurve != null && argCurve.length > 0;
    }
}
