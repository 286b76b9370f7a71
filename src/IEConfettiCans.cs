/*
 * Clicking the can plays the confetti sound and sets the FlgBurst animator flag. After 0.1 seconds
 * it fires the particles and clears the flag. Further clicks are ignored for 3 more seconds, until
 * the state returns to Idle.
 */
using UnityEngine;
using System.Collections;

public class IEConfettiCans : MonoBehaviour {

	#region Animation & State
	private enum states
	{
		Idle = 0,
		Animating
	}
	
	private states myState;
	
	[SerializeField]
	private Animator	animConfetti;
	#endregion
	
	#region Member Variable
	
	[SerializeField]
	ParticleSystem psBlast;
	
	#endregion
	
	void Start()
	{
		myState = states.Idle;
	}
	
	void OnMouseDown()
	{
		if( myState == states.Animating)
			return;
		
			SoundManager.Instance.PlaySFX(enSFX.Canfetty, 0);
			myState					= states.Animating;
			animConfetti.SetBool("FlgBurst", true);
		StartCoroutine(Reset());
	}
	
	IEnumerator Reset()
	{
		yield return new WaitForSeconds(0.1f);
		psBlast.Play();
		animConfetti.SetBool("FlgBurst", false);
		yield return new WaitForSeconds(3.0f);
		myState	= states.Idle;
		animConfetti.StopPlayback();
		
		myState	= states.Idle;
	}
}
