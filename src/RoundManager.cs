/*
 * Sets up each round's fruit balls: it picks which balls to show by color, places them on spawn
 * spots and counts throws until the round ends. Awake caches each ball's PT_PaperBallScrpt and
 * MH_Control and hides the ball, and UpdateCam later gives every control a camera and target.
 * SetRound clears the selection, marks balls through GetIndex by the round's color mix and starts
 * LoadFruits, which enables the marked balls one at a time. BallThrown counts down the static
 * fruit count and asks PT_GameManager for the next round when it reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoundManager : MonoBehaviour {

    public static int RoundID = 0;
    /// <summary>
    /// Static, so every instance shares it; SetRound sets it and BallThrown counts it down.
    /// </summary>
    static int roundFruitcount;

    static public int Thrown = 0;
    /// <summary>
    /// A count of 5 with Thrown at 2 gives 3.
    /// </summary>
    static public int FruitsRemaining
    {
        get { return roundFruitcount - Thrown; }
    }

    [SerializeField] Transform[] arrSpots;

    [SerializeField] GameObject[] arrBalls;
    PT_PaperBallScrpt[] refBall;
    MH_Control[] refControl;
    bool[] arrSelected;

    [SerializeField] GameObject psBallAppearance;

    public int Round;
    // Use this for initialization
    void Awake ()
    {
        refBall = new PT_PaperBallScrpt[arrBalls.Length];
        refControl = new MH_Control[arrBalls.Length];
        arrSelected = new bool[arrBalls.Length];

        for( int i = 0; i < refBall.Length; i++)
        {
            GameObject _g = arrBalls[i];
            _g.name = "Ball " + i;
            // Records each ball's starting local position before it is hidden; LoadFruits later
            // overwrites it with a spot position.
            _g.GetComponent<PT_PaperBallScrpt>().InitialPos = arrBalls[i].transform.localPosition;
            // Camera and target stay null until UpdateCam supplies them.
            _g.GetComponent<MH_Control>().mcFlickCamera = null;
            _g.GetComponent<MH_Control>().mtDestination = null;

            refBall[i] = _g.GetComponent<PT_PaperBallScrpt>();
            refControl[i] = _g.GetComponent<MH_Control>();

            _g.SetActive(false);
        }
    }

    public void UpdateCam(Camera pCam,Transform pTarget)
    {
        for (int i = 0; i < refBall.Length; i++)
        {
            refBall[i].GetComponent<MH_Control>().mcFlickCamera = pCam;
            refBall[i].GetComponent<MH_Control>().mtDestination = pTarget;
        }
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
    public void SetRound(int pRound)
    {
        Round = pRound;
        int _index;

        //First Disable all balls;
        for (int i = 0; i < arrBalls.Length; i++)
        {
            arrBalls[i].SetActive(false);
        }

        // Random.Range with ints excludes the upper bound, giving 6–12, but the next line makes
        // the count 5. That number limits how many spots LoadFruits fills and how many BallThrown
        // calls end the round.
        roundFruitcount = Random.Range(6, 13);
        roundFruitcount = 5;
        // GetIndex rejects marked indices, so marks left from the last round would shrink the
        // pool.
        for (int i = 0; i < arrSelected.Length; i++)
        {
            arrSelected[i] = false;
        }

        // Each branch marks five balls: rounds 1–3 use one color, round 4 three red and two
        // yellow, round 5 three yellow and two green, round 6 two red, two yellow and one green.
        // Any other round marks none, so no ball appears.
        if (pRound == 1)
        {
            //TOTAL 5
            PT_GameManager.ColorStates _RColor = PT_GameManager.ColorStates.Red;
            _index = GetIndex(_RColor, pRound);
            arrSelected[_index] = true;
            
            _index = GetIndex(_RColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_RColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_RColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_RColor, pRound);
            arrSelected[_index] = true;
        }
        else if (pRound == 2)
        {
          PT_GameManager.ColorStates _YColor = PT_GameManager.ColorStates.Yellow;
            _index = GetIndex(_YColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_YColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_YColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_YColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_YColor, pRound);
            arrSelected[_index] = true;
        }
        else if (pRound == 3)
        {
            PT_GameManager.ColorStates _GColor = PT_GameManager.ColorStates.Green;
            _index = GetIndex(_GColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_GColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_GColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_GColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_GColor, pRound);
            arrSelected[_index] = true;
        }
        else if (pRound == 4)
        {
            //TOTAL 5
            PT_GameManager.ColorStates _RColor = PT_GameManager.ColorStates.Red;
            _index = GetIndex(_RColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_RColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_RColor, pRound);
            arrSelected[_index] = true;

            PT_GameManager.ColorStates _YColor = PT_GameManager.ColorStates.Yellow;
            _index = GetIndex(_YColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_YColor, pRound);
            arrSelected[_index] = true;
        }
        else if (pRound == 5)
        {
            PT_GameManager.ColorStates _YColor = PT_GameManager.ColorStates.Yellow;
            _index = GetIndex(_YColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_YColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_YColor, pRound);
            arrSelected[_index] = true;
            PT_GameManager.ColorStates _GColor = PT_GameManager.ColorStates.Green;
            _index = GetIndex(_GColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_GColor, pRound);
            arrSelected[_index] = true;
        }
        else if (pRound == 6)
        {
            PT_GameManager.ColorStates _RColor = PT_GameManager.ColorStates.Red;
            _index = GetIndex(_RColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_RColor, pRound);
            arrSelected[_index] = true;

            PT_GameManager.ColorStates _YColor = PT_GameManager.ColorStates.Yellow;
            _index = GetIndex(_YColor, pRound);
            arrSelected[_index] = true;
            _index = GetIndex(_YColor, pRound);
            arrSelected[_index] = true;

            PT_GameManager.ColorStates _GColor = PT_GameManager.ColorStates.Green;
            _index = GetIndex(_GColor, pRound);
            arrSelected[_index] = true;
        }

        StartCoroutine(LoadFruits());
    }

    public void Disable()
    {
        for (int i = 0; i < arrBalls.Length; i++)
        {
            arrBalls[i].SetActive(false);
        }
    }
    /// <summary>
    /// Returns an unused random index within the range of the given color.
    /// </summary>
    /// <param name="pColor"></param>
    /// <param name="pCurRound"></param>
    /// <returns></returns>
    private int GetIndex(PT_GameManager.ColorStates pColor,int pCurRound)
    {
        int _fromRange;
        int _toRange;

        // Each color owns a block of nine indices (red 0–8, yellow 9–17, green 18–26), so arrBalls
        // needs at least 27 entries.
        if (pColor == PT_GameManager.ColorStates.Red)
        {
            _fromRange = 0;
            _toRange = 9;
        }
        else if (pColor == PT_GameManager.ColorStates.Yellow)
        {
            _fromRange = 9;
            _toRange = 18;
        }
        else if (pColor == PT_GameManager.ColorStates.Green)
        {
            _fromRange = 18;
            _toRange = 27;
        }
        else
        {
            // Any other color returns 0 without checking whether that index is already marked.
            return 0;
        }

        // Before round 4 the last three of each block are left out, e.g. red draws from 0–5, since
        // the int upper bound is exclusive.
        if(pCurRound<4)
        {
            _toRange -= 3;
        }
        int refIndex = Random.Range(_fromRange, _toRange);
        bool _generateNewVal = true;

        // Redraws until an unmarked index comes up. Each round asks for at most five of one color
        // from a pool of six or nine, so a free index always exists.
        while (_generateNewVal)
        {
            _generateNewVal = false;
            if (arrSelected[refIndex])
            {
                _generateNewVal = true;
                refIndex = Random.Range(_fromRange, _toRange);
            }
        }

        return refIndex;
    }

    /// <summary>
    /// Called after each throw, 
    /// </summary>
    public void BallThrown()
    {
        // With a count of 5, the fifth call ends the round through
        // PT_GameManager.Instance.SetRound.
        roundFruitcount--;
        if (roundFruitcount <= 0)
        {            
            PT_GameManager.Instance.SetRound();
        }
    }
    void EnableBall(int pIndex)
    {        
        refBall[pIndex].gameObject.SetActive(true);
        refControl[pIndex].Reset();
        refBall[pIndex].Reset();
    }


    IEnumerator LoadFruits()
    {
        int k = 0;
        // Walks balls in index order and waits 0.02 s per index, marked or not, so marked balls
        // take spots in ascending order. In round 4 the reds fill spots 0–2 and the yellows spots
        // 3–4.
        for (int i = 0; i < arrSelected.Length; i++)
        {
            yield return new WaitForSeconds(0.02f);
            if (arrSelected[i])
            {
                // The spot's local position is used as a world position here, shifted 0.3 down and
                // 0.3 forward; the effect is destroyed after one second.
                GameObject psBallAppearing = Instantiate(psBallAppearance, arrSpots[k].transform.localPosition-Vector3.up*0.3f+Vector3.forward*0.3f, Quaternion.identity) as GameObject;          
                Destroy(psBallAppearing, 1.0f);
                // Both the ball script and its control get the spot before EnableBall calls their
                // Reset methods.
                refBall[i].InitialPos = arrSpots[k].transform.localPosition;
                refControl[i].initPos = arrSpots[k].transform.localPosition;
                EnableBall(i);
                SoundManager.Instance.PlaySFX(enSFX.BasketballBounce, 1);
                k++;
                // Setting i past the end stops the loop once the round's count of balls is placed;
                // arrSpots needs at least that many entries.
                if (k == roundFruitcount)
                {
                    i = arrSelected.Length;
                }
            }
            
        }
    }
}
