using UnityEngine;
using System.Collections;

/// <summary>
/// The weapon altar's dialogue: forceStartDialogue shows its lines one after another in the
/// dialogue box, then gives the player back to the altar through finishedDialogue.
/// </summary>
public class altarDialogue : MonoBehaviour {

	public weaponAltarTrigger altar;
	public RenderTexture face;
	public string speaker;
	public string[] lines = new string[0];
	public float lineTime = 4;
	public AudioClip sound;

	void forceStartDialogue() {
		StartCoroutine(showLines());
	}

	IEnumerator showLines() {
		for (int i = 0; i < lines.Length; i++) {
			npcDialogue.dialogue.showDialogue(face, speaker, lines[i], lineTime, sound);
			yield return new WaitForSeconds(lineTime);
		}
		altar.finishedDialogue();
	}
}
