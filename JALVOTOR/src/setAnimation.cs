using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the named state whenever the object is enabled, using a sibling Animator when none is
/// assigned. With no Animator it does nothing.
/// </summary>
public class setAnimation : MonoBehaviour {
	public Animator targetAnimator;
	public string animationName = "player-idle2";
	public float delay;
    public bool forceReset;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable ()
	{
		if (targetAnimator == null)
        {
			targetAnimator = GetComponent<Animator>();
		}

		if (targetAnimator == null)
        {
			return;
		}

		// A delay of exactly 0 plays at once; any other value waits through a coroutine.
		if(delay == 0)
        {
			playAnimation();
		}
        else
        {
			StartCoroutine (delayAnimation ());
		}
	}

	IEnumerator delayAnimation()
	{
		yield return new WaitForSeconds(delay);
		playAnimation();
	}

	void playAnimation()
	{
        if (forceReset)
        {
            targetAnimator.StopPlayback();
        }
		// A normalized time of 0 restarts the state even when it is already playing.
		targetAnimator.Play(animationName, -1, forceReset ? 0f : float.NegativeInfinity);
	}
}
