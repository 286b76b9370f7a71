/*
 * Runs the carnival home screen: a sound toggle, treasure chest, unlock and rate buttons, and
 * three game buttons. Picking a game aims the camera at that game's door, fades out for two
 * seconds, selects the minigame and loads the common game screen. OnCallBack restores canvas,
 * camera and buttons when a subscreen or game hands control back. isActive blocks a second game
 * pick until then, and IsFadeAnimPlaying keeps Escape from quitting mid-fade. Holding the unlock
 * or rate button for three seconds fires its action through OnPointerDown, Update and OnPointerUp.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class CarnivalAreaGUI : BaseGUI 
{
	[SerializeField]
	ScrollrectInterface scrollscript;
	[SerializeField]
	GameObject FadeInOut;
	[SerializeField]
	GameObject FadeInStuffie;
	[SerializeField]
	GameObject FadeIn;
	[SerializeField]
	GameObject[] _Cannon;
	
	[SerializeField]
	Transform[] _DoorTransform;
	Transform mt_ParticlesObject;
	
	[SerializeField]
	Button btTreasureChest;
	[SerializeField]
	Toggle btnSound;
	
	/// <summary>
	/// Counts OnEnable calls; from the second one on, menu music is faded back in.
	/// </summary>
	int Counter;
	/// <summary>
	/// Cleared when a game button is taken and set again in Start and OnCallBack.
	/// </summary>
	bool isActive = false;

	Vector3 InitCameraPos;
	[SerializeField]
	GameObject UnlockBtn;
	CameraZoomIn mCameraZoom;
	
	void Awake()
	{
		// A missing BGM key reads as 1, as SoundManager treats it, so on first launch the toggle
		// shows on while the music plays.
		if(PlayerPrefs.GetInt("BGM", 1) == 1)
			btnSound.isOn = true;
		else
			btnSound.isOn = false;
	}
	
	void Start()
	{
		Init();
		_Cannon[0].SetActive(true);
		_Cannon[1].SetActive(true);
		isActive = true;
		mCameraZoom = GameObject.Find("Camera").GetComponent<CameraZoomIn>(); 
		InitCameraPos = mCameraZoom.transform.position;	

        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Home", null);
	}
	
	/// <summary>
	/// Invoked two seconds after the chest opens: input goes off, the StuffieUI subscreen loads,
	/// the particles go a second later and the chest returns to its resting scale.
	/// </summary>
	void Stuffie()
	{
		EnableCanvasInput = false;
		UIManager.Instance.LoadSubscreen("StuffieUI", this);
		Destroy(mt_ParticlesObject.gameObject,1f);
		btTreasureChest.transform.localScale = InitScale;
	}
	
	IEnumerator ScaleTreasury(RectTransform Treasury)
	{
		// MoveTowards works on the whole vector: from scale 1 to 3 the distance is about 3.46, so
		// at 3 units per second growth takes roughly 1.2 seconds, and the exact equality holds
		// once MoveTowards lands on the target.
		while(!Treasury.localScale.Equals(Vector3.one * 3))
		{
			Treasury.localScale = Vector3.MoveTowards(Treasury.localScale,Vector3.one * 3,Time.deltaTime * 3); 
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	IEnumerator OpenTreasury(RectTransform Treasury)
	{
		mt_ParticlesObject = Instantiate(FadeInStuffie).transform;
		StartCoroutine(ScaleTreasury(Treasury));
		Invoke("Stuffie",2);
        SoundManager.Instance.PlaySFX(enSFX.Stuffie, 2);
        yield return null;
	}

		/// <summary>
		/// Hold countdown in seconds; reset to 3 on release or when it reaches zero.
		/// </summary>
		float mTimer = 3.0f;
	void Update()
	{
		if(mbDisplayInfo)
		{
			mTimer -= Time.deltaTime;
			
			// The shown number is the timer plus one, truncated: at 2.4 the text reads 3 seconds,
			// at 0.5 it reads 1 second.
			if(mTimer > 1f)
			_UpdateUnlockText.text = "Hold down for " + (int)(mTimer+1f) + " seconds";
			else	
			_UpdateUnlockText.text = "Hold down for " + (int)(mTimer+1f) + " second";	
			
			if(mTimer <= 0f)
			{
				mbDisplayInfo = false;
				mTimer = 3f;
				_UnlockInfo.SetActive(false);
				
				// The held button is told apart by its parent's name: UnlockBtn hides chest and
				// sound and opens the sales pitch, BtnRateMe sends an analytics event and the rate
				// request.
				if(_UnlockInfo.transform.parent.name.Equals("UnlockBtn"))
				{
					EnableCanvasInput = false;
					btTreasureChest.gameObject.SetActive(false);
					btnSound.gameObject.SetActive(false);
					UIManager.Instance.LoadSubscreen("SalesPitchUI", this);
				}
				if(_UnlockInfo.transform.parent.name.Equals("BtnRateMe"))
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Rate_Playstorerate_Review&Rating", null);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, null);
				}
			}
		}
		
		
		// Quitting needs canvas input on and no fade running.
		if(Input.GetKeyDown(KeyCode.Escape) && enableCanvasInput == true) 
		{
			if(IsFadeAnimPlaying == true)
				return;

			Application.Quit();
			return ;
		}
	}

	Text _UpdateUnlockText;
	GameObject _UnlockInfo;
	bool mbDisplayInfo;

	public override void ButtonOnClick(GameObject argButton)
	{
		if(argButton.name == "BtnExit")
		{
			UIManager.Instance.LoadScreen("MenuGUI", this);
			return;
		}

		// A plain click on BtnRateMe does nothing; its action comes only from the three-second
		// hold.
		if(argButton.name == "BtnRateMe")
		{
			return;
		}
		
		if(argButton.name == "BtnShop")
		{
		    SoundManager.Instance.PlaySFX(enSFX.Treasurechest, 0);
			// Opens only at the resting scale, so taps during the grow animation start nothing
			// new.
			if(argButton.GetComponent<RectTransform>().localScale.Equals(InitScale))
			StartCoroutine(OpenTreasury(argButton.GetComponent<RectTransform>()));
			return;
		}
		
		// The toggle governs music only; effects and voice are switched on either way, and the
		// click sound plays only when music comes back on.
		if(argButton.name == "BtnSound")
		{
			bool isON = argButton.GetComponent<Toggle>().isOn;
			
			if(!isON)
			{
				SoundManager.Instance.SoundBGM = false;
				SoundManager.Instance.SoundFX = true;
				SoundManager.Instance.SoundVoice = true;
			}			
			else
			{
				SoundManager.Instance.SoundBGM = true;
				SoundManager.Instance.SoundFX = true;
				SoundManager.Instance.SoundVoice = true;
                SoundManager.Instance.PlaySFX(enSFX.ButtonClk, 0);
			}
			
			return;
		}
		
		// Exit, rate, shop and sound work even while a game pick is pending; everything below
		// needs isActive.
		if(!isActive)
			return;
		isActive = false;
		
        switch (argButton.name)
        {
            case "btnPyramidToss":
                // Each game case puts the canvas in world space before the camera starts toward
                // its door; door indices are 0 for pyramid toss, 2 for bushel basket, 1 for
                // basketball.
                ThisCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                mCameraZoom.SetTargetPos(_DoorTransform[0], 0.5f);
                CameraZoomIn._ZoomIn = true;
                SoundManager.Instance.PlaySFX(enSFX.ButtonClk, 0);
                StartCoroutine(FadeInTransition("btnPyramidToss"));
                break;
            case "btnBushelBasket":
                ThisCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                mCameraZoom.SetTargetPos(_DoorTransform[2], 0.5f);
                CameraZoomIn._ZoomIn = true;
                SoundManager.Instance.PlaySFX(enSFX.ButtonClk, 0);
                StartCoroutine(FadeInTransition("btnBushelBasket"));
                break;
            case "btnBasketball":
                ThisCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                mCameraZoom.SetTargetPos(_DoorTransform[1], 0.5f);
                CameraZoomIn._ZoomIn = true;
                SoundManager.Instance.PlaySFX(enSFX.ButtonClk, 0);
                StartCoroutine(FadeInTransition("btnBasketball"));
                break;
        }
	}
    IEnumerator FadeInTransition(string Gamename)
	{
		// Music fades down to a low level and the fade prefab spawns; after two seconds the zoom
		// stops and the camera returns to its start.
		IsFadeAnimPlaying = true;
		SoundManager.Instance.CrossoutSound();
		Instantiate(FadeIn);
		yield return new WaitForSeconds(2f);
		
		CameraZoomIn._ZoomIn = false;
		mCameraZoom.SetCameraPos();
		
		// Bushel basket maps to the TubsofFun minigame; the other two names match their minigames.
		if(Gamename == "btnBasketball")
		{
			MiniGameManager.Instance.SelectGame(MinigameNames.Basketball);
		}
		else if(Gamename == "btnBushelBasket")
		{
         	MiniGameManager.Instance.SelectGame(MinigameNames.TubsofFun);
		}
		else if(Gamename == "btnPyramidToss")
		{
         	MiniGameManager.Instance.SelectGame(MinigameNames.PyramidToss);
		}
		
		MiniGameManager.Instance.LoadGameSelected();
		_Cannon[0].SetActive(false);
		_Cannon[1].SetActive(false);
		BaseGUI cbBaseGUI = UIManager.Instance.GetCurrentCallback();
		cbBaseGUI.SetDataForCaller("no");
		SetDataForCaller("CommonGameUI");
		StartCoroutine(ExitandLoadScreen("CommonGameUI"));
		UIManager.Instance.LoadScreen("CommonGameGUI", this);
		mCameraZoom.transform.position = InitCameraPos;
		IsFadeAnimPlaying = false;
	}
	
	bool IsFadeAnimPlaying = false;
	
	public override void OnCallBack(string pReturnString)
	{
	    // A missing NonappConsumabletrue key reads as 0, so the unlock button shows until the pref
	    // holds 1.
	    if (PlayerPrefs.GetInt("NonappConsumabletrue") == 1)
			UnlockBtn.SetActive(false);
		else
			UnlockBtn.SetActive(true);
	    btTreasureChest.gameObject.SetActive(true);
	    btnSound.gameObject.SetActive(true);
        IsFadeAnimPlaying = false;
		CameraZoomIn._ZoomIn = false;
		// Undoes a game pick: overlay canvas, camera at its start position, full alpha, input and
		// cannons on, chest at resting scale.
		ThisCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
		mCameraZoom.transform.position = InitCameraPos;
		Thiscanvasgroup.alpha = 1;
		base.OnCallBack(pReturnString);
		isActive = true;
		EnableCanvasInput = true;
		_Cannon[0].SetActive(true);
		_Cannon[1].SetActive(true);
		btTreasureChest.transform.localScale = InitScale;
		if(pReturnString == "CommonGameUI"){
           UIManager.Instance.LoadScreen("CommonGameGUI", this);}
	}
	
	void OnEnable()
	{
		 if (PlayerPrefs.GetInt("NonappConsumabletrue") == 1)
		 {
		 	UnlockBtn.SetActive(false);
		 }
		else
			UnlockBtn.SetActive(true);
		// The first enable leaves music to SoundManager's own start; later enables, such as
		// returning to this screen, fade menu music in.
		Counter ++;
		
        EnableCanvasInput = true;		
		
		if(Counter > 1)
		{
			SoundManager.Instance.SetMusic(true);
		}

		// The chest's scale at each enable becomes the resting scale checked by BtnShop and
		// restored after the stuffie and on callback.
		InitScale = btTreasureChest.transform.localScale;
		btTreasureChest.transform.localScale = InitScale;

		StartCoroutine(DelayedCheck());
	}
	
	IEnumerator DelayedCheck()
	{
			// The scroll rect's update coroutine starts half a second after enabling.
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(scrollscript.ScrollUpdate());
	}

	Vector3 InitScale;
	
	public void OnPointerDown(GameObject mGo)
	{
		// Both pointer handlers look up the UnlockInfo child and its Info text on the pressed
		// button; press shows it and starts the countdown, release hides it and resets the timer.
		_UnlockInfo = mGo.transform.FindChild("UnlockInfo").gameObject;
		_UpdateUnlockText = _UnlockInfo.transform.FindChild("Info").GetComponent<Text>();

		_UnlockInfo.SetActive(true);
		mbDisplayInfo = true;
	}
	
	public void OnPointerUp(GameObject mGo)
	{
		mbDisplayInfo = false;
		_UnlockInfo = mGo.transform.FindChild("UnlockInfo").gameObject;
		_UpdateUnlockText = _UnlockInfo.transform.FindChild("Info").GetComponent<Text>();
		_UnlockInfo.SetActive(false);
		mTimer = 3f;
	}
}
