/*
 * Each frame this checks whether the current target is closer than requiredDistance and visible
 * according to playerWeapons. If it is, the gun, the main reticule and the target reticule swing
 * toward it. If not, the gun aims 100 units ahead of the camera and the reticule returns to screen
 * centre. setTarget is public and is also called here with null; it stores the target, reads the
 * range and unholsters the weapon. Reticule visibility follows the holster state first, then
 * toolTipManager.showingButton, which wins when both apply.
 */
using UnityEngine;
using System;
using UI = UnityEngine.UI;



using Rewired;

public class autoTargeting : MonoBehaviour
{
	public RectTransform reticule;
	public RectTransform targetReticule;
	public UI.Image targetRetImage;
	public Camera Cam;
	public Transform gunParent;
	public AudioClip targetSound;
	public UI.Image[] targetImages;
	public playerWeapons pWeapons;

	/// <summary>
	/// Null means no target; Update clears it once the target is no longer visible.
	/// </summary>
	private Transform target;
	/// <summary>
	/// Set only in setTarget, as weapon distance times distanceModifier.
	/// </summary>
	private float requiredDistance;
	private playerWeapons wpns;
	private Vector3 gunRotPos;
	private Vector3 gunLook;
	private Vector3 origRetPos;
	private Vector3 targetRetPos;
	/// <summary>
	/// Makes the lock sound play once per lock; it is reset whenever the lock is lost.
	/// </summary>
	private bool playedSound;
	private float distanceModifier = 1.0f;
	private Color targetReticuleColor;
	private Vector2 targetReticuleSize;
	private Vector2 retSize;
	private CharacterController controller;
	private Animator targetAnimator;
	/// <summary>
	/// Mirrors the animator bool, so SetBool is called only when the lock state changes.
	/// </summary>
	private bool targeting;
	private bool showingReticules;

	//get initial information
	void Start()
	{
		wpns = GetComponent<playerWeapons>();
		origRetPos = reticule.position;
		updateUpgrade();

		targetAnimator = targetReticule.GetComponent<Animator>();
	}

