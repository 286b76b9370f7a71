/*
 * Each frame moves the object back along -z from its start, wrapping every tileSizeZ. It also
 * steps the texture's x offset through four quarter positions, one per tile length travelled.
 */
using UnityEngine;

public class StripScroller : MonoBehaviour  {
	
	public float scrollSpeed;
	public float tileSizeZ;
	
	private Vector2 savedOffset;
    private Vector3 startPosition;
    

     Vector2 offset;
	void Start () {
        startPosition = transform.position;
		savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset ("_MainTex");
		
		
	}
	

	
	void Update () {
       

        // With tileSizeZ 2 and speed 1 at 5 s: Repeat gives 5, /2 gives 2.5, floor gives 2, /4
        // gives an offset of 0.5, and the position moves back by Repeat(5,2) = 1.
        float y = Mathf.Repeat(Time.time * scrollSpeed, tileSizeZ *4);
        y /= tileSizeZ;
        y = Mathf.Floor(y);
        y /= 4;
        offset.Set(y, savedOffset.y);
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);

        float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSizeZ);
        transform.position = startPosition + Vector3.back * newPosition;

    }

	void OnDisable () {
		// Restores the shared material's offset, which every renderer using it sees.
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", savedOffset);
	}
}
