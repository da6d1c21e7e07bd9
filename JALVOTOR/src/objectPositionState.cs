/*
 * Moves an object toward named preset positions, and optionally rotations, in local or world
 * space. setState finds the entry whose name matches, records the current pose as the start and
 * resets the blend time. Update then interpolates from that start toward the target every frame.
 */
using System;

using UnityEngine;

public class objectPositionState : MonoBehaviour
{
    [Serializable]
    public class posState
    {
        public string stateName;

        public Vector3 statePosition;

        public Vector3 stateRotation;

        public bool useRotation;
    }

    public string startingState = "firstState";

    public float speed = 1f;

    public bool useLocalPosition = true;

    public posState[] states;

    public float delay;

    private float goTime;

    private Vector3 targetPos;

    private Vector3 targetRot;

    private bool canRot;

    private Vector3 oldPos;

    private Vector3 oldRot;

    private void Start()
	{
		if (useLocalPosition)
		{
			oldPos = transform.localPosition;
		}
		else
		{
			oldPos = transform.position;
		}
		setState(startingState);
	}

	private void Update()
	{
		// speed is the move's length in seconds. With speed 2, goTime reaches 1 after 2 seconds.
		// After that it keeps growing, but Lerp clamps at 1 and the object stays on the target.
		goTime += Time.deltaTime / speed;
		if (useLocalPosition)
		{
			transform.localPosition = Vector3.Lerp(oldPos, targetPos, goTime);
			// When the state has useRotation off, rotation is left untouched.
			if (canRot)
			{
				transform.localRotation = Quaternion.Lerp(Quaternion.Euler(oldRot), Quaternion.Euler(targetRot), goTime);
			}
		}
		else
		{
			transform.position = Vector3.Lerp(oldPos, targetPos, goTime);
			if (canRot)
			{
				transform.rotation = Quaternion.Lerp(Quaternion.Euler(oldRot), Quaternion.Euler(targetRot), goTime);
			}
		}
	}

	public void setState(string name)
	{
		// An unknown name matches nothing, so the current move carries on. If several entries
		// share a name, the last one sets the target.
		for (int i = 0; i < states.Length; i++)
		{
			if (states[i].stateName != name)
			{
				continue;
			}
			goTime = 0f;
			targetPos = states[i].statePosition;
			canRot = states[i].useRotation;
			if (canRot)
			{
				targetRot = states[i].stateRotation;
			}
			if (useLocalPosition)
			{
				oldPos = transform.localPosition;
				if (canRot)
				{
					oldRot = transform.localEulerAngles;
				}
			}
			else
			{
				oldPos = transform.position;
				if (canRot)
				{
					oldRot = transform.eulerAngles;
				}
			}
		}
	}
}
