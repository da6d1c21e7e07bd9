/*
 * Scene-event helpers that switch the player object and its movement on or off, and tell
 * musicManager whether dialogue is playing.
 */
using UnityEngine;

public class playerDeactivate : MonoBehaviour {

    public bool stopDialogue = true;

    public void setPlayerState(bool state) {
        playerControls.player.SetActive(state);
		playerControls.player.GetComponent<playerControls>().playerCanMove (state);

		// The weapon is unholstered only when the player is re-enabled.
		if (state) {
			playerControls.player.GetComponent<playerWeapons>().unholsterWeapon();
		}

        if (stopDialogue) {
            npcDialogue.dialogue.closeAllDialogue();
        }
        
    }
	

    public void setMusicState(bool state) {
        Debug.Log("Should have been called!");
        // Dialogue start passes 0.3 and dialogue end passes 1 to dialoguePlaying.
        if (state == true) {
            musicManager.manager.dialoguePlaying(state, 0.3f);
        }
		else {
            musicManager.manager.dialoguePlaying(state, 1f);
        }
    }
}
