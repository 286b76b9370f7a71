/*
 * Scores a thrown ball by colour. It tracks whether the ball is inside the cylinder trigger and
 * judges a slow basket contact against the current round's rule. It then retires the ball through
 * a delayed coroutine. Hitting the floor, lights, tubs, bases or discs ends the throw with no
 * score. DeActivateBall reports the result to PT_GameManager, hides the ball and resets its
 * MH_Control. Reset must run before the next throw, since it clears the once-per-throw flags.
 */
using UnityEngine;
using System.Collections;

public class PT_PaperBallScrpt : MonoBehaviour
{

    /// <summary>
    /// Set on the first settled basket contact so OnCollisionStay judges the ball only once per
    /// throw.
    /// </summary>
    private bool mbClsnStay;
    /// <summary>
    /// True while the ball is inside a trigger named Cylinder; basket contacts count only then.
    /// </summary>
    private bool flgInside;
    /// <summary>
    /// Set by the first DeActivateBall run so a second call in the same throw, from a wrong hit or
    /// a basket, reports nothing.
    /// </summary>
    private bool FlgSingleReset;
    private bool flgColorMatch;
    private MH_Control myControl;
    public Vector3 InitialPos;
    public Vector3 InitialRot;

    [SerializeField]
    private PT_GameManager.ColorStates type;
    private Rigidbody myRB;

    void Awake()
    {
        myControl = GetComponent<MH_Control>();
        myRB = GetComponent<Rigidbody>();
        InitialRot = transform.localEulerAngles;
    }

    public void Reset()
    {
        if (!myRB.isKinematic)
        {
            myRB.velocity *= 0;
            myRB.angularVelocity *= 0;
        }
        transform.localPosition = InitialPos;
        transform.localRotation = Quaternion.Euler(InitialRot);
        // Clearing all four flags, FlgSingleReset included, is what lets the next throw score
        // again.
        mbClsnStay = false;
        flgInside = false;
        FlgSingleReset = false;
        flgColorMatch = false;
    }

