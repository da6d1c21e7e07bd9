/*
 * Runs a two-step reset panel: a warning with a reset button, then a confirm prompt whose confirm
 * erases all story data.
 */
using UnityEngine;
using UnityEngine.UI;

public class resetUI : MonoBehaviour {

    public Text description;

    public GameObject resetButton;
    public GameObject cancelButton;
    public GameObject confirmButton;

    void OnEnable()
    {
        // Every time the panel is shown, it goes back to the warning state.
        setConfirmState(false); 
    }

    public void setConfirmState(bool state)
    {
        // Reset shows only while cancel and confirm are hidden.
        resetButton.SetActive(!state);
        cancelButton.SetActive(state);
        confirmButton.SetActive(state);

        if (state)
        {
            description.text = "Are you sure? Press Confirm to start a new game.";
        }
        else
        {
            description.text = "Warning: This will erase your current saved data. This cannot be erased.";
        }
    }

    public void confirmErase()
    {
        //erase story data
        storyManager.story.eraseEverything();
    }
}
