/*
 * Reacts to the ball's collisions by playing a sound for the surface it hit, hiding its trail
 * except on "BallCrate", and turning gravity on; the first landing on the floor, platform or wall
 * starts timers that set a game-state flag and then hide the ball, and Reset undoes all of this.
 */
using UnityEngine;


public class CdkBallHandler : MonoBehaviour
{
    Cdk_GameStateManager refGs;
    public static bool flgLevelOver = false;
    private bool flgOneTime = false;
    public Vector3 InitialPos;

    void Awake()
    {
        InitialPos = gameObject.transform.localPosition;
    }

    void Start()
    {
        refGs = Cdk_GameStateManager.Instance;
    }
    public void Reset()
    {
        // Cancels pending timers so a ball that was reset is not hidden later.
        CancelInvoke();
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        gameObject.transform.localPosition = InitialPos;
        flgOneTime = false;
        gameObject.GetComponent<TrailRenderer>().enabled = true;
        GetComponent<MH_Control>().Reset();
    }
    void OnCollisionEnter(Collision coll)
    {
        // Hits on "TrayBlocks" are ignored entirely.
        if (coll.gameObject.name == "TrayBlocks")
            return;

        Playsound(coll.gameObject.name);

        if (coll.gameObject.name != "BallCrate")
        {
            gameObject.GetComponent<TrailRenderer>().enabled = false;
        }

        if (gameObject.GetComponent<Collider>())
        {
            Rigidbody rg = gameObject.GetComponent<Rigidbody>();
            rg.useGravity = true;

            if (coll.gameObject.name == "Cdk_Plane" || coll.gameObject.name == "PlatformBox" ||coll.gameObject.name == "Cdkwall")
            {
                // Makes the timers start only once per reset, even across several bounces.
                if (!flgOneTime)
                {
					flgOneTime = true;
                    Invoke("EnableAttendence", 0.2f);
                    Invoke("Deactivate", 3);
                }
            }

       
        }
    }
    void EnableAttendence() {
        refGs.FlgGiveAttendence = true;
    
    }
    void Deactivate()
    {
        gameObject.SetActive(false);

    }
    void Playsound(string objName)
    {
        // "CdkTableBoard" plays the wood sound but does not start the landing timers.
        switch (objName) {
            case "Cdkwall":
            case "CdkTableBoard":
                SoundManager.Instance.PlaySFX(enSFX.BallHitsWood,0);
            break;
            case "Cdk_Plane":
                SoundManager.Instance.PlaySFX(enSFX.BallBounce,0);
            break;
            default:
            break;
       
        }
    }
}
