using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Kinds of screen. A LEVEL screen closes itself after opening a subscreen
/// (BaseGUI.ExitandLoadSubsScreen); the other kinds stay.
/// </summary>
public enum eSCREENTYPE
{
    MENU,
    POPUP,
    LEVEL
}

/// <summary>
/// Opens and closes the screens by name through the GenericScreenManager on the same object, and
/// remembers which screen called each open screen, so closing one hands its data back to its
/// caller. Screens and subscreens share one stack and nest: StuffieUI over RoundCompleteUI over
/// CommonGameGUI.
/// </summary>
public class UIManager : MonoBehaviour
{
    [SerializeField]
    private Camera mUIcamera;

    /// <summary>
    /// The screen opened when the scene starts.
    /// </summary>
    [SerializeField]
    private string mFirstScreen = "MenuGUI";

    private GenericScreenManager mScreenManager;

    /// <summary>
    /// The caller of each open screen, newest on top; null for the first screen. The newest screen
    /// itself is GenericScreenManager's current screen.
    /// </summary>
    private Stack<BaseGUI> mCallers = new Stack<BaseGUI>();

    /// <summary>
    /// UIManager instance Singleton purpose.
    /// </summary>
    private UIManager()
    {
    }
    private static UIManager instance = null;
    /// <summary>
    /// The UIManager already in the scene; none is created.
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(UIManager)) as UIManager;
            }
            return instance;
        }
    }

    public Camera UIcamera
    {
        get { return mUIcamera; }
    }

    void Awake()
    {
        mScreenManager = GetComponent<GenericScreenManager>();
    }

    void Start()
    {
        LoadScreen(mFirstScreen, null);
    }

    /// <summary>
    /// Hides the caller and opens the named screen in its place. A name with no screen opens
    /// nothing and leaves the caller shown.
    /// </summary>
    public void LoadScreen(string argScreenName, BaseGUI argCaller)
    {
        if (mScreenManager.GetScreenIndex(argScreenName) == -1)
            return;

        if (argCaller != null)
            argCaller.gameObject.SetActive(false);
        OpenScreen(argScreenName, argCaller);
    }

    /// <summary>
    /// Opens the named screen over the caller, which stays shown.
    /// </summary>
    public void LoadSubscreen(string argScreenName, BaseGUI argCaller)
    {
        if (mScreenManager.GetScreenIndex(argScreenName) == -1)
            return;

        OpenScreen(argScreenName, argCaller);
    }

    private void OpenScreen(string argScreenName, BaseGUI argCaller)
    {
        mCallers.Push(argCaller);
        mScreenManager.LoadScreen(argScreenName);

        BaseGUI lScreen = mScreenManager.GetCurrentScreen().GetComponent<BaseGUI>();
        if (lScreen.EntryAnimation != null)
            lScreen.EntryAnimation.Animate();
    }

    /// <summary>
    /// Destroys the newest screen and calls its caller back with the closed screen's
    /// MsDataForCaller; the caller shows itself again in OnCallBack.
    /// </summary>
    public void CloseScreen()
    {
        BaseGUI lCaller = mCallers.Pop();
        string lReturnString = mScreenManager.CloseCurrentScreen();

        if (lCaller != null)
        {
            mScreenManager.SetScreenOnCallBack(lCaller.gameObject);
            lCaller.OnCallBack(lReturnString);
        }
    }

    /// <summary>
    /// The same as CloseScreen, since screens and subscreens share one stack.
    /// </summary>
    public void CloseSubscreen()
    {
        CloseScreen();
    }

    /// <summary>
    /// The screen that opened the newest screen.
    /// </summary>
    public BaseGUI GetCurrentCallback()
    {
        return mCallers.Peek();
    }
}
