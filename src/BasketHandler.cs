/*
 * Applies a random catch-or-boost outcome to each object that enters this trigger, once per entry,
 * and counts attempts. OnTriggerEnter draws a number against mfCatching and either nearly stops
 * the body or speeds it up slightly. OnTriggerStay counts one more attempt once the body has come
 * almost to rest. OnTriggerExit rearms both flags for the next entry.
 */
using UnityEngine;

public class BasketHandler : MonoBehaviour
{
    PT_GameManager refGS;
    bool flgSingleEnter;
    bool flgSingleStay;
    int nAttempt;

    /// <summary>
    /// Compared against a draw in [0, 1]. With 0.7, a draw of 0.4 boosts the body and a draw of 0.8
    /// slows it.
    /// </summary>
    [SerializeField]float mfCatching;

    [SerializeField] Color myColor;

    // Use this for initialization
    void Start ()
    {
        refGS = PT_GameManager.Instance;
        nAttempt = 0;
        flgSingleEnter = false;
        flgSingleStay = false;

        GetComponent<Renderer>().material.color = myColor;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (flgSingleEnter)
        {
            return;
        }

        if (refGS == null)
        {
            refGS = PT_GameManager.Instance;
        }

        flgSingleEnter = true;
        flgSingleStay = false;
        nAttempt++;

        float _chance = Random.Range(0f, 1f);
        if (_chance >= mfCatching)
        {
            // Assumes the entering object carries a Rigidbody. Speed drops to 1%, e.g. 5 m/s
            // becomes 0.05 m/s.
            other.gameObject.GetComponent<Rigidbody>().velocity *= 0.01f;
        }
        else
        {
            other.gameObject.GetComponent<Rigidbody>().velocity = 1.05f * other.gameObject.GetComponent<Rigidbody>().velocity;
        }

    }

    void OnTriggerStay(Collider other)
    {
        if (flgSingleStay)
        {
            return;
        }

        if (other.gameObject.GetComponent<Rigidbody>().velocity.magnitude < 0.01f)
        {
            flgSingleStay = true;
            nAttempt++;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Both flags reset on any exit, so the next entry is handled again.
        flgSingleEnter = false;
        flgSingleStay = false;
    }
}
