using UnityEngine;

/// <summary>
/// A ball the player can tap: it is handed to the scene's flick controller and, when a throw spot
/// is set, moved there.
/// </summary>
public class MH_Control : MonoBehaviour
{
    public Camera mcFlickCamera;
    public Transform mtDestination;

    private Vector3 mvInitPos;
    private bool mbInitPosSet;

    /// <summary>
    /// The local position Reset returns to. A value set before the first activation is kept by
    /// Awake.
    /// </summary>
    public Vector3 initPos
    {
        get { return mvInitPos; }
        set
        {
            mvInitPos = value;
            mbInitPosSet = true;
        }
    }

    void Awake()
    {
        if (!mbInitPosSet)
        {
            initPos = transform.localPosition;
        }
    }

    public void OnClick()
    {
        PC_FlickInputHandlers tFlick = FindObjectOfType<PC_FlickInputHandlers>();
        if (mcFlickCamera != null)
        {
            tFlick._FlickCamera = mcFlickCamera;
        }
        tFlick.AssignFlickObject = gameObject;

        if (mtDestination != null)
        {
            transform.position = mtDestination.position;
        }
    }

    /// <summary>
    /// Velocity can only be set on a non-kinematic body, so it is zeroed only then.
    /// </summary>
    public void Reset()
    {
        Rigidbody tRB = GetComponent<Rigidbody>();
        if (!tRB.isKinematic)
        {
            tRB.velocity = Vector3.zero;
            tRB.angularVelocity = Vector3.zero;
        }
        transform.localPosition = initPos;
    }
}
