/*
 * Plays background music, pooled sound effects and voice lines, each switched by a flag saved in
 * PlayerPrefs under Sound, BGM, SFX and Voice. Instance returns a SoundManager found in the scene
 * or adds one to a new GameObject. Start reads the saved flags through the property setters, so
 * music starts or pauses as they load. PlaySFX maps an effect and variant index to a clip and
 * passes it to PoolSFX, which rotates through the effect sources; SetMusic, CrossIn and CrossOut
 * choose the music clip and fade its volume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour 
{
	[SerializeField]
	private AudioSource asBGM;

	[SerializeField]
	private AudioSource[] asSFX;
	
	[SerializeField]
	private AudioSource asVoice;
	
	[SerializeField]
	private AudioClip[] ClipBgm;
	
	[SerializeField]
	private AudioClip[] clipSFX;
	
	[SerializeField]
	private AudioClip[] ClipVoice;
	
	/// <summary>
	/// Loaded by CheckSoundStatus without saving; its setter saves Sound and copies the value to
	/// effects and music, but not voice.
	/// </summary>
	private bool soundState;
	private bool soundFX;
	private bool soundBGM;
	private bool soundVoice;
	
	/// <summary>
	/// FXIndex holds the source last started for clip 6 or 19, which StopSoundPlay stops;
	/// FXSourceIndex is the source PoolSFX used last.
	/// </summary>
	private int FXIndex = 0;
	private int FXSourceIndex = 0;
	
	/// <summary>
	/// SoundManager instance Singleton purpose.
	/// </summary>
	private SoundManager()
    {
    }
    private static SoundManager instance = null;
    /// <summary>
    /// The first read searches the scene once; later reads return the cached component.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
			if(instance == null) 
			{
	            instance = FindObjectOfType(typeof(SoundManager)) as SoundManager; 
				
				if(instance == null) 
				{
					GameObject tSoundInstance = new GameObject("_soundmanager"); 
	                instance = tSoundInstance.AddComponent<SoundManager>(); 
	            } 
            }
            return instance;
        }
    }
	
	public bool SoundState
	{
		get{ return this.soundState; }
		set
		{
			this.soundState = value;
			
			if(soundState)
				PlayerPrefs.SetInt("Sound", 1);
			else
				PlayerPrefs.SetInt("Sound", 0);
			
			 SoundFX = soundState;
			 SoundBGM = soundState;
		}
	}
	
	public bool SoundFX
	{
		get{return this.soundFX;}
		set
		{
			this.soundFX = value;
			
			if(soundFX)
				PlayerPrefs.SetInt("SFX", 1);
			else
				PlayerPrefs.SetInt("SFX", 0);
		}
	}
	
	public bool SoundVoice
	{
		get{return this.soundVoice;}
		set
		{
			this.soundVoice= value;
			
			if(soundVoice)
				PlayerPrefs.SetInt("Voice", 1);
			else
				PlayerPrefs.SetInt("Voice", 0);
		}
	}
	
	public bool SoundBGM
	{
		get{return this.soundBGM;}
		set
		{
			// Turning music on restarts the first music clip from its start, whatever was playing;
			// turning it off pauses.
			this.soundBGM = value;
			if(soundBGM)
			{
				asBGM.clip = ClipBgm[0];
				asBGM.Play();
			}
			else if(!soundBGM)
			{
				asBGM.Pause();
			}
			
			if(soundBGM)
				PlayerPrefs.SetInt("BGM", 1);
			else
				PlayerPrefs.SetInt("BGM", 0);
		}
	}
	
	// Use this for initialization
	void Start() 
	{
		CheckSoundStatus();
	}
	
	void CheckSoundStatus()
	{
		// Missing keys read as 1, so a first launch has every sound on.
		int tSound = PlayerPrefs.GetInt("Sound",1);
		int tBGM = PlayerPrefs.GetInt("BGM",1);
		int tSFX = PlayerPrefs.GetInt("SFX",1);
		int tVoice = PlayerPrefs.GetInt("Voice",1);
		
		soundState = tSound == 1;
		SoundBGM = tBGM == 1;
		SoundFX = tSFX == 1;
		SoundVoice= tVoice == 1;
	}
	
	public void SetMusic(bool argIsMenu)
	{
		// Reloading the flags runs the SoundBGM setter, which starts the first music clip before
		// the clip chosen below replaces it.
		CheckSoundStatus();
		
		if(!SoundBGM)
			return;
		
		if(argIsMenu)
		{
			asBGM.clip = ClipBgm[0];
			StartCoroutine(CrossIn());
		}
		else
		{
			// Pyramid toss uses music clip 1, TubsofFun clip 3 and basketball clip 2; any other
			// game keeps the current clip.
			switch(MiniGameManager.Instance.eCurrentGame)
			{
				case MinigameNames.PyramidToss:
					asBGM.volume = 0.1f;
					asBGM.clip = ClipBgm[1];
					StartCoroutine(CrossIn());
					break;
					
				case MinigameNames.TubsofFun:
					asBGM.volume = 0.1f;
					asBGM.clip = ClipBgm[3];
					StartCoroutine(CrossIn());
					break;
					
				case MinigameNames.Basketball:
					asBGM.volume = 0.1f;
					asBGM.clip = ClipBgm[2];
					StartCoroutine(CrossIn());
					break;
				
			}
		}
	}
	
	public void PlayVoice(enVoice voice)
	{
		if(!soundVoice)
			return;
		
		// A voice line still playing blocks a new one instead of being cut off.
		if(asVoice.isPlaying)
			return;
		
		switch(voice)
		{
			case enVoice.TryAgain:
				asVoice.clip = ClipVoice[6];
				asVoice.PlayOneShot(asVoice.clip);
				break;
			case enVoice.awesome:
				asVoice.clip = ClipVoice[0];
				asVoice.PlayOneShot(asVoice.clip);
	    		break;
		case enVoice.excellent:
				asVoice.clip = ClipVoice[1];
				asVoice.PlayOneShot(asVoice.clip);
	    		break;
		case enVoice.thatwassuper:
				asVoice.clip = ClipVoice[2];
				asVoice.PlayOneShot(asVoice.clip);
	    		break;
		case enVoice.waytogo:
				asVoice.clip = ClipVoice[3];
				asVoice.PlayOneShot(asVoice.clip);
	    		break;
		case enVoice.wow:
				asVoice.clip = ClipVoice[4];
				asVoice.PlayOneShot(asVoice.clip);
	    		break;
		case enVoice.youdidit:
				asVoice.clip = ClipVoice[5];
				asVoice.PlayOneShot(asVoice.clip);
	    		break;
		}		
		
	}
    
    /// <summary>
    /// Index picks a variant where an effect has several clips, for example Star 0 to 4 plays clips
    /// 39 to 43; an Index with no matching case plays nothing.
    /// </summary>
    public void PlaySFX(enSFX sfx,int Index = 0)
	{
	    if(!soundFX)
	        return;
	    
        switch(sfx)
	    {
            case enSFX.PrizeFullSize:
                switch (Index)
                {
                    case 0: PoolSFX(clipSFX[44]); break;
                    case 1: PoolSFX(clipSFX[45]); break;
                    case 2: PoolSFX(clipSFX[46]); break;
                }
                break;
            case enSFX.Canfetty:
                PoolSFX(clipSFX[48]);
                break;
            case enSFX.Pinwheel:
                PoolSFX(clipSFX[49]);
                break;
            case enSFX.ButtonClk: 
                PoolSFX(clipSFX[18]);   
                break;
            case enSFX.BasketballHattrick:    
                PoolSFX(clipSFX[31]);
                break;
            case enSFX.BasketballBounce:
                switch (Index)
                {
                case 0: PoolSFX(clipSFX[4]);break;
                case 1: PoolSFX(clipSFX[17]);break;
                }
	            break;
	        case enSFX.BasketballThrow: 
	            PoolSFX(clipSFX[1]);
	            break;
	        case enSFX.BasketballWallHit: 
	            PoolSFX(clipSFX[3]);
	            break;
	        case enSFX.Treasurechest:
	            switch(Index)
	            {
	            case 0:PoolSFX(clipSFX[20]); break;
	            case 1:PoolSFX(clipSFX[14]); break;
	            }
	            break;
	        case enSFX.BallHitsWood:
	            if(Index == 0)
	                PoolSFX(clipSFX[15]);
	            else if(Index ==1)
	                PoolSFX(clipSFX[16]);
	            break;
	        case enSFX.Stuffie: 
	            if(Index == 0)
	            {PoolSFX(clipSFX[6]); }
	            else if(Index == 1)
	            {PoolSFX(clipSFX[19]); }
	            else if(Index == 2)
	            {PoolSFX(clipSFX[11]); }
	            break;
	        case enSFX.BasketballNet: 
	            PoolSFX(clipSFX[0]); 
	            break;
	        case enSFX.BallBounce: 
	            PoolSFX(clipSFX[7]); 
	            break;
	        case enSFX.Ballflick: 
	            PoolSFX(clipSFX[38]); 
	            break;
	        case enSFX.BallHitsCan: 
	            PoolSFX(clipSFX[5]); 
	            break;
	        case enSFX.CanExplosion: 
	            PoolSFX(clipSFX[6]); 
	            break;
            case enSFX.Bopbag:
                if(Index == 0)
                    PoolSFX(clipSFX[37]);
                else if(Index == 1)
                    PoolSFX(clipSFX[47]);
                break;
            case enSFX.CanHitsFloor:
                // Random.Range with ints returns 1 to 28, and mod 5 gives clip 8 for 5 of those
                // values, clip 29 for 12 and clip 30 for 11.
                int iTemp = Random.Range(1, 29) % 5;
                switch (iTemp)
				{
                    case 0:PoolSFX(clipSFX[8]); break;
                    case 1:
                    case 2:PoolSFX(clipSFX[29]); break;
                    case 3:
                    case 4:PoolSFX(clipSFX[30]); break;
                }
                break;
            case enSFX.Balloon1: 
                PoolSFX(clipSFX[12]);
                break;
            case enSFX.Balloon2: 
                PoolSFX(clipSFX[22]);
                break;
            case enSFX.DartThrow:
                PoolSFX(clipSFX[10]);
                break;
            case enSFX.CorrectGuess: 
                PoolSFX(clipSFX[14]); 
                break;
            case enSFX.WrongGuess:
                PoolSFX(clipSFX[13]); 
                break;
            case enSFX.CupFlip: 
                PoolSFX(clipSFX[15]);
                break;
            case enSFX.CupSlide: 
                PoolSFX(clipSFX[16]); 
                break;
            case enSFX.ClothWave:
                PoolSFX(clipSFX[17]); 
                break;
            case enSFX.GoalMiss:
                break;
            case enSFX.Goal: 
                if(Index==0)
                    PoolSFX(clipSFX[21]); 
                else if(Index ==1)
                    PoolSFX(clipSFX[13]);    
                break;
            case enSFX.WoodSmall: 
                PoolSFX(clipSFX[24]); 
                break;
            case enSFX.WoodMedium: 
                PoolSFX(clipSFX[23]); 
                break;
            case enSFX.WoodLarge: 
                PoolSFX(clipSFX[26]);
                break;
            case enSFX.WoodXL: 
                PoolSFX(clipSFX[25]);
                break;
            // The two calls land on two consecutive pool sources.
            case enSFX.CoinReach: 
                PoolSFX(clipSFX[32]);
                PoolSFX(clipSFX[33]);
                break;
            case enSFX.WinFX: 
                PoolSFX(clipSFX[36]);
                break;
            case enSFX.NeutralFX: 
                PoolSFX(clipSFX[35]);
                break;
            case enSFX.FailFX: 
                PoolSFX(clipSFX[34]);
                break;
            case enSFX.Star:
                switch (Index)
                {
                case 0: PoolSFX(clipSFX[39]); break;
                case 1: PoolSFX(clipSFX[40]); break;
                case 2: PoolSFX(clipSFX[41]); break;
                case 3: PoolSFX(clipSFX[42]); break;
                case 4: PoolSFX(clipSFX[43]); break;
                }
                break;
	    }
	}
	
    void PoolSFX(AudioClip soundClip)
    {
        // Round robin that starts at index 1: with four sources the order is 1, 2, 3, 0, 1. If the
        // chosen source is still playing, this effect is dropped.
        FXSourceIndex = (FXSourceIndex + 1) % asSFX.Length;
        asSFX[FXSourceIndex].clip = soundClip;
		
		asSFX[FXSourceIndex].volume = 0.6f;
		
        if (asSFX[FXSourceIndex].isPlaying == false)
        {
            // Volume defaults to 0.6; these clips use 0.5, FailFX clip 34 uses 0.7, and clips 47
            // and 49 use 0.1.
            if (soundClip == clipSFX[18] || soundClip == clipSFX[17] || soundClip == clipSFX[0] || soundClip == clipSFX[3] || soundClip == clipSFX[2])
            {
                asSFX[FXSourceIndex].volume = 0.5f;
            }
			
			if(soundClip == clipSFX[34])
			{
				asSFX[FXSourceIndex].volume = 0.7f; 
			}
			
			if (soundClip == clipSFX[47] || soundClip == clipSFX[49])
			{
                asSFX[FXSourceIndex].volume = 0.1f;
			}

			// Clips 6 and 19 start with Play, and only when the source recorded in FXIndex is
			// idle, so just one of them runs at a time; FXIndex then records the new source for
			// StopSoundPlay.
			if (soundClip == clipSFX[19] || soundClip == clipSFX[6])
			{
                if (!(asSFX[FXIndex].isPlaying))
                {
                    asSFX[FXSourceIndex].Play();
                    FXIndex = FXSourceIndex;
                }
			}
			else
			{
                asSFX[FXSourceIndex].PlayOneShot(soundClip); 
			}
        }     
    }
	
	/// <summary>
	/// Stops the tracked source, resets FXIndex to 0 and clears loop on the last pool source.
	/// </summary>
	public void StopSoundPlay()
	{
		asSFX[FXIndex].Stop();
		FXIndex = 0;
		asSFX[FXSourceIndex].loop = false;
	}
	
	/// <summary>
	/// Fades the background music in.
	/// </summary>
	IEnumerator CrossIn()
	{
		// From silence, 0.01 is added every 0.1 seconds until 0.24, so the fade-in takes about 2.4
		// seconds.
		float mVolume = 0.24f;
		asBGM.volume = 0;
	    asBGM.Play();
		while(asBGM.volume < mVolume)
		{
            	yield return new WaitForSeconds(0.1f);
				asBGM.volume += 0.01f;
		}
	}
	
	public IEnumerator CrossOut()
	{
		// From 0.24 this takes about 14 steps, roughly 1.4 seconds, and leaves music playing at
		// 0.1 instead of stopping it.
		while(asBGM.volume > 0.1f)
		{
            	yield return new WaitForSeconds(0.1f);
				asBGM.volume -= 0.01f;
		}
		asBGM.volume = 0.1f;
	}
	
	public void CrossoutSound()
	{
		StartCoroutine(CrossOut());
	}
}
