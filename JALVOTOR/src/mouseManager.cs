/*
 * Decides whether the system cursor is shown and free or hidden and locked, and sets the custom
 * cursor texture at start. checkMouse runs at start and after each scene load. In the scene named
 * "starmap" it shows the cursor only when keyboard input is in use, and otherwise leaves it alone.
 * In any other scene a coroutine waits for the frame to end, then hides the cursor if the player
 * object is active, or shows it if that object is inactive and the keyboard is in use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class mouseManager : MonoBehaviourSingleton<mouseManager>
{
	public Texture2D cursorTexture;
    CursorMode cursorMode = CursorMode.Auto;
    Vector2 hotSpot = Vector2.zero;

    internal bool showingMouse = true;

    public static mouseManager manager
	{
		get
		{
			return Instance;
		}
	}

    void Start()
	{
		Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
		checkMouse();
	}

	void OnLevelWasLoaded(int level)
	{
		checkMouse();
    }

	void Update()
	{
		// While the cursor is hidden, keep it locked every frame in case something else released
		// the lock.
		if (!Cursor.visible)
		{
			Cursor.lockState = CursorLockMode.Locked;
		}
	}

	void checkMouse()
	{
		if (SceneManager.GetActiveScene().name == "starmap")
		{
			if (controllerTypeManager.usingKeyboard)
			{
				setMouseState(true);
			}
		}
		else
		{
			StartCoroutine(delayCheck());
		}
	}

	IEnumerator delayCheck()
	{
		yield return new WaitForEndOfFrame();
		if (playerControls.player)
		{
			if (playerControls.player.activeInHierarchy)
			{
				setMouseState(false);
			}
			else if (controllerTypeManager.usingKeyboard)
			{
				setMouseState(true);
			}
		}
	}

	void setMouseState(bool state)
	{
		Cursor.visible = state;
		if (state)
		{
			Cursor.lockState = CursorLockMode.None;
		}
		else
		{
			Cursor.lockState = CursorLockMode.Locked;
		}
		// Stored so that OnResume can reapply the same state.
		showingMouse = state;
	}

	public void setOverrideState(bool mouseState)
	{
		setMouseState(mouseState);
	}

	void OnResume()
	{
		print("GAME RESUMED");
		setMouseState(showingMouse);
	}
}
