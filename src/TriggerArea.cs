/*
 * Calls Update on the cdkCanHandler of any collider named Box that enters this trigger.
 */
using UnityEngine;

public class TriggerArea : MonoBehaviour
{
    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Box")
        {
            other.GetComponent<cdkCanHandler>().Update();
        }

    }
}
