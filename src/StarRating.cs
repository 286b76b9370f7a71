using UnityEngine;

/// <summary>
/// The round's stars on the in-game screen: Star shows that many star images, and each star that
/// appears plays its own chime.
/// </summary>
public class StarRating : MonoBehaviour
{
    [SerializeField]
    private GameObject[] goStars;

    private int miStar;

    /// <summary>
    /// While set, CommonGameGUI ignores its buttons and the back key.
    /// </summary>
    public bool StuffieRunning;

    public int Star
    {
        get { return miStar; }
        set
        {
            miStar = value;
            for (int i = 0; i < goStars.Length; i++)
            {
                if (i < miStar)
                {
                    if (!goStars[i].activeSelf)
                    {
                        goStars[i].SetActive(true);
                        SoundManager.Instance.PlaySFX(enSFX.Star, i);
                        // The star animation is optional, so a star without one just appears.
                        AnimationWithCurves tAnim = goStars[i].GetComponent<AnimationWithCurves>();
                        if (tAnim != null)
                        {
                            tAnim.Animate();
                        }
                    }
                }
                else
                {
                    goStars[i].SetActive(false);
                }
            }
        }
    }

    void Awake()
    {
        miStar = 0;
        for (int i = 0; i < goStars.Length; i++)
        {
            goStars[i].SetActive(false);
        }
    }

    /// <summary>
    /// Hiding stars plays nothing, so this is silent.
    /// </summary>
    public void ResetStars()
    {
        Resetanimations();
        Star = 0;
    }

    public void Resetanimations()
    {
        for (int i = 0; i < goStars.Length; i++)
        {
            AnimationWithCurves tAnim = goStars[i].GetComponent<AnimationWithCurves>();
            if (tAnim != null)
            {
                tAnim.StopAnimating();
            }
        }
    }
}
