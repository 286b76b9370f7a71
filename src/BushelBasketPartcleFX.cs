/*
 * Restarts one effect from the basket or fail array by index; stopping before playing makes a
 * running effect start over, and the index must be within the array.
 */
using UnityEngine;

public class BushelBasketPartcleFX : MonoBehaviour
{
    [SerializeField] ParticleSystem[] BasketFX;
    [SerializeField] ParticleSystem[] FailFX;

    public void PlayFX (int pIndex)
    {
        BasketFX[pIndex].Stop();
        BasketFX[pIndex].Play();
    }

    public void PlayFailFX(int pIndex)
    {
        FailFX[pIndex].Stop();
        FailFX[pIndex].Play();
    }
}
