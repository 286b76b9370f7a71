/*
 * Scrolls a material's main texture vertically in a loop, keeping the starting x offset, and
 * restores the saved offset on disable. Because sharedMaterial is changed, every renderer using
 * that material scrolls too.
 */
using UnityEngine;

public class OffsetScroller : MonoBehaviour
{
    public float scrollSpeed;
    

     Vector2 savedOffset;
     Vector2 offset;
    void Start()
    {

        savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
        
    }

    void Update()
    {

        // Wraps y into [0,1): speed 0.3 at 5 s gives 1.5, which wraps to 0.5.
        float y = Mathf.Repeat(Time.time * scrollSpeed, 1);
        offset.Set(savedOffset.x, y);
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
    }

    void OnDisable()
    {
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
    }
}
