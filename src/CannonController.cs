/*
 * Clicking the cannon plays its animation, then after 0.7 seconds plays the confetti sound and
 * blast particles. The scale captured in Awake is restored on enable and after each shot.
 */
using UnityEngine;
using System.Collections;

public class CannonController : MonoBehaviour {

	///<summary>
	///Cannon Variables
	///</summary>
	[SerializeField]
	private Animation CannonAnimation;
	
	[SerializeField]
	private ParticleSystem psBlast;
	
	private Vector3 InitScale;
	
	void Awake () {
		InitScale = transform.localScale;
	}
	
	void OnEnable () {
		transform.localScale = InitScale;
	}
	
	void OnMouseDown()
	{
		// A click during the animation is ignored, so shots do not overlap.
		if(CannonAnimation.isPlaying)
			return;
		
		StartCoroutine(PlayAnim());
	}
	
	IEnumerator PlayAnim()
	{
		CannonAnimation.Play();
		yield return new WaitForSeconds(0.7f);
		SoundManager.Instance.PlaySFX(enSFX.Canfetty, 0);
		psBlast.Play();
		transform.localScale =	InitScale;
	}
}
