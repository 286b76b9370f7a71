using UnityEngine;
using System.Collections;

/// <summary>
/// Slides the object to the right and wraps it every tileSizeZ units, so a tiled backdrop seems to
/// scroll without end.
/// </summary>
public class BGScroller : MonoBehaviour {
	
	/// <summary>
	/// The scroll speed.
	/// </summary>
	public float scrollSpeed;
	
	/// <summary>
	/// The size of the tile.
	/// </summary>
	public float tileSizeZ;
	
	// The start position of the object
	private Vector3 startPosition;
	
	void OnEnable()
	{
		startPosition = transform.localPosition;
		StartCoroutine(UpdateTransform());
	}
	
	IEnumerator UpdateTransform()
	{
		while (true)
		{
			// Mathf.Repeat keeps the offset in the range from 0 up to tileSizeZ; for example, a
			// speed of 2 at time 7 with a tile size of 5 gives 14 mod 5, which is 4.
			float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSizeZ);
			
			transform.localPosition = startPosition  + Vector3.right * newPosition;
			
			yield return new WaitForSeconds(0.01f);
		}
	}
}