    void OnCollisionEnter(Collision mcollision)
    {
        // The tray is ignored entirely: no sound and no end of throw.
        if (mcollision.collider.gameObject.name == "Tray")
            return;
        // A wrong hit ends the throw with zero score, before any sound is chosen.
        if (CheckforWrongHit(mcollision.collider.gameObject.name))
        {
            StartCoroutine(DeActivateBall(true));
            return;
        }
        if (mcollision.gameObject.name.Contains("Disc"))
        {
            SoundManager.Instance.PlaySFX(enSFX.BallHitsWood,1);
        }

        // Basket rims play the wood sound; anything else not listed as a wrong hit plays a bounce.
        if (mcollision.gameObject.name.Contains("D_basket"))
        {
            SoundManager.Instance.PlaySFX(enSFX.BallHitsWood);
        }
        else
        {
            SoundManager.Instance.PlaySFX(enSFX.BallBounce);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Cylinder")
        {
            flgInside = true;
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "Cylinder")
        {
            flgInside = false;
        }
    }

    void OnCollisionStay(Collision collisionInfo)
    {
        if (MiniGameInterface.Instance.GameState == ISTATE.GAMEOVER)
            return; 
        
        if (!mbClsnStay)
        {
            if (flgInside)
            {
               
                // A basket contact counts only when it is slow, with relative speed under 10, so a
                // ball still bouncing off the rim is not judged yet.
                if (collisionInfo.gameObject.name.Contains("D_basket"))
                {
                    flgColorMatch = false;
                    if (collisionInfo.relativeVelocity.magnitude < 10)
                    {
                        mbClsnStay = true;

                        // The basket name suffix picks the basket id and the effect slot: 001
                        // gives id 1 and slot 0, 003 gives id 3 and slot 1, 004 gives id 4 and
                        // slot 2.
                        if (collisionInfo.gameObject.name.Contains("001"))
                        {
                            if (CheckBasket(1, type))
                            {
                                flgColorMatch = true;
                                PT_GameManager.Instance.FXScript.PlayFX(0);
                            }
                            else
                            {
                                PT_GameManager.Instance.FXScript.PlayFailFX(0);
                            }
                        }

                        if (collisionInfo.gameObject.name.Contains("003"))
                        {
                            if (CheckBasket(3, type))
                            {
                                flgColorMatch = true;
                                PT_GameManager.Instance.FXScript.PlayFX(1);
                            }
                            else 
                            {
                                PT_GameManager.Instance.FXScript.PlayFailFX(1);
                            }
                        }
                        if (collisionInfo.gameObject.name.Contains("004"))
                        {
                            if (CheckBasket(4, type))
                            {
                                flgColorMatch = true;
                                PT_GameManager.Instance.FXScript.PlayFX(2);
                            }
                            else 
                            {
                                PT_GameManager.Instance.FXScript.PlayFailFX(2);
                            }
                        }

                        // Retirement starts even when no suffix matched, in which case
                        // flgColorMatch stays false and the throw scores nothing.
                        StartCoroutine(DeActivateBall(false));
                    }

                }
                
            }
        }
    }

    IEnumerator DeActivateBall(bool isZeroScore)
    {
        // Waits a frame before checking FlgSingleReset; only the first call per throw passes, and
        // later ones end here.
        yield return null;
        StopCoroutine("DeActivateBall");
        if (!FlgSingleReset)
        {
            FlgSingleReset = true;
            yield return new WaitForSeconds(0.1f);
            if (isZeroScore)
            {
                // A wrong hit always reports no match, whatever basket state was recorded.
                PT_GameManager.Instance.HandleBallFall(type,false);
            }
            else
            {
                PT_GameManager.Instance.HandleBallFall(type,flgColorMatch );
            }
            myRB.isKinematic = true;
            gameObject.SetActive(false);
            PT_GameManager.Instance.BallThrown();
            flgInside = false;
            myControl.Reset();
        }
    }

    /// <summary>
    /// Name tests use Contains, so any object whose name merely includes one of these words, such
    /// as Floor_2, is a wrong hit.
    /// </summary>
    private bool CheckforWrongHit(string pName)
    {
        if (pName.Contains("Floor"))
        {
            return true;
        }

        if (pName.Contains("Lights"))
        {
            return true;
        }

        if (pName.Contains("Tubs_"))
        {
            return true;
        }
        if (pName.Contains("Base"))
        {
            return true;
        }
        if (pName.Contains("Disc"))
        {
            return true;
        }

        return false;
    }

    #region CHECK BASKET

    /// <summary>
    /// Rounds 1 to 3 accept one colour in every basket; rounds 4 to 6 give the baskets their own
    /// colours. Example: in round 5 a yellow ball in basket 3 returns true, while a yellow ball in
    /// basket 4 returns false. Any round outside 1 to 6 returns false.
    /// </summary>
    private bool CheckBasket(int BasketID, PT_GameManager.ColorStates pColor)
    {
        
        if(PT_GameManager.Instance.MiRound==1)
        {
            if (pColor == PT_GameManager.ColorStates.Red)
                return true;

        }
        else if(PT_GameManager.Instance.MiRound==2)
        {
            if (pColor == PT_GameManager.ColorStates.Yellow)
                return true;
        }
        else if (PT_GameManager.Instance.MiRound == 3)
        {
            if (pColor == PT_GameManager.ColorStates.Green)
                return true;
        }
        else if (PT_GameManager.Instance.MiRound == 4)
        {
            
            if (BasketID == 1 || BasketID == 3)
            {
                if (pColor == PT_GameManager.ColorStates.Red)
                    return true;
            }
            if (BasketID == 4)
            {
                if (pColor == PT_GameManager.ColorStates.Yellow)
                    return true;
            }
        }
        else if (PT_GameManager.Instance.MiRound == 5)
        {
            if (BasketID == 1 || BasketID == 3)
            {
                if (pColor == PT_GameManager.ColorStates.Yellow)
                    return true;
            }
            if (BasketID == 4)
            {
                if (pColor == PT_GameManager.ColorStates.Green)
                    return true;
            }
        }
        else if (PT_GameManager.Instance.MiRound == 6)
        {
            
            if (BasketID == 1)
            {
                if (pColor == PT_GameManager.ColorStates.Red)
                    return true;
            }
            if (BasketID == 3)
            {
                if (pColor == PT_GameManager.ColorStates.Yellow)
                    return true;
            }
            if (BasketID == 4)
            {
                if (pColor == PT_GameManager.ColorStates.Green)
                    return true;
            }
        }
       
        return false;
    }
    #endregion

}
