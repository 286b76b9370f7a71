using UnityEngine;

/// <summary>
/// Tubs of Fun: each round places five fruits to throw into the baskets on the turning disk. A
/// fruit in a basket of its round's colour earns a star; a round without a star is lost.
/// </summary>
public class PT_GameManager : MiniGameInterface
{
    public enum ColorStates
    {
        Red,
        Yellow,
        Green
    }

    [SerializeField]
    private Camera mcFlickCamera;
    [SerializeField]
    private Transform mtThrowSpot;

    private BushelBasketPartcleFX mFXScript;
    private RoundManager mRoundManager;
    private PT_DiskRotation mDiskRotation;

    private static PT_GameManager instance = null;
    public static new PT_GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(PT_GameManager)) as PT_GameManager;
            }
            return instance;
        }
    }

    public BushelBasketPartcleFX FXScript
    {
        get { return mFXScript; }
    }

    public int MiRound
    {
        get { return miRound; }
    }

    void Awake()
    {
        mFXScript = GetComponentInChildren<BushelBasketPartcleFX>(true);
        mRoundManager = GetComponentInChildren<RoundManager>(true);
        mDiskRotation = GetComponentInChildren<PT_DiskRotation>(true);
    }

    protected override void StartRound()
    {
        meGameState = ISTATE.START;
        mRoundManager.UpdateCam(mcFlickCamera, mtThrowSpot);
        mRoundManager.SetRound(miRound);
        mDiskRotation.SetRound(miRound);
    }

    public void HandleBallFall(ColorStates pColor, bool pIsMatched)
    {
        if (pIsMatched)
        {
            FindObjectOfType<CommonGameGUI>().SetStars(1, true);
        }
    }

    public void BallThrown()
    {
        mRoundManager.BallThrown();
    }

    /// <summary>
    /// Called by RoundManager once the round's fruits are used.
    /// </summary>
    public void SetRound()
    {
        ReportRound(FindObjectOfType<CommonGameGUI>().stars.Star > 0);
    }
}
