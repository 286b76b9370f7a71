/*
 * Moves the object sideways from its Awake position in proportion to a slider value.
 */
using UnityEngine;


public class ParallaxScroll : MonoBehaviour
{
    [SerializeField]
    private float Sensitivity = 1f;

    [SerializeField]
    private float sliderOffset;
    
    public float tileSizeZ;
    private Vector3 startPosition;


    private void Awake()
    {
        startPosition = transform.localPosition;
    }

    public void OnChange(float value)
    {
        
        // Value 0.75, offset 0.5, tile 10 and sensitivity 1 give 2.5 units right of start; values
        // below the offset move it left.
        float newPosition = (value - sliderOffset) * tileSizeZ * Sensitivity;
        transform.localPosition = startPosition + Vector3.right * newPosition;
    }
}
