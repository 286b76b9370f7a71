using UnityEngine;

public enum MinigameNames
{
    Basketball,
    PyramidToss,
    TubsofFun,
    MultipleChoice
}

public enum ISTATE
{
    START,
    RESUME,
    PAUSE,
    EXIT,
    GAMEOVER
}

/// <summary>
/// Keeps the booth game chosen on the hub, makes its root from the prefab list and removes it again
/// when the player leaves the game.
/// </summary>
public class MiniGameManager : MonoBehaviour
{
    /// <summary>
    /// One root prefab per game, indexed by MinigameNames; a null entry loads nothing.
    /// </summary>
    [SerializeField]
    private GameObject[] pfGames;

    private GameObject goCurrentGame;
    private MinigameNames meCurrentGame;
    private bool mbInGame;

    private static MiniGameManager instance = null;
    public static MiniGameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(MiniGameManager)) as MiniGameManager;
            }
            return instance;
        }
    }

    public MinigameNames eCurrentGame
    {
        get { return meCurrentGame; }
    }

    public void SelectGame(MinigameNames pGame)
    {
        meCurrentGame = pGame;
    }

    public void LoadGameSelected()
    {
        mbInGame = true;
        int tIndex = (int)meCurrentGame;
        if (tIndex < pfGames.Length && pfGames[tIndex] != null)
        {
            goCurrentGame = Instantiate(pfGames[tIndex]);
            goCurrentGame.name = pfGames[tIndex].name;
        }
    }

    public void SetInterfaceState(ISTATE pState)
    {
        switch (pState)
        {
            case ISTATE.START:
                if (goCurrentGame != null)
                {
                    MiniGameInterface.Instance.StartGame();
                }
                break;
            case ISTATE.EXIT:
                // Both the in-game screen and the round report can ask to exit; only the first
                // request after a launch leaves the game, so the hub is never closed.
                if (!mbInGame)
                {
                    return;
                }
                mbInGame = false;
                CloseIngameScreens();
                if (goCurrentGame != null)
                {
                    Destroy(goCurrentGame);
                    goCurrentGame = null;
                }
                break;
        }
    }

    /// <summary>
    /// Closes StuffieUI over the round report, then the round report or shop over the in-game
    /// screen, then the in-game screen itself, whose caller (the hub) gets it back. Runs before the
    /// game's root is removed, because CommonGameGUI resumes the game when a subscreen closes.
    /// </summary>
    void CloseIngameScreens()
    {
        if (UIManager.Instance.GetCurrentCallback() is RoundCompleteUI)
        {
            UIManager.Instance.CloseSubscreen();
        }
        if (UIManager.Instance.GetCurrentCallback() is CommonGameGUI)
        {
            UIManager.Instance.CloseSubscreen();
        }
        UIManager.Instance.CloseScreen();
    }
}
