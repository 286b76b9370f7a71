using UnityEngine;

/// <summary>
/// Base of each booth game's manager, which sits on the game's root. A game runs six rounds; each
/// finished round is reported to the in-game screen with a voice line.
/// </summary>
public abstract class MiniGameInterface : MonoBehaviour
{
    protected const int RoundsPerGame = 6;

    private static enVoice[] marrPraise =
    {
        enVoice.awesome, enVoice.excellent, enVoice.thatwassuper, enVoice.waytogo, enVoice.wow, enVoice.youdidit
    };

    protected ISTATE meGameState;
    protected int miRound;

    private static MiniGameInterface instance = null;
    public static MiniGameInterface Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(MiniGameInterface)) as MiniGameInterface;
            }
            return instance;
        }
    }

    public ISTATE GameState
    {
        get { return meGameState; }
    }

    /// <summary>
    /// PAUSE switches off the game's flick and tap input under this root; RESUME switches it back
    /// on.
    /// </summary>
    public void ForceState(ISTATE pState)
    {
        if (pState == ISTATE.PAUSE)
        {
            EnableInput(false);
        }
        else if (pState == ISTATE.RESUME)
        {
            EnableInput(true);
        }
        meGameState = pState;
    }

    public void StartGame()
    {
        miRound = 1;
        StartRound();
    }

    /// <summary>
    /// 0 replays the current round, 1 starts the next one.
    /// </summary>
    public void InitNextRound(int pStep)
    {
        miRound += pStep;
        StartRound();
    }

    protected abstract void StartRound();

    /// <summary>
    /// A lost round and the last round end the game: the round report then offers a retry or a new
    /// game.
    /// </summary>
    protected void ReportRound(bool pIsWon)
    {
        meGameState = ISTATE.GAMEOVER;
        enVoice tVoice = enVoice.TryAgain;
        if (pIsWon)
        {
            tVoice = marrPraise[Random.Range(0, marrPraise.Length)];
        }
        SoundManager.Instance.PlayVoice(tVoice);
        FindObjectOfType<CommonGameGUI>().RoundComplete(tVoice.ToString(), miRound.ToString(), !pIsWon || miRound >= RoundsPerGame, miRound);
    }

    void EnableInput(bool pEnable)
    {
        PC_FlickInputHandlers[] tFlicks = GetComponentsInChildren<PC_FlickInputHandlers>(true);
        for (int i = 0; i < tFlicks.Length; i++)
        {
            tFlicks[i].enabled = pEnable;
        }
        ClickDetection[] tClicks = GetComponentsInChildren<ClickDetection>(true);
        for (int i = 0; i < tClicks.Length; i++)
        {
            tClicks[i].enabled = pEnable;
        }
    }
}
