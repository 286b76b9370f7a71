/*
 * Screen that lays out the player's collected stuffies in three rows, one per JSON category, and
 * lets the user press and hold one to animate and enlarge it with looping sound. Initialise reads
 * the JSON from StuffieManager after a one-second delay and instantiates a copy of RefButton per
 * entry. It marks entries stamped after the last opening with a glow sprite, registers each image
 * with StuffieAnimControll, and sizes the scrolling holder to the widest row. The pointer handlers
 * share PointerOnImage and Counter with OnClickButton and pause the automatic animation through
 * StuffieAnimControll.StuffieRunning.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using UnityEngine.UI;
using System;

public class StuffieUI : BaseGUI
{
    [SerializeField] private Transform[] arrGameHeader;

    [SerializeField] private GameObject RefButton;

    public RectTransform _StuffieElementHolder;

    private JSONNode jndata;

    private float CDKStuffieWidth;
    private float HSStuffieWidth;
    private float TOFStuffieWidth;

    /// <summary>
    /// Entry counts per row, kept as floats so they can go through FindingBiggest with the widths;
    /// the TOF values track the PT list and the HS values the MH list.
    /// </summary>
    private float CDKTotalStuffies;
    private float HSTotalStuffies;
    private float TOFTotalStuffies;

    private float CDKTotalWidth;
    private float HSTotalWidth;
    private float TOFTotalWidth;

    private int Spacing;

    private int mIRandom = 0;
    private bool PointerOnImage = false;

    RectTransform pRectValue;

    Quaternion InitialRot;

    Vector3 InitialScale;

    /// <summary>
    /// Counter is 1 while a pressed stuffie is enlarged and returns to 0 after release; Interacting
    /// becomes true after the first enlargement.
    /// </summary>
    int Counter = 0;

    bool Interacting =false;

    void Awake()
    {
        Spacing = 10;
        StartCoroutine(Initialise());
        // The canvas renders through the camera of the scene object named StuffiePageCamera.
        ThisCanvas.GetComponent<Canvas>().worldCamera = GameObject.Find("StuffiePageCamera").GetComponent<Camera>();
    }
    void OnEnable() 
    {
        this.EnableCanvasInput = true;

        ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Treasurechest", null);
    }

    public void OnPointerDownOnImage(GameObject pObject)
    {
        // Repeated down events while a stuffie is already held are ignored; StuffieRunning stops
        // StuffieAnimControll from starting its own animation pass.
        if (PointerOnImage)
            return;
        StuffieAnimControll.StuffieRunning = true;
        PointerOnImage = true;
        OnClickButton(pObject);
        StartCoroutine("PlaySfxRandomly");
    }

    IEnumerator PlaySfxRandomly()
    {
        if(!PointerOnImage)
         StopCoroutine(PlaySfxRandomly());
        while(PointerOnImage)
        {
            // Random.Range with int bounds excludes the upper one, so the clip index is 0 or 1,
            // repeated every two seconds while held.
            mIRandom = UnityEngine.Random.Range(0, 2);
            SoundManager.Instance.PlaySFX(enSFX.Stuffie, mIRandom);
            yield return new WaitForSeconds(2);
        }
    }

    public void OnPointerUpOnImage(GameObject pObject)
    {
        if (!PointerOnImage)
            return;
        // Cleared before OnClickButton so that call takes the release branch and shrinks the
        // stuffie back.
        PointerOnImage = false;
        StopCoroutine("PlaySfxRandomly");
        OnClickButton(pObject);
        StuffieAnimControll.StuffieRunning = false;
        // Restarts the automatic animation cycle three seconds from now.
        GetComponentInChildren<StuffieAnimControll>().StuffieUICallBack();
    }

    public override void OnCallBack(string pReturnString)
    {
        EnableCanvasInput = true;
        base.OnCallBack(pReturnString);
		
    }
	
    public override void ButtonOnClick(GameObject argButton)
    {
        if (argButton.name == "BtnExit")
        {
			// Input goes off first so no further clicks or Escape reach this screen while it
			// closes; any leftover fade effect instance is removed before the subscreen closes.
			EnableCanvasInput = false;

            if (GameObject.Find("FadeInOutEffect(Clone)") != null) {
				Destroy(GameObject.Find("FadeInOutEffect(Clone)").gameObject);
			}	

			UIManager.Instance.CloseSubscreen(); // Just close it.
            SoundManager.Instance.PlaySFX(enSFX.Treasurechest, 1);
        }
    }

    public override void OnBackButton()
    {
        UIManager.Instance.CloseSubscreen();
    }

    void OnClickButton(GameObject pObject)
    {
        if (Counter > 1)
            return;

        if (PointerOnImage)
        {
            if (Counter == 1)
                return;
            Counter++;
            // Records the current scale as the target for release and starts the image's curve
            // animation.
            pRectValue = pObject.GetComponent<RectTransform>();
            InitialRot = Quaternion.Euler(Vector3.zero);
            InitialScale = pRectValue.localScale;
            pObject.GetComponent<AnimationWithCurves>().Animate();

            // Steps the scale toward 1.5 times the recorded scale, by at most twice Time.deltaTime
            // per MoveTowards call, until the two are equal; from (1,1,1) the target is
            // (1.5,1.5,1.5).
            while (pRectValue.localScale != InitialScale * 1.5f)
            {
                pRectValue.localScale = Vector3.MoveTowards(pRectValue.localScale, InitialScale * 1.5f, Time.deltaTime * 2);
                new WaitForSeconds(0.01f);
            }
            Interacting = true;
        }
        else
        {
            // A release with no recorded press has nothing to restore, so it returns.
            if (!Interacting)
                return;
            while (pRectValue.localScale != InitialScale)
            {
                pRectValue.localScale = Vector3.MoveTowards(pRectValue.localScale, InitialScale, Time.deltaTime * 2);
                new WaitForSeconds(0.01f);
            }
            pObject.GetComponent<AnimationWithCurves>().StopAnimating();
            // Restores the image to zero rotation and unlocks the next press by resetting Counter.
            pRectValue.localRotation = InitialRot;
            Counter = 0;
        }
    }

    IEnumerator Initialise()
    {
        // Waits one second before reading StuffieManager's JSON string.
        yield return new WaitForSeconds(1.0f);
                // The current UTC time serves as the default last-opened time when none is stored,
                // and the variable is then reused as the parse target for each entry's timestamp.
                DateTime stuffieTime = DateTime.UtcNow;

        jndata = JSONNode.Parse(StuffieManager.Instance.JnDataAsString);

        CDKTotalStuffies = jndata["CDK"].Count;

        // Without a stored value, the default is now, so on a first opening only entries stamped
        // later than now glow; an unparseable stored value also falls back to now.
        string strTime = PlayerPrefs.GetString("StuffieLastOpened", stuffieTime.ToString("G"));
        DateTime Lastopened;
        if (!DateTime.TryParse(strTime, out Lastopened))
            Lastopened = stuffieTime;

        // Iterates from the last entry down, so the last JSON element becomes the row's first
        // child.
        for (int i = jndata["CDK"].Count -1; i > -1; i--)
        {
            GameObject goItem = Instantiate(RefButton);
            goItem.SetActive(true);                

            strTime = jndata["CDK"][i]["TS"].Value;
            // An unparseable TS falls back to the current time.
            if (!DateTime.TryParse(strTime, out stuffieTime))
                stuffieTime = DateTime.UtcNow; 

            // Entries stamped after Lastopened get the glow sprite and a StuffieItem (category 1
            // in this row); older ones get the plain sprite.
            if ((stuffieTime - Lastopened).TotalSeconds > 0)
            {
                goItem.transform.FindChild("StuffieRef").GetComponent<Image>().sprite = StuffieManager.Instance.GetGlowfromID(jndata["CDK"][i]["ID"].ToString(), 1);
                goItem.AddComponent<StuffieItem>().ResetAfterSometime(jndata["CDK"][i]["ID"].ToString(), 1);
            }
            else
                goItem.transform.FindChild("StuffieRef").GetComponent<Image>().sprite = StuffieManager.Instance.GetStuffiefromID(jndata["CDK"][i]["ID"].ToString(), 1);

            // Registers the image child rather than the button, so StuffieAnimControll checks and
            // animates the image.
            StuffieAnimControll.StuffieOnScreen.Add(goItem.transform.FindChild("StuffieRef").gameObject);

            float pScale = StuffieManager.Instance.getSizefromStar(jndata["CDK"][i]["Size"].AsInt);
            LayoutElement layout = goItem.GetComponent<LayoutElement>();

            goItem.transform.SetParent(arrGameHeader[0]);
            goItem.transform.localScale = Vector3.one;
            Vector3 Pos = goItem.transform.localPosition;
            Pos.z = 0;
            goItem.transform.localPosition = Pos;

            RectTransform StuffieRefRect = goItem.transform.FindChild("StuffieRef").GetComponent<RectTransform>();
            // Uses the prefab's preferredHeight as the base, since 198 is assigned only further
            // down; for example, a base of 100 and a pScale of 1.35 gives a 135 by 135 image.
            StuffieRefRect.sizeDelta = new Vector2(layout.preferredHeight * pScale, layout.preferredHeight * pScale);

            layout.preferredWidth = 198;
            CDKStuffieWidth = layout.preferredWidth;
            // Each entry adds 198 to the row width, so a row of n entries totals 198 times n.
            CDKTotalWidth += CDKStuffieWidth;
            layout.preferredHeight = 198;
        }

        TOFTotalStuffies = jndata["PT"].Count;

        // Same steps as the CDK row, using category 2 and the second header.
        for (int i = jndata["PT"].Count - 1; i > -1; i--)
        {
            GameObject goItem = Instantiate(RefButton);
            goItem.SetActive(true);

            strTime = jndata["PT"][i]["TS"].Value;
            if (!DateTime.TryParse(strTime, out stuffieTime))
                stuffieTime = DateTime.UtcNow; 

            if ((stuffieTime - Lastopened).TotalSeconds > 0)
            {
                goItem.transform.FindChild("StuffieRef").GetComponent<Image>().sprite = StuffieManager.Instance.GetGlowfromID(jndata["PT"][i]["ID"].ToString(), 2);
                goItem.AddComponent<StuffieItem>().ResetAfterSometime(jndata["PT"][i]["ID"].ToString(), 2);
            }
            else
                goItem.transform.FindChild("StuffieRef").GetComponent<Image>().sprite = StuffieManager.Instance.GetStuffiefromID(jndata["PT"][i]["ID"].ToString(), 2);

            StuffieAnimControll.StuffieOnScreen.Add(goItem.transform.FindChild("StuffieRef").gameObject);

            float pScale = StuffieManager.Instance.getSizefromStar(jndata["PT"][i]["Size"].AsInt);
            LayoutElement layout = goItem.GetComponent<LayoutElement>();

            goItem.transform.SetParent(arrGameHeader[1]);
            goItem.transform.localScale = Vector3.one;
            Vector3 Pos = goItem.transform.localPosition;
            Pos.z = 0;
            goItem.transform.localPosition = Pos;

            RectTransform StuffieRefRect = goItem.transform.FindChild("StuffieRef").GetComponent<RectTransform>();
            StuffieRefRect.sizeDelta = new Vector2(layout.preferredHeight * pScale, layout.preferredHeight * pScale);

            layout.preferredWidth = 198;
            TOFStuffieWidth = layout.preferredWidth;
            TOFTotalWidth += TOFStuffieWidth;
            layout.preferredHeight = 198;
        }

        HSTotalStuffies = jndata["MH"].Count;

        // Same steps again for MH, using category 0 and the third header.
        for (int i = jndata["MH"].Count - 1; i > -1; i--)
        {
            GameObject goItem = Instantiate(RefButton);
            goItem.SetActive(true);

            strTime = jndata["MH"][i]["TS"].Value;
            if (!DateTime.TryParse(strTime, out stuffieTime))
                stuffieTime = DateTime.UtcNow; 

            if ((stuffieTime - Lastopened).TotalSeconds > 0)
            {
                goItem.transform.FindChild("StuffieRef").GetComponent<Image>().sprite = StuffieManager.Instance.GetGlowfromID(jndata["MH"][i]["ID"].ToString(), 0);
                goItem.AddComponent<StuffieItem>().ResetAfterSometime(jndata["MH"][i]["ID"].ToString(), 0);
            }
            else
                goItem.transform.FindChild("StuffieRef").GetComponent<Image>().sprite = StuffieManager.Instance.GetStuffiefromID(jndata["MH"][i]["ID"].ToString(), 0);

            StuffieAnimControll.StuffieOnScreen.Add(goItem.transform.FindChild("StuffieRef").gameObject);

            float pScale = StuffieManager.Instance.getSizefromStar(jndata["MH"][i]["Size"].AsInt);
            LayoutElement layout = goItem.GetComponent<LayoutElement>();

            goItem.transform.SetParent(arrGameHeader[2]);
            goItem.transform.localScale = Vector3.one;
            Vector3 Pos = goItem.transform.localPosition;
            Pos.z = 0;
            goItem.transform.localPosition = Pos;

            RectTransform StuffieRefRect = goItem.transform.FindChild("StuffieRef").GetComponent<RectTransform>();
            StuffieRefRect.sizeDelta = new Vector2(layout.preferredHeight * pScale, layout.preferredHeight * pScale);

            layout.preferredWidth = 198;
            HSStuffieWidth = layout.preferredWidth;
            HSTotalWidth += HSStuffieWidth;
            layout.preferredHeight = 198;
        }
        // Stores this opening time so the next visit glows only entries stamped after now.
        PlayerPrefs.SetString("StuffieLastOpened", DateTime.UtcNow.ToString("G"));
        PlayerPrefs.Save();

        Vector3 HolderTempPos = _StuffieElementHolder.transform.localPosition;
        float LargeWidth = FindingBiggest(CDKTotalWidth, HSTotalWidth, TOFTotalWidth);
        float LargeStuffieCount = FindingBiggest(CDKTotalStuffies, HSTotalStuffies, TOFTotalStuffies);
        // Worked example: rows of 3, 5 and 2 entries give widths 594, 990 and 396; 990 plus 5
        // times 10 spacing plus 200 is 1240, and the holder moves to x = 620.
        LargeWidth = LargeWidth + (LargeStuffieCount * Spacing);
        LargeWidth = LargeWidth + 200;
        HolderTempPos.x = LargeWidth / 2;
        _StuffieElementHolder.transform.localPosition = HolderTempPos;
        _StuffieElementHolder.sizeDelta = new Vector2(LargeWidth, 0); 
    }

    private float FindingBiggest(float a,float b, float c)
    {
        // Ties return the earlier argument; the final 0 is reached only when every comparison
        // fails, as with NaN.
        if (a >= b && a >= c)
            return a;
        else if (b >= a && b >= c)
            return b;
        else if (c >= a && c >= b)
            return c;
        return 0;
    }
}
