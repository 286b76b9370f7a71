/*
 * Shows the end-of-round panel: it reads a game-over flag and a round count from the JSON that the
 * calling screen passed in, switches on the matching round marker, and swaps the next button's
 * sprite to a retry sprite on game over. Button clicks are routed by object name; the next button
 * reports one of three results to the caller depending on game over and round count. The treasure
 * button scales the chest up, spawns a particle object, and after 2.5 s opens the StuffieUI
 * subscreen; its callback re-enables input and resets the chest.
 */
using System.Collections;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class RoundCompleteUI : BaseGUI
{
    [SerializeField]
    private Sprite spNext, spRetry;
    [SerializeField]
    private Image btnNext;
    [SerializeField]
    private Button btTreasureChest;
    [SerializeField]
    private GameObject FadeInoutStuffie;
    [SerializeField]
    private GameObject[] _RoundInfo;
    private JSONNode JDataFromCaller;
    private bool isGameover;
    private int mIRoundCount;
    private float Alpha;
    private Transform mt_ParticlesObject;
    private Vector3 InitScale;
    /// <summary>
    /// True from a treasure click until StuffieUI calls back; while set, the back button is
    /// ignored.
    /// </summary>
    private bool IsAnimPlaying;
    private void OnEnable()
    {
        EnableCanvasInput = true;
    }

    void Awake()
    {
        Init();
        InitScale = btTreasureChest.transform.localScale;
        btTreasureChest.transform.localScale = InitScale;
    }
    void Start()
    {

        JDataFromCaller = JSONNode.Parse(UIManager.Instance.GetCurrentCallback().MsDataForCalled);

        // A missing or empty key leaves the field at its default, so the screen then treats the
        // round as round 0 and not game over.
        if (!string.IsNullOrEmpty(JDataFromCaller["isGameover"].Value))
        {
            isGameover = JDataFromCaller["isGameover"].AsBool;
        }
        if (!string.IsNullOrEmpty(JDataFromCaller["RoundCount"].Value))
        {
            mIRoundCount = JDataFromCaller["RoundCount"].AsInt;
        }
        UpdateRoundInfo(mIRoundCount);
        if (isGameover)
        {
            btnNext.sprite = spRetry;
        }
    }

    private void UpdateRoundInfo(int pIndex)
    {
        // The round count is used directly as an index, so it must lie within the length of
        // _RoundInfo or this throws.
        _RoundInfo[pIndex].SetActive(true);
    }

    IEnumerator OpenTreasury(RectTransform Treasury)
    {
        yield return null;
        StartCoroutine(ScaleTreasury(Treasury));
        mt_ParticlesObject = Instantiate(FadeInoutStuffie).transform;
        // Invoke looks the method up by name, so renaming Stuffie breaks the delayed hand-off.
        Invoke("Stuffie", 2.5f);
        SoundManager.Instance.PlaySFX(enSFX.Stuffie, 2);
    }

    public override void ButtonOnClick(GameObject argButton)
    {
        SoundManager.Instance.PlaySFX(enSFX.ButtonClk);
        switch (argButton.name)
        {
            case "BtnNext":
                // For example, game over with RoundCount 6 sends "GameLoad", with RoundCount 3
                // sends "Reload", and any count without game over sends "Nextround".
                if (!isGameover)
                {
                    ExitAnimation.Animate();
                    SetDataForCaller("Nextround");
                    UIManager.Instance.CloseSubscreen();
                }
                else if (isGameover && mIRoundCount > 5)
                {
                    SetDataForCaller("GameLoad");
                    UIManager.Instance.CloseSubscreen();

                }
                else if (isGameover && mIRoundCount < 6)
                {
                    SetDataForCaller("Reload");
                    UIManager.Instance.CloseSubscreen();
                }
                
                break;

            case "BtnExit":
                MiniGameManager.Instance.SetInterfaceState(ISTATE.EXIT);
                break;

            case "BtnTreasure":
                EnableCanvasInput = false;
                IsAnimPlaying = true;
                SoundManager.Instance.PlaySFX(enSFX.Treasurechest);
                // Vector3.Equals compares exactly, so only a chest at precisely 0.7 scale skips
                // the opening animation, while input stays disabled either way.
                if (!argButton.GetComponent<RectTransform>().localScale.Equals(Vector3.one * .7f))
                {
                    StartCoroutine(OpenTreasury(argButton.GetComponent<RectTransform>()));
                }
                break;

        }
    }

    public override void OnBackButton()
    {
        if (IsAnimPlaying)
        {
            return;
        }
        MiniGameManager.Instance.SetInterfaceState(ISTATE.EXIT);
    }

    void Stuffie()
    {

        EnableCanvasInput = false;
        btTreasureChest.transform.localScale = InitScale;
        UIManager.Instance.LoadSubscreen("StuffieUI", this);
        // The particle object is destroyed one second after the subscreen opens.
        Destroy(mt_ParticlesObject.gameObject,1);
    }

    IEnumerator ScaleTreasury(RectTransform Treasury)
    {
        // From scale 1 the vector distance to 4 is about 5.2, so at 3 units per second the chest
        // settles in about 1.7 s, before Stuffie resets it at 2.5 s.
        while (!Treasury.localScale.Equals(Vector3.one * 4f))
        {
            Treasury.localScale = Vector3.MoveTowards(Treasury.localScale, Vector3.one * 4f, Time.deltaTime * 3f);
            yield return new WaitForSeconds(0.01f);
        }
    }

    public override void OnCallBack(string pReturnString)
    {
        EnableCanvasInput = true;
        IsAnimPlaying = false;
        btTreasureChest.transform.localScale = InitScale;
        
        base.OnCallBack(pReturnString);
    }
}
