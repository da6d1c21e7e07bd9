/*
 * A one-shot countdown: callEvent starts a 60-second timer, and every half second each required
 * object is asked to report back through receiveActivations. If every reply is true by 0.1 s after
 * the last broadcast, the timer stops and finalActivation is switched on. If the timer reaches
 * zero first, the player takes 100 damage and ten explosions spawn on them, one every 0.33 s.
 */
using UnityEngine;
using System.Collections;

public class securitySystem : MonoBehaviour {

	public TextMesh timerText;
	public GameObject[] requiredActivations;
	public GameObject warningSoundObj;
	public GameObject finalActivation;
	public GameObject explosionParticle;
	private bool usingTimer;
	private bool allActive;
	private bool alreadyUsed;
	private bool sentDeath;
	/// <summary>
	/// Remaining seconds; Update clamps it at zero, so the death branch fires only once, guarded by
	/// sentDeath.
	/// </summary>
	private float counter = 60;
	private float checkCounter = 0.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(usingTimer){
			counter -= Time.deltaTime;
			counter = Mathf.Clamp(counter, 0, System.Single.PositiveInfinity);
			checkCounter -= Time.deltaTime;
			if(checkCounter < 0){
				checkCounter = 0.5f;
				StartCoroutine(setupActivations());
			}

			// One decimal place plus a literal zero, so 42.3 seconds shows as 42.30.
			timerText.text = counter.ToString("0.0") + "0";
			if(sentDeath == false && counter <= 0){
				sentDeath = true;
				playerControls.player.GetComponent<playerHealth>().gotHit(100);
				StartCoroutine(explosionsOnPlayer());
			}
		}
	}

	public void callEvent(){
		if(!alreadyUsed){
			alreadyUsed = true;
			startTimer();
			StartCoroutine(setupActivations());
		}
	}

	public void startTimer(){
		usingTimer = true;
		warningSoundObj.SetActive(true);
	}

	IEnumerator setupActivations(){
		// Each round resets the flag to true, and any single false reply holds it at false until
		// the next round; the broadcasts go out one object per end of frame.
		allActive = true;
		for(int i=0;i<requiredActivations.Length;i++){
			requiredActivations[i].BroadcastMessage("checkActivation", gameObject, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForEndOfFrame();
		}
		StartCoroutine(waitForActivations());
	}

	IEnumerator waitForActivations(){
		// Replies get 0.1 s after the last broadcast; an empty list passes at once and stops the
		// timer.
		yield return new WaitForSeconds(0.1f);
		if(allActive){
			stopTimer();
		}
	}

	public void receiveActivations(bool t){
		// Replies can only lower the flag within a round, never raise it.
		if(allActive){
			allActive = t;
		}
	}

	void stopTimer(){
		usingTimer = false;
		warningSoundObj.SetActive(false);
		finalActivation.SetActive(true);
	}

	IEnumerator explosionsOnPlayer(){
		for(int i=0;i<10;i++){
			Instantiate(explosionParticle, playerControls.player.transform.position, Quaternion.Euler(0,0,0));
			yield return new WaitForSeconds(0.33f);
		}
	}




}
