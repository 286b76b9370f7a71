/*
 * Plays a timed intro: the splash image fades out, a sprite sequence is flipped frame by frame, a
 * headline image fades in, and a transition object is spawned before the screen moves on to
 * CarnivalAreaGUI. Each stage is a coroutine that starts the next one when it ends, so control
 * runs Start, SplashFadeOut, ChangeSprite, HeadLineColorFadeIn, SpriteAnimationCallback, then
 * AutoNext. The fade coroutines share the ColorAlpha field, which AutoNext later reuses to hide
 * the images.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class MenuGUI : BaseGUI
{
    [SerializeField]
    private GameObject _FadeInOutTransition;

    public Image _SpriteAnimImage;
    public Sprite[] _AnimateSprites;
    private int spriteIndex;
    public Image _SplashImage;
    public Image _carnivalCraze;
    private Color SpriteAnim;
    private Color _txtPresent;
    private Color ColorAlpha;

    void Awake()
    {
        Init();
    }
   
    // Use this for initialization
    void Start()
    {
        // Starting at 1 makes the first swap show the second sprite; with 10 sprites there are 9
        // swaps, then a tenth 0.08 s wait before the headline fades in.
        spriteIndex = 1;
        StartCoroutine(SplashFadeOut(_SplashImage));
    }

    IEnumerator SplashFadeOut(Image _FadeOutImage)
    {
        ColorAlpha = _FadeOutImage.color;
        ColorAlpha.a = 1;
        // The loop ends because MoveTowards returns the target exactly once it is within reach; at
        // 0.5 alpha per second a fade from 1 to 0 takes about two seconds.
        while (ColorAlpha.a != 0)
        {
            ColorAlpha.a = Mathf.MoveTowards(ColorAlpha.a, 0, Time.deltaTime * 0.5f);
            _FadeOutImage.color = ColorAlpha;
            yield return new WaitForSeconds(0.01f);
        }
        if (_FadeOutImage.name.Equals(_SplashImage.name))
        {
            StartCoroutine(ChangeSprite());
        }
    }

    IEnumerator HeadLineColorFadeIn(Image _FadeInImage)
    {
        ColorAlpha = _FadeInImage.color;
        ColorAlpha.a = 0;
        while (ColorAlpha.a != 1)
        {
            ColorAlpha.a = Mathf.MoveTowards(ColorAlpha.a, 1, Time.deltaTime * 0.5f);
            _FadeInImage.color = ColorAlpha;
            yield return new WaitForSeconds(0.01f);
        }
        if (_FadeInImage.name.Equals(_carnivalCraze.name))
        {
            SpriteAnimationCallback();
            StopCoroutine(ChangeSprite());
        }
    }

    /// <summary>
    /// Each step waits 0.08 s, then either shows the next sprite and starts a fresh copy of itself,
    /// or, once the index reaches the array length, starts the headline fade.
    /// </summary>
    IEnumerator ChangeSprite()
    {
        SpriteAnim = _SpriteAnimImage.color;
        SpriteAnim.a = 1;
        _SpriteAnimImage.color = SpriteAnim;
        yield return new WaitForSeconds(0.08f);

        if (spriteIndex >= _AnimateSprites.Length)
        {
            StartCoroutine(HeadLineColorFadeIn(_carnivalCraze));
        }
        else
        {
            _SpriteAnimImage.sprite = _AnimateSprites[spriteIndex];
            spriteIndex++;
            StartCoroutine(ChangeSprite());
        }            
    }    

    IEnumerator AutoNext()
    {
        Instantiate(_FadeInOutTransition);
        // The spawned transition object gets one second to play before the images are hidden and
        // the next screen is loaded.
        yield return new WaitForSeconds(1);
        // ColorAlpha still holds the headline's colour from HeadLineColorFadeIn, so both images
        // take that RGB with zero alpha.
        ColorAlpha.a = 0;
        _carnivalCraze.color = ColorAlpha;
        _SplashImage.color = ColorAlpha;

        SpriteAnim.a = 0;
        _SpriteAnimImage.color = SpriteAnim;

        StartCoroutine(ExitandLoadScreen("CarnivalAreaGUI"));
    }

    public void SpriteAnimationCallback()
    {
     
        StartCoroutine(AutoNext());
    }
    public override void OnCallBack(string pReturnString)
    {
        Thiscanvasgroup.alpha = 1;

        base.OnCallBack(pReturnString);
    }
}
