/*
 * Fades the attached GUITexture toward its starting color with alpha 0.8 while _eFadeInOut is
 * FadeIn; None leaves it untouched.
 */
using UnityEngine;

public class FadeInStuffie : MonoBehaviour {

    public enum eFadeInStuffie
    {
        None,
        FadeIn
    }

    public eFadeInStuffie _eFadeInOut      = eFadeInStuffie.None;

    private Color FadeIn = new Color();

    private GameObject mg_GameObject = null;

    private GUITexture mt_GUITexture = null;

    private float mf_MaxFadeInValue = 0.8f;

    void Start()
    {
        mg_GameObject   = gameObject;
        mt_GUITexture   = mg_GameObject.GetComponent<GUITexture>();
        FadeIn = mt_GUITexture.color;
        FadeIn.a = mf_MaxFadeInValue;
    }

    void FixedUpdate()
    {
        switch (_eFadeInOut)
        {
            case eFadeInStuffie.None:
                break;
            case eFadeInStuffie.FadeIn:
                // Moves at most 0.2 units per second in RGBA space; with only alpha differing,
                // going from 0 to 0.8 takes four seconds.
                mt_GUITexture.color = Vector4.MoveTowards(mt_GUITexture.color, FadeIn, 0.2f * Time.deltaTime);
                if (mt_GUITexture.color.a >= mf_MaxFadeInValue)
                {
                }
                break;
            default:
                break;
        }
    }
}
