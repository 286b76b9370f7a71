using UnityEngine;

/// <summary>
/// Arrange runs while the cans are being set up for a round; the cans report only in Resume.
/// </summary>
public enum Cdk_eGameState
{
    Arrange,
    Resume,
    Gameover,
    Gamewin,
    Timesup
}

public enum CanStates
{
    Placed,
    Fallen,
    Exploded,
    ScorePop
}

/// <summary>
/// Pyramid Toss: a round gives the player one turn per ball to knock every can off the table. A
/// turn ends when the thrown ball has landed and every can has reported.
/// </summary>
public class Cdk_GameStateManager : MiniGameInterface
{
    [SerializeField]
    private float mfCanMass = 1f;

    /// <summary>
    /// Set by a landed ball; while set, the cans report once they are at rest.
    /// </summary>
    public bool FlgGiveAttendence;

    private bool mbHitExplosiveCan;
    private Cdk_eGameState meState = Cdk_eGameState.Arrange;
    private LevelHandler mLevel;
    private cdkCanHandler[] mCans;
    private CdkBallHandler[] mBalls;
    private PC_FlickInputHandlers mFlickHandler;
    private int miTurn;
    private int miStars;

    private static Cdk_GameStateManager instance = null;
    public static new Cdk_GameStateManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(Cdk_GameStateManager)) as Cdk_GameStateManager;
            }
            return instance;
        }
    }

    public LevelHandler refCurrentLevel
    {
        get { return mLevel; }
    }

    public float CanMass
    {
        get { return mfCanMass; }
    }

    public bool FlgHitExplosiveCan
    {
        get { return mbHitExplosiveCan; }
    }

    void Awake()
    {
        mLevel = GetComponentInChildren<LevelHandler>(true);
        mCans = GetComponentsInChildren<cdkCanHandler>(true);
        mBalls = GetComponentsInChildren<CdkBallHandler>(true);
        mFlickHandler = GetComponentInChildren<PC_FlickInputHandlers>(true);
    }

    void Update()
    {
        if (meState == Cdk_eGameState.Resume)
        {
            UpdateStars();
        }
    }

    public Cdk_eGameState getState()
    {
        return meState;
    }

    public void setState(Cdk_eGameState pState)
    {
        meState = pState;
    }

    public void ExplosionCanHit()
    {
        mbHitExplosiveCan = true;
    }

    protected override void StartRound()
    {
        meGameState = ISTATE.START;
        meState = Cdk_eGameState.Arrange;
        miTurn = 0;
        miStars = 0;
        FlgGiveAttendence = false;
        mbHitExplosiveCan = false;
        for (int i = 0; i < mBalls.Length; i++)
        {
            mBalls[i].gameObject.SetActive(true);
            mBalls[i].Reset();
        }
        mFlickHandler.Reset();
        // Arrangecan puts the state back to Resume once every can stands again.
        StartCoroutine(refCurrentLevel.Arrangecan());
        // Arrangecan has cancelled the placement; it comes back after the same delay as in LevelHandler.Start.
        refCurrentLevel.Invoke("EnableExplosionPlacement", 3.0f);
    }

    /// <summary>
    /// The cans, LevelHandler.CheckTen and the last can to fall can all report the same turn; only
    /// the first report while the round is in play counts.
    /// </summary>
    public void CheckGameCondition(int pTotalFallen, int pTurnFallen)
    {
        if (meState != Cdk_eGameState.Resume)
        {
            return;
        }

        UpdateStars();
        miTurn++;
        if (refCurrentLevel.CheckAllCanDown(pTotalFallen))
        {
            meState = Cdk_eGameState.Gamewin;
            EndRound(true);
        }
        else if (miTurn < mBalls.Length)
        {
            // Every can, standing or fallen, reports again after the next ball lands.
            FlgGiveAttendence = false;
            refCurrentLevel.ResetCanAttendence();
            meState = Cdk_eGameState.Resume;
        }
        else
        {
            meState = Cdk_eGameState.Gameover;
            EndRound(false);
        }
    }

    void EndRound(bool pIsWon)
    {
        FlgGiveAttendence = false;
        for (int i = 0; i < mCans.Length; i++)
        {
            mCans[i].PopScore();
        }
        ReportRound(pIsWon);
    }

    /// <summary>
    /// One star per fallen can.
    /// </summary>
    void UpdateStars()
    {
        if (cdkCanHandler.totalFallenCount != miStars)
        {
            miStars = cdkCanHandler.totalFallenCount;
            FindObjectOfType<CommonGameGUI>().SetStars(miStars, false);
        }
    }
}
