/*
 * Spins this object around a disk's up axis with per-round speed, direction and basket meshes.
 * SetRound sets the angle, the direction state and three basket meshes, then replaces any running
 * RoUpdate coroutine. RoUpdate rotates each frame until the state is Stop, and in Toggle rounds
 * flips direction whenever the timer advanced by Update passes the value from ToggleTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PT_DiskRotation : MonoBehaviour {

    public GameObject _GoDisk;

    [SerializeField]MeshFilter MeshYellow;
    [SerializeField]MeshFilter MeshGreen;
    [SerializeField]MeshFilter MeshRed;

    [SerializeField] MeshFilter[] arrBasketMesh;

    /// <summary>
    /// Degrees per second, multiplied by Time.deltaTime in RoUpdate; round 1 leaves it at whatever
    /// value it already holds.
    /// </summary>
    public float mfAngle=10;


    public enum RotationState
    {
        Clock = 0, AntiClock = 1,Toggle = 2,Stop=3
    }
    RotationState state;
    /// <summary>
    /// Setting the state also sets mfDirection: 1 for Clock and Toggle, -1 for AntiClock, 0 for
    /// Stop. Assigning the field directly, as Awake does, leaves mfDirection unchanged.
    /// </summary>
    public RotationState State
    {
        get { return state; }
        set
        {
            state = value;
            if (state == RotationState.Clock)
            {
                mfDirection = 1;
            }
            if (state == RotationState.AntiClock)
            {
                mfDirection = -1;
            }
            if (state == RotationState.Stop)
            {
                mfDirection = 0;
            }

            if (state == RotationState.Toggle)
            {
                mfDirection = 1;
            }
        }
    }


    float mfDirection;
    int miToggle; // Max 10
    float mfTime;
    bool StartTimer;
    Coroutine roUpdateRoutine;
    // Use this for initialization
    void Awake () {
        state = RotationState.Stop;
        miToggle = 0;
    }

    int miToggleTime;
    public void SetRound(int pRound)
    {        
        // Stopping first means a round outside 1–6 keeps direction 0, so the new RoUpdate loop
        // exits at once.
        State = RotationState.Stop;

        if (pRound == 1)
        {
            State = RotationState.Clock;
            arrBasketMesh[0].mesh = MeshRed.mesh;            
            arrBasketMesh[1].mesh = MeshRed.mesh;
            arrBasketMesh[2].mesh = MeshRed.mesh;
        }
        else if (pRound == 2)
        {
            mfAngle = 9f;
            State = RotationState.Clock;
            arrBasketMesh[0].mesh = MeshYellow.mesh;
            arrBasketMesh[1].mesh = MeshYellow.mesh;
            arrBasketMesh[2].mesh = MeshYellow.mesh;            
        }
        else if (pRound == 3)
        {
            mfAngle = 8.5f;
            State = RotationState.AntiClock;
            arrBasketMesh[0].mesh = MeshGreen.mesh;
            arrBasketMesh[1].mesh = MeshGreen.mesh;
            arrBasketMesh[2].mesh = MeshGreen.mesh;
        }
        else if (pRound == 4)
        {
            mfAngle = 8f;
            State = RotationState.AntiClock;
            arrBasketMesh[0].mesh = MeshRed.mesh;
            arrBasketMesh[1].mesh = MeshRed.mesh;
            arrBasketMesh[2].mesh = MeshYellow.mesh;
        }
        else if (pRound == 5)
        {
            mfAngle = 7.5f;
            State = RotationState.Toggle;
            arrBasketMesh[0].mesh = MeshYellow.mesh;
            arrBasketMesh[1].mesh = MeshYellow.mesh;
            arrBasketMesh[2].mesh = MeshGreen.mesh;
            StartTimer = true;
        }
        else if (pRound == 6)
        {
            mfAngle = 7f;
            State = RotationState.Toggle;
            arrBasketMesh[0].mesh = MeshRed.mesh;
            arrBasketMesh[1].mesh = MeshYellow.mesh;
            arrBasketMesh[2].mesh = MeshGreen.mesh;
            StartTimer = true;
        }

        // Scales the direction by round, e.g. round 3 gives -1 × 1.3 = -1.3; the sign sets the
        // spin direction.
        mfDirection = mfDirection*(1+pRound*0.1f);

        miToggleTime =  ToggleTime(pRound);
        // Keeps a single rotation coroutine; otherwise two loops would both rotate the object
        // every frame.
        if (roUpdateRoutine != null)
        {
            StopCoroutine(roUpdateRoutine);
        }
        roUpdateRoutine = StartCoroutine(RoUpdate());
    }

    private void Update()
    {        
        if (StartTimer)
        {
            mfTime += Time.deltaTime;
        }
    }

    IEnumerator RoUpdate()
    {        
        while (state != RotationState.Stop)
        {
            yield return new WaitForEndOfFrame();
            // In round 6 miToggleTime is 5, so once mfTime passes 5 s the direction flips and the
            // timer restarts.
            if ((state == RotationState.Toggle) && (mfTime > miToggleTime))
            {
                mfTime = 0;
                mfDirection = mfDirection * -1;
                
            }
            // A negative mfDirection reverses the axis and so the rotation about the disk's
            // position.
            transform.RotateAround(_GoDisk.transform.position, _GoDisk.transform.up * mfDirection, mfAngle * Time.deltaTime);

            if (mfDirection == 0)
            {                
                break;
            }
        }
    }

    /// <summary>
    /// Returns 10 for round 5 and 5 for round 6; any other round returns the last stored value,
    /// which is 0 until one of those rounds has run.
    /// </summary>
    public int ToggleTime(int pRound)
    {
        if (pRound == 5)
        {
            miToggle = 10;
        }
        if (pRound == 6)
        {
            miToggle = 5;
        }
        return miToggle;
    }   
}
