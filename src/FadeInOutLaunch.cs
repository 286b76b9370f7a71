/*
 * Fades a GUITexture's alpha up to mf_MaxFadeInValue once _eFadeInOut is set to FadeIn. It then
 * switches to FadeOut, shows the star and starts moving it down, while the fade-out runs to zero
 * alpha. Start caches both target colors and the star's start position, then hides the star. When
 * the star reaches y -120, the whole root object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class FadeInOutLaunch : MonoBehaviour
{
    public enum eFadeInOutInGame {
	    None = 0,
	    FadeIn = 1,
	    FadeOut = 2,
	    	
	}
	
	public eFadeInOutInGame _eFadeInOut;

    [SerializeField]
    private float mf_MaxFadeInValue = 0.8f;

    private Color FadeIn;
	private Color FadeOut;
	
	private GameObject mg_GameObject;
	private GUITexture mt_GUITexture;
	
	    [SerializeField]
	private Transform _TrStarFall = null;
	private Vector3 mYPosOfStar = Vector3.zero;
	private Vector3 _TargetPos = Vector3.zero;
	
	private void Start()
	{
		mg_GameObject = gameObject;
		mt_GUITexture = mg_GameObject.GetComponent<GUITexture>();
		
		FadeIn = mt_GUITexture.color;
		FadeOut = mt_GUITexture.color;
		
		FadeIn.a = mf_MaxFadeInValue;
		FadeOut.a = 0f;
		
		mYPosOfStar = _TrStarFall.position;
		_TrStarFall.gameObject.SetActive(false);
		
	}
	
	private void FixedUpdate()
	{
		switch (_eFadeInOut) {
		case eFadeInOutInGame.None:
			break;
		case eFadeInOutInGame.FadeIn:
			// Alpha rises 0.5 per second, so going from 0 to 0.8 takes about 1.6 s.
			mt_GUITexture.color = Vector4.MoveTowards(mt_GUITexture.color, FadeIn, Time.deltaTime * 0.5f);
			if (mt_GUITexture.color.a >= mf_MaxFadeInValue) {
				_eFadeInOut = eFadeInOutInGame.FadeOut;
                _TrStarFall.gameObject.SetActive(true);
                StartCoroutine(MakeStarFallDown());
			}
			break;
		case eFadeInOutInGame.FadeOut:
			mt_GUITexture.color = Vector4.MoveTowards(mt_GUITexture.color, FadeOut, Time.deltaTime * 0.3f);
			// The exact zero test works because MoveTowards lands exactly on its target.
			if (mt_GUITexture.color.a == 0f) {
				_eFadeInOut = eFadeInOutInGame.None;
			}
			break;
		}
	}


	private IEnumerator MakeStarFallDown() {
	    _TargetPos.Set(0,  -120, 95);
	    // Each step moves the star at most Time.deltaTime*150 toward (0,-120,95), one step per
	    // 0.05 s wait, until its y reaches -120.
	    while (mYPosOfStar.y > (_TargetPos.y)) {
	        mYPosOfStar = _TrStarFall.transform.position;
	        mYPosOfStar = Vector3.MoveTowards(mYPosOfStar, _TargetPos, Time.deltaTime * 150f);
	        _TrStarFall.position = mYPosOfStar;
	        yield return new WaitForSeconds(0.05f);
	    }
        // Destroys the root of this object's hierarchy, which also ends this coroutine and any
        // fade still running.
        Destroy(mg_GameObject.transform.root.gameObject);
       
	}

}
