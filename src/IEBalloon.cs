using UnityEngine;

/// <summary>
/// One balloon of the hub's row; a popped balloon is hidden and BalloonRespawnControll shows it again.
/// </summary>
public class IEBalloon : MonoBehaviour
{
    private Vector3 mInitScale;

    void Awake()
    {
        mInitScale = transform.localScale;
    }

    /// <summary>
    /// Shows the balloon again, whole, at the size it had when the scene started.
    /// </summary>
    public void OnBallonRecreation()
    {
        transform.localScale = mInitScale;
        gameObject.SetActive(true);
    }
}
