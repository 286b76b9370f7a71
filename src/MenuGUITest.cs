/*
 * Plays an intro in which the splash fades out, a sprite sequence plays, the animated image zooms
 * up, and partway through that zoom a banner appears and scales, after which the camera is
 * restored and the screen loads CarnivalAreaGUI. Coroutines hand off to each other: SplashFadeOut
 * starts ChangeSprite, ChangeSprite starts the zoom at a fixed frame, the zoom starts the banner
 * through StartBanner, and the banner's finished scale calls SpriteAnimationCallback and AutoNext.
 * The camera position recorded in Start is what AutoNext puts back.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class MenuGUITest : BaseGUI
{
    public Image _SpriteAnimImage;
    public Sprite[] _AnimateSprites;
    private int spriteIndex;
    public Image _SplashImage;
    public Image _SkyImage;
    public Image _carnivalCraze;
    private Color SpriteAnim;
    private Color _txtPresent;

    private Color ColorAlpha;

    private CameraZoomIn mCameraZoom;

    private Vector3 InitCameraPos;

    void Awake()
    {
        Init();
    }
    /// <summary>
    /// Guards StartBanner so the banner starts only once, even though the zoom passes through its
    /// trigger window on several steps.
    /// </summary>
    bool RunOnce;
    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns null when no object is named "Camera", so Start would throw
        // before the intro begins.
        mCameraZoom = GameObject.Find("Camera").GetComponent<CameraZoomIn>();
        InitCameraPos = mCameraZoom.transform.position;         
        spriteIndex = 0;
        StartCoroutine(SplashFadeOut(_SplashImage));
    }

    IEnumerator SplashFadeOut(Image _FadeOutImage)
    {
        ColorAlpha = _FadeOutImage.color;
        ColorAlpha.a = 1;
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
    /// MoveTowards limits the length of the whole scale vector, so a uniform scale grows per axis
    /// by Time.deltaTime times Speed divided by about 1.73 per step; the loop ends when the scale
    /// lands exactly on the target.
    /// </summary>
    IEnumerator ScaleTargetImage(RectTransform title, float ScaleValue, float Speed)
    {
        while (title.localScale != Vector3.one * ScaleValue)
        {
            title.localScale = Vector3.MoveTowards(title.localScale, Vector3.one * ScaleValue, Time.deltaTime * Speed);
            if (title.name == _SpriteAnimImage.name)
            {
                // The window of 3.5 to 4.5 on x covers several steps of the zoom; the RunOnce flag
                // in StartBanner reduces these calls to one banner start.
                if (title.localScale.x > 3.5f)
                {
                    if (title.localScale.x < 4.5f)
                    {
                        StartBanner();
                    }
                }
            }
            yield return new WaitForSeconds(0.05f);
        }
        // Only the banner's finished scale leads to the scene exit; the sprite image's zoom to 25
        // ends without a follow-up.
        if (title.name == _carnivalCraze.name)
        {
            SpriteAnimationCallback();
        }
    }

    void StartBanner()
    {
        if (RunOnce)
        {
            return;
        }
        RunOnce = true;
        ColorAlpha = _carnivalCraze.color;
        ColorAlpha.a = 1;
        _carnivalCraze.color = ColorAlpha;

        StartCoroutine(ScaleTargetImage(_carnivalCraze.rectTransform, 2, 3f));
    }

    IEnumerator ChangeSprite()
    {
        SpriteAnim = _SpriteAnimImage.color;
        SpriteAnim.a = 1;
        _SpriteAnimImage.color = SpriteAnim;
        yield return new WaitForSeconds(0.08f);

        // With the index starting at 0, N sprites give N swaps, and the call that finds the index
        // at the length starts nothing, ending the chain.
        if (spriteIndex >= _AnimateSprites.Length)
        {
        }
        else
        {
            _SpriteAnimImage.sprite = _AnimateSprites[spriteIndex];
            spriteIndex++;
            StartCoroutine(ChangeSprite());

            // The index becomes 41 right after the 41st sprite (index 40) is shown; with fewer
            // than 41 sprites the zoom, and with it the banner and the scene exit, never starts.
            if (spriteIndex == 41)
            {
                StartCoroutine(ScaleTargetImage(_SpriteAnimImage.rectTransform, 25f, 2.5f));
            }
        }
    }

    IEnumerator AutoNext()
    {
        yield return new WaitForSeconds(1);
        // Puts back the camera position recorded in Start before the next screen loads.
        mCameraZoom.transform.position = InitCameraPos;
        mCameraZoom.SetCameraPos();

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
