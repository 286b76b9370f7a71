/*
 * Follows one can struck by balls, using static counters shared by every can to tell
 * Cdk_GameStateManager when a throw can be judged. A can counts as settled when it is slow,
 * already fallen, or when all cans are down. CheckGameCondition runs once the settled or fallen
 * count reaches the level's CanNumber. An explosive can stays explosive for 5 seconds after being
 * set, flashing during the last 2, and explodes if hit or fallen meanwhile. Init restores pose,
 * flags and counters for a new round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cdkCanHandler : MonoBehaviour
{
    /// <summary>
    /// Shared by all cans: how many have settled and been counted this throw. Each can adds itself
    /// once and removes itself if it moves again before falling.
    /// </summary>
    private static int attendenceCount;
    /// <summary>
    /// Fallen cans across the level; compared with the level's CanNumber to detect a full clear.
    /// </summary>
    public static int totalFallenCount;
    public static int turnFallenCount;

    private Cdk_GameStateManager refGs;
    private Transform mytransform;
    private bool FlgAttendence;
    private bool FlgFallen;
    private bool flgFX;

    private Vector3 initialPos;
    private Vector3 initialRot;
    private bool flgtrigger;

    private bool isExposive;
    private CanStates canState;
    private bool flgSound = true;

    [SerializeField]
    private ParticleSystem psFX;
    [SerializeField]
    private ParticleSystem psExplosion;

    private Material nonTNTmaterial;
    private CanTrigger cantrigger;
    /// <summary>
    /// A speed at or below 0.1 counts as at rest for attendance; above it, a counted can that has
    /// not fallen is uncounted.
    /// </summary>
    private static float thVelocity = 0.1f;

    public bool isFallen
    {
        get
        {
            return FlgFallen;
        }
    }

    public CanStates CanState
    {
        get
        {
            return canState;
        }
    }

    public bool IsExposive
    {
        get
        {
            return isExposive;
        }

        set
        {
            isExposive = value;
            if (isExposive)
            {
                Invoke("EnableFlashing", 3);
            }
            else
            {
                GetComponent<Renderer>().material = nonTNTmaterial;
            }
        }
    }
    void DisableExplosive()
    {
        IsExposive = false;
        StopCoroutine(Flashing());
        if (FlgFallen)
            GetComponent<Renderer>().material = nonTNTmaterial;
    }

    void EnableFlashing()
    {
        // DisableExplosive is scheduled even when the object is inactive and no flashing starts,
        // so the explosive window still closes after 2 seconds.
        if (gameObject.activeInHierarchy)
            StartCoroutine(Flashing());
        Invoke("DisableExplosive", 2);
    }

    /// <summary>
    /// Alternates every 0.3 seconds, white first because isRed flips before the first wait. The
    /// loop ends as soon as isExposive is cleared, leaving the can white.
    /// </summary>
    IEnumerator Flashing()
    {
        bool isRed = true;
        while (isExposive)
        {
            
            isRed = !isRed;
            yield return new WaitForSeconds(0.3f);
            if (isRed)
                GetComponent<Renderer>().material.color = Color.red;
            else
                GetComponent<Renderer>().material.color = Color.white;
        }

        if (FlgFallen)
            GetComponent<Renderer>().material.color = Color.white;
        else
            GetComponent<Renderer>().material.color = Color.white;
    }
    #region MONO_FUNCTION
    void ChangeMass()
    {
        if (refGs.CanMass <= 0)
            gameObject.GetComponent<Rigidbody>().mass = 1;
        else
        gameObject.GetComponent<Rigidbody>().mass = refGs.CanMass;
    }

    void OnDestroy()
    {
        // The counters are static, so destroying any one can clears them for every can.
        totalFallenCount = 0;
        turnFallenCount = 0;
        attendenceCount = 0;
        FlgAttendence = false;
        FlgFallen = false;
        flgtrigger = false;
    }

    void Awake()
    {
        initialPos = transform.position;
        initialRot = transform.localRotation.eulerAngles;
        cantrigger=GetComponentInChildren<CanTrigger>();
    }

    void Start()
    {
        mytransform = gameObject.transform;
        refGs = Cdk_GameStateManager.Instance;

        totalFallenCount = 0;
        turnFallenCount = 0;
        attendenceCount = 0;
        FlgAttendence = false;
        FlgFallen = false;
        enabled = true;
        flgtrigger = false;
        flgFX = false;
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        canState = CanStates.Placed;
    }

    void OnEnable()
    {
        
    }

    #endregion

    public void Init()
    {
        if (mytransform == null)
            mytransform = gameObject.transform;

        if (refGs == null)
            refGs = Cdk_GameStateManager.Instance;

        mytransform.GetComponent<Rigidbody>().isKinematic = false;
        mytransform.GetComponent<Rigidbody>().velocity *= 0;
        mytransform.GetComponent<Rigidbody>().angularVelocity *= 0;
        mytransform.localRotation = Quaternion.Euler(initialRot);
        mytransform.position = initialPos;
        // Every can's Init clears the shared counters, so calling it on all cans before a round
        // gives a clean start.
        totalFallenCount = 0;
        turnFallenCount = 0;
        attendenceCount = 0;
        FlgAttendence = false;
        FlgFallen = false;
        enabled = true;
        flgtrigger = false;
        flgFX = false;
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        canState = CanStates.Placed;
        nonTNTmaterial = GetComponent<Renderer>().material;
    }

    public static void Reset()
    {
        // Clears the per-turn counts but keeps totalFallenCount, so fallen cans stay counted
        // across turns of the level.
        attendenceCount = 0;
        turnFallenCount = 0;

    }

    public void ResetAttendence()
    {
        CancelInvoke();
        FlgAttendence = false;
        GetComponent<Rigidbody>().isKinematic = false;
        cantrigger.Reset();
        
    }

    private bool shouldGiveAttendence()
    {
        // Besides the manager's permission and not being counted yet, any one of these suffices:
        // speed at or below thVelocity, already fallen, or all cans down.
        bool flag = refGs.FlgGiveAttendence && !FlgAttendence &&
                    (GetComponent<Rigidbody>().velocity.magnitude <= thVelocity || flgtrigger || totalFallenCount == refGs.refCurrentLevel.CanNumber);
        return flag;
    }

    private void GivingAttendence()
    {
        FlgAttendence = true;
        attendenceCount++;
        // With 5 cans, the fifth count makes 5 > 4 and the throw is judged.
        if (attendenceCount > (refGs.refCurrentLevel.CanNumber - 1))
        {
            refGs.CheckGameCondition(totalFallenCount, turnFallenCount);
        }
    }

    public void Update()
    {
        if (refGs.getState() == Cdk_eGameState.Gameover || refGs.getState() == Cdk_eGameState.Gamewin)
        {
            return;
        }

        if (shouldGiveAttendence())
        {
            GivingAttendence();
        }

        // Fallen cans keep their count even while rolling; only standing cans are uncounted when
        // they move.
        if (GetComponent<Rigidbody>().velocity.magnitude > thVelocity && FlgAttendence && !FlgFallen)
        {
            FlgAttendence = false;
            attendenceCount--;
        }
    }

    public void SetFallen(Vector3 pos)
    {
        if (!flgtrigger)
        {
            turnFallenCount++;
            FlgFallen = true;
            totalFallenCount++;
            if (isExposive)
            {
                Explode(mytransform.position);
            }

            if (canState == CanStates.Placed)
            {
                canState = CanStates.Fallen;
                GetComponent<Renderer>().material.color = Color.white;
            }
            // When the last can falls, the result is checked at once, without waiting for cans to
            // settle.
            if (totalFallenCount == refGs.refCurrentLevel.CanNumber)
            {
                refGs.CheckGameCondition(totalFallenCount, turnFallenCount);
            }
        }
        flgtrigger = true;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name.Contains("Ball"))
        {
            SoundManager.Instance.PlaySFX(enSFX.BallHitsCan);
            if (isExposive)
            {
                // An explosive can explodes on a ball hit even if it has already fallen; a plain
                // can plays its hit effect.
                Explode(collision.contacts[0].point);
            }
            else
            {
                PlayFX();
            }
        }
        else if (collision.gameObject.name == "Cdk_Plane" && flgSound)
        {
            SoundManager.Instance.PlaySFX(enSFX.CanHitsFloor);
            flgSound = false;
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.name == "Cdk_Plane")
        {
            // Each physics step on the floor keeps 90% of the velocity: 2 becomes 1.8, then 1.62,
            // helping cans reach the rest threshold.
            gameObject.GetComponent<Rigidbody>().velocity *= 0.9f;
        }

        if (collision.gameObject.name == "Cdk_Plane" && flgSound)
        {
            SoundManager.Instance.PlaySFX(enSFX.CanHitsFloor);
            flgSound = false;
        }
    }

    void Explode(Vector3 pos)
    {
        // Cleared first so the flashing loop stops and a second hit cannot explode the can again.
        isExposive = false;
        float radius = 4.5f;
        float power = 2500f;
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders)
        {
            // Only rigidbodies on colliders whose names contain Box followed by a space are
            // pushed, with force 2500 within radius 4.5 of this can.
            if (hit.name.Contains("Box "))
            {
                Rigidbody rb = hit.GetComponent<Rigidbody>();
                if (rb != null)
                    rb.AddExplosionForce(power, explosionPos, radius);
            }
        }

        PlayFX(true);

        GetComponent<Renderer>().material.color = Color.white;
        refGs.ExplosionCanHit();
        SoundManager.Instance.PlaySFX(enSFX.CanExplosion);

        if (canState == CanStates.Placed || canState == CanStates.Fallen)
        {
            canState = CanStates.Exploded;
        }
    }

    public void PopScore()
    {
        if (refGs.getState() == Cdk_eGameState.Timesup)
            return;

        if (canState == CanStates.Fallen)
        { 
            canState = CanStates.ScorePop;
        }
        if (canState == CanStates.Exploded)
        {
            canState = CanStates.ScorePop;
        }
    }
   
    private void PlayFX(bool pIsExplosive = false)
    {
        
        // flgFX allows one effect per Init, and a fallen can plays none.
        if (flgFX || CanState == CanStates.Fallen || refGs.getState() == Cdk_eGameState.Timesup)
            return;

        flgFX = true;
        if (!pIsExplosive)
        {
            psFX.Play();   
        }
        else
        {
            psExplosion.Play();
        }
    }
}