	//track the targetable object
	void Update()
	{
		float smoothness = 1.0f;

		// Pitch comes from lookLerp.y and yaw from the negated lookLerp.x, each clamped to ±2
		// degrees, and is added on top of the slerped gun rotation; for example, lookLerp.x = 5
		// gives a yaw of -2.
		Vector3 lookSmooth = new Vector3(Mathf.Clamp(playerControls.lookLerp.y * smoothness, -2.0f, 2.0f), Mathf.Clamp(-playerControls.lookLerp.x * smoothness, -2.0f, 2.0f), 0);

		//create position
		origRetPos = new Vector2(Screen.width / 2, Screen.height / 2);

		//focus on target
		if (target)
		{
			float d = Vector3.Distance(target.transform.position, transform.position);

			// The lock holds only while both the range and the visibility tests pass.
			if (d < requiredDistance && wpns.checkObjectVisibility(target))
			{
				targetRetPos = Cam.WorldToScreenPoint(target.position);
				gunRotPos = target.transform.position;
				// Converted to a Color with r=1, g=0, b=1, a=0; the image colour lerps toward it
				// below.
				targetReticuleColor = new Vector4(1 * 1, 0 * 1, 1 * 1, 0);
				targetReticuleSize = new Vector2(60, 60);

				//play target sound
				if (!playedSound)
				{
					GetComponent<AudioSource>().PlayOneShot(targetSound);
					playedSound = true;
				}

				//focus player
				if (wpns) wpns.resetIdleHolster();

				if (!targeting)
				{
					setTargetAnimationState(true);
				}
			}
			else
			{
				//untarget
				targetRetPos = origRetPos;
				// With no lock, the gun aims at a point 100 units along the camera's forward
				// direction.
				gunRotPos = Cam.transform.position + Cam.transform.forward * 100.0f;
				playedSound = false;

				targetReticuleColor = new Vector4(1 * 1, 1 * 1, 1 * 1, 0);
				targetReticuleSize = new Vector2(17, 17);

				if (targeting)
				{
					setTargetAnimationState(false);
				}

				// A target that is out of range but still visible is kept, so the lock resumes
				// when it comes closer; only losing visibility clears it and the trigger's
				// primaryTarget.
				if (!wpns.checkObjectVisibility(target))
				{
					setTarget(null);
					targetingTrigger.trigger.primaryTarget = null;
				}
			}
		}
		else
		{
			//untarget
			targetRetPos = origRetPos;
			gunRotPos = Cam.transform.position + Cam.transform.forward * 100.0f;
			playedSound = false;

			targetReticuleColor = new Vector4(1 * 1, 1 * 1, 1 * 1, 0);
			targetReticuleSize = new Vector2(17, 17);

			if (targeting)
			{
				setTargetAnimationState(false);
			}
		}

		// A factor of deltaTime*10 moves about a sixth of the remaining gap per frame at 60 fps.
		targetRetImage.color = Color.Lerp(targetRetImage.color, targetReticuleColor, Time.deltaTime * 10);
		targetReticule.sizeDelta = Vector2.Lerp(targetReticule.sizeDelta, targetReticuleSize, Time.deltaTime * 10);

		//turn the gun towards the target
		Quaternion rot = Quaternion.LookRotation(gunRotPos - transform.position);

		// Gun rotation is skipped while the game is paused.
		if (Time.timeScale > 0)
		{
			gunParent.transform.rotation = Quaternion.Slerp(gunParent.transform.rotation, rot, 10.0f * Time.deltaTime);
			// Adds roll of -strafeVelocity/10 degrees; a strafe velocity of 20 gives -2 degrees.
			gunParent.transform.eulerAngles = gunParent.transform.eulerAngles + lookSmooth + new Vector3(0, 0, -playerControls.strafeVelocity / 10.0f);
		}

		//Move the reticule onscreen
		reticule.position = Vector3.Lerp(reticule.position, targetRetPos, 10 * Time.deltaTime);

		//animate reticule by velocity
		if (playerControls.controller)
		{
			// Speed 0 gives 1 and speed 32 gives 2; the target size of 30*velocityMod is then
			// capped at 40 on the next line.
			float velocityMod = (playerControls.controller.velocity.magnitude/32) + 1;

			retSize = Vector2.Lerp(retSize, Vector2.one * 30 * velocityMod, Time.deltaTime * 8);
			retSize = new Vector2(Mathf.Clamp(retSize.x, 0, 40), Mathf.Clamp(retSize.y, 0, 40));
			reticule.sizeDelta = retSize;
		}

		//check for reticules being shown vs weapon holstered
		if (showingReticules)
		{
			if (pWeapons.holstered)
			{
				setTargetReticuleState(false);
			}
		}else if (!pWeapons.holstered)
		{
			setTargetReticuleState(true);
		}

		//check for reticules being shown vs cutscene
		if (toolTipManager.showingButton)
		{
			// This runs after the holster check, so while a tooltip button shows, both reticules
			// stay hidden whatever the holster state.
			setTargetReticuleState(false);
			setMainReticuleState(false);
		}
		else
		{
			if (!pWeapons.holstered) setTargetReticuleState(true);
			setMainReticuleState(true);
		}
	}

	void setTargetAnimationState(bool state)
	{
		targeting = state;

		targetAnimator.SetBool("targeting", state);
	}

	void setTargetReticuleState(bool state)
	{
		showingReticules = state;

		// Null entries are skipped.
		for (int i = 0; i < targetImages.Length; i++)
		{
			if(targetImages[i]) targetImages[i].enabled = state;
		}
	}

	void setMainReticuleState(bool state)
	{
		reticule.GetComponent<UI.Image>().enabled = state;
	}

	public void setTarget(Transform other)
	{
		target = other;
		gameObject.GetComponent<playerWeapons>().setAutoTarget(target);
		// The range is read again on each new target, doubled by the long distance targeting upgrade.
		requiredDistance = gameObject.GetComponent<playerWeapons>().getWeaponDistance() * distanceModifier;

		//unholster if a new target was found
		if (wpns) wpns.unholsterWeapon();
	}

	public Transform isTargeting()
	{
		return target;
	}

	public void updateUpgrade()
	{
		// A saved value above 0 doubles the range, but only from the next setTarget call, because
		// requiredDistance is computed there.
		if (saveManager.GetInt("longDistanceTargeting") > 0)
		{
			distanceModifier = 2.0f;
		}
		else
		{
			distanceModifier = 1.0f;
		}
	}

	void OnDisable()
    {
	    // An exception from hiding the reticules is logged as a warning rather than passed on.
	    try
	    {
		    setTargetReticuleState(false);
		    setMainReticuleState(false);
	    }
        catch (Exception e)
        {
            Debug.LogWarning("Exception ondisable autoTargeting [" + e + "].");
        }
	}

	/// <summary>
	/// Update corrects these on the next frame from the holster and tooltip state.
	/// </summary>
	void OnEnable()
	{
		setTargetReticuleState(true);
		setMainReticuleState(true);
	}
}
