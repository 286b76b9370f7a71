/*
 * Runs the screen that hosts a minigame. Awake sets the stars' StuffieRunning flag, which blocks
 * button and back input. Start's coroutine then sets the interface state to START, shows the
 * curtain pair for the current game and clears the flag about a second later. Exit paths go
 * through CloseIngame, which plays ExitAnimation before setting the EXIT state. RoundComplete
 * hides this canvas and opens a round-complete subscreen with a JSON-style string. OnCallBack
 * shows the canvas again and resumes, reloads, advances or quits depending on the word it gets
 * back.
 */
using UnityEngine;
using System.Collections;


public class CommonGameGUI : BaseGUI
{
   
    public StarRating stars;

    [SerializeField]
    private GameObject[] GoCurtain;

    void Awake()
    {
        Init();
        // Keeps ButtonOnClick and OnBackButton inert until StartGame clears the flag, about 1.1
        // seconds after Start.
        stars.StuffieRunning = true;
    }

    void EnableCurtains()
    {
        if(MiniGameManager.Instance.eCurrentGame == MinigameNames.TubsofFun)
        {
            GoCurtain[0].SetActive(true);
            GoCurtain[1].SetActive(true);
            
            GoCurtain[2].SetActive(false);
            GoCurtain[3].SetActive(false);

            GoCurtain[4].SetActive(false);
            GoCurtain[5].SetActive(false);
        }
        else if (MiniGameManager.Instance.eCurrentGame == MinigameNames.MultipleChoice)
        {

            GoCurtain[0].SetActive(false);
            GoCurtain[1].SetActive(false);

            GoCurtain[2].SetActive(true);
            GoCurtain[3].SetActive(true);

            GoCurtain[4].SetActive(false);
            GoCurtain[5].SetActive(false);
        }
        else
        {
            GoCurtain[0].SetActive(false);
            GoCurtain[1].SetActive(false);

            GoCurtain[2].SetActive(false);
            GoCurtain[3].SetActive(false);

            GoCurtain[4].SetActive(true);
            GoCurtain[5].SetActive(true);
        }
    }
    void Start()
    {
        EnableCanvasInput = true;
        StartCoroutine(StartGame());
        SoundManager.Instance.SetMusic(false);
    }

    IEnumerator StartGame()
	{
        
        // Waits 0.1 s before setting START and showing the curtains; input stays blocked for one
        // more second after that.
        yield return new WaitForSeconds(0.1f);
        MiniGameManager.Instance.SetInterfaceState(ISTATE.START);
        EnableCurtains();
        yield return new WaitForSeconds(1f);
        stars.StuffieRunning = false;
       
    }
    
    
    public override void ButtonOnClick(GameObject argButton)
    {
        if(stars.StuffieRunning)
        {
            return;
        }
        SoundManager.Instance.PlaySFX(enSFX.ButtonClk, 0);
        // Buttons are matched by GameObject name; any other name only plays the click sound.
        switch (argButton.name)
        {
            case "BtnShop":
                // Pauses the game before opening the shop; when the shop returns a word not
                // matched in OnCallBack, the final branch there resumes it.
                MiniGameInterface.Instance.ForceState(ISTATE.PAUSE);
                UIManager.Instance.LoadSubscreen("ShopUI", this);
                break;
            case "BtnExit":
                SetDataForCaller("Quit");
                StartCoroutine(CloseIngame());
                break;
        }
    }
    public override void OnBackButton()
    {
        if (stars.StuffieRunning)
        {
            return;
        }
        SetDataForCaller("Quit");
        StartCoroutine(CloseIngame());
    }

    public void RoundComplete(string pEncouragement, string pRound, bool isGameover, int pRoundCount)
    {   
        ThisCanvas.SetActive(false);
        stars.StuffieRunning = false;
        stars.Resetanimations();
        EnableCanvasInput = false;
        // The bool goes through C# ToString and every value is quoted. For example, isGameover
        // false and count 3 give "isGameover":"False","RoundCount":"3".
        SetDataForCalled("{\"Encouragement\":\""+ pEncouragement + "\",\"Round\":\"" + pRound + "\",\"isGameover\":\"" + isGameover + "\",\"RoundCount\":\"" + pRoundCount + "\"}");
        UIManager.Instance.LoadSubscreen("RoundCompleteUI", this);
    }


    public void LoadEndGameUI()
    {
        UIManager.Instance.LoadScreen("GameEndUI",this);
    }
    
    public override void OnCallBack(string pReturnString)
    {
        ThisCanvasGroup.alpha = 1;
        ThisCanvas.SetActive(true);
        base.OnCallBack(pReturnString);
        EnableCanvasInput = true;
        if (pReturnString == "GameLoad")
        {
            EnableCanvasInput = true;
            MiniGameManager.Instance.SetInterfaceState(ISTATE.START);
            stars.ResetStars();
        }
        else if (pReturnString == "Quit")
        {
            pReturnString = string.Empty;
            ThisEventsystem.enabled = (true);
            MiniGameInterface.Instance.ForceState(ISTATE.RESUME);
            StartCoroutine(CloseIngame());
        }
        else if(pReturnString == "Reload")
        {
            pReturnString = string.Empty;
            ThisEventsystem.enabled = (true);
            MiniGameInterface.Instance.ForceState(ISTATE.RESUME);
            stars.ResetStars();
            // Reload and Nextround differ only in the argument passed to InitNextRound, 0 versus
            // 1.
            MiniGameInterface.Instance.InitNextRound(0);
            
        }
        else if (pReturnString == "Nextround")
        {
            pReturnString = string.Empty;
            ThisEventsystem.enabled = (true);
            MiniGameInterface.Instance.ForceState(ISTATE.RESUME);
            stars.ResetStars();
            MiniGameInterface.Instance.InitNextRound(1);
        }
        else 
         {
            // Any other return string just resumes the game.
            MiniGameInterface.Instance.ForceState(ISTATE.RESUME);
        }
    }

    IEnumerator CloseIngame()
    {
        ExitAnimation.Animate();
        // Waits the exit animation's full duration, so EXIT is set only after it has played.
        yield return new WaitForSeconds(ExitAnimation.Duration);
        MiniGameManager.Instance.SetInterfaceState(ISTATE.EXIT);
    }

    public void SetStars(int pStars, bool isIncrement)
    {
        
        if (isIncrement)
        {
            // Adding stops once Star reaches 5, but a single add is not capped: Star 4 plus 3
            // gives 7.
            if (stars.Star < 5)
            {
                stars.Star += pStars;

            }
        }
        else
        {
            // A direct set is taken as given, with no range check.
            stars.Star = pStars;
        }

    }

}
