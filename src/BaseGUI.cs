/*
 * Base component for a UI screen. It holds the screen's canvas, event system and canvas group,
 * hides the canvas on Awake, and switches input on and off through EnableCanvasInput. Subclasses
 * override the virtual click, callback and back hooks. Update polls Escape and routes it to
 * OnBackButton only while input is enabled. The exit coroutines play ExitAnimation before asking
 * UIManager to load a screen or subscreen, passing this instance, and two string slots carry data
 * between a screen and its caller.
 */
using UnityEngine;
using System.Collections;

public class BaseGUI : MonoBehaviour {
	[SerializeField]
	protected eSCREENTYPE meType;

	[SerializeField]
	protected GameObject ThisCanvas;

	[SerializeField]
	protected UnityEngine.EventSystems.EventSystem ThisEventsystem;

	[SerializeField]
	protected CanvasGroup Thiscanvasgroup; // To be able to control the alpha transparency

	public AnimationWithCurves EntryAnimation;
	public AnimationWithCurves ExitAnimation;


	protected string msDataForCalled;
	protected string msDataForCaller;

	protected bool enableCanvasInput;


    public CanvasGroup ThisCanvasGroup
	{ 
		get{return Thiscanvasgroup;}
	}

	/// <summary>
	/// Turning input off deactivates the event system's GameObject and disables the canvas
	/// GraphicRaycaster, so neither clicks nor Escape (see checkUserButtonInput) reach the screen.
	/// </summary>
	public bool EnableCanvasInput
	{
		get{return enableCanvasInput;}
		set
		{
			ThisEventsystem.gameObject.SetActive (value); //enable == interactable
			ThisCanvas.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled =value;
			enableCanvasInput = value;
		}
	}

	public string MsDataForCalled{
		get{return msDataForCalled;}	}

	public string MsDataForCaller{
		get{return msDataForCaller;}
	}

	#region virtualfunctions
	/// <summary>
	/// Requires a CanvasGroup on ThisCanvas; any value serialized into Thiscanvasgroup is replaced
	/// here.
	/// </summary>
	void Awake()
	{
		Thiscanvasgroup = ThisCanvas.GetComponent<CanvasGroup>();
		Thiscanvasgroup.alpha = 0.0f; // The canvas group becomes invisible by setting its alpha to 0.
	}

	public void Init()
	{
		ThisCanvas.GetComponent<Canvas>().worldCamera = UIManager.Instance.UIcamera;
	}

	// default click event
	public virtual void ButtonOnClick(GameObject argButton) {
	}

	public virtual void OnCallBack(string pReturnString)
	{
		gameObject.SetActive(true);
		ThisEventsystem.enabled = true;
	}
	
	public virtual IEnumerator ExitandLoadScreen(string pScreenName)
	{
        // When ExitAnimation is unassigned, nothing is loaded; a zero Duration skips the wait and
        // loads at once.
        if (ExitAnimation != null)
        {
            if (ExitAnimation.Duration > 0.0f)
            {
                EntryAnimation.StopAnimating();
                ExitAnimation.Animate();
                yield return new WaitForSeconds(ExitAnimation.Duration);
            }
            UIManager.Instance.LoadScreen(pScreenName, this);
        }
    }

	public virtual IEnumerator ExitandLoadSubsScreen(string pScreenName)
	{
        if (ExitAnimation != null)
        {
            if (ExitAnimation.Duration > 0.0f)
            {
                EntryAnimation.StopAnimating();
                ExitAnimation.Animate();
                yield return new WaitForSeconds(ExitAnimation.Duration);
            }
        }

        UIManager.Instance.LoadSubscreen(pScreenName,this);
        // A LEVEL screen is closed after its subscreen is requested.
        if(meType == eSCREENTYPE.LEVEL)
            UIManager.Instance.CloseScreen();
    }
	
	public virtual void ExitAnimationCompleted()
	{
	}
		
	
	// default function
	public GameObject GetCanvas()
	{
		return ThisCanvas;
	}
	
	public void SetDataForCaller(string argString)
	{
		msDataForCaller = argString;
	}
	
	public void SetDataForCalled(string argString)
	{
		msDataForCalled = argString;
	}
	
	public string GetMyName()
	{
		return this.gameObject.name;
	}
	
	public eSCREENTYPE GetMyType()
	{
		return(meType);
	}
	
	public virtual void OnBackButton() {
	
	}
	
	public void checkUserButtonInput()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && EnableCanvasInput)
		{
			OnBackButton();
		}
	}

	void Update()
	{
		this.checkUserButtonInput();
	}

	#endregion virtualfunctions
}
