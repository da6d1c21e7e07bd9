using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The dialogue box. Lines wait in a queue and show one at a time: a timed line closes itself,
/// a closable one stays until closeDialogue.
/// </summary>
public class npcDialogue : MonoBehaviour {

	class line {
		public RenderTexture face;
		public string speaker;
		public string text;
		public float time;
		public AudioClip sound;
		public bool closable;
		public bool closeButton;
	}

	public static npcDialogue dialogue;

	public GameObject dialogueBox;
	public GameObject closeButton;
	public Text nameText;
	public Text dialogueText;
	public RawImage faceImage;

	Queue<line> lines = new Queue<line>();
	line current;
	float timer;

	void Awake() {
		dialogue = this;
	}

	void Update() {
		if (current == null) {
			if (lines.Count > 0) {
				showLine(lines.Dequeue());
			}
		} else if (!current.closable) {
			timer -= Time.deltaTime;
			if (timer <= 0) {
				closeDialogue();
			}
		}
	}

	/// <summary>
	/// A line that closes itself after time seconds.
	/// </summary>
	public void showDialogue(RenderTexture face, string speaker, string text, float time, AudioClip sound) {
		lines.Enqueue(new line { face = face, speaker = speaker, text = text, time = time, sound = sound });
	}

	/// <summary>
	/// A line that stays until closeDialogue; showCloseButton shows the box's own close button.
	/// </summary>
	public void showClosableDialogue(RenderTexture face, string speaker, string text, AudioClip sound, bool showCloseButton) {
		lines.Enqueue(new line { face = face, speaker = speaker, text = text, sound = sound, closable = true, closeButton = showCloseButton });
	}

	/// <summary>
	/// Closes the current line; the next queued one follows.
	/// </summary>
	public void closeDialogue() {
		current = null;
		dialogueBox.SetActive(false);
	}

	public void closeAllDialogue() {
		lines.Clear();
		closeDialogue();
	}

	void showLine(line l) {
		current = l;
		timer = l.time;
		dialogueBox.SetActive(true);
		nameText.text = l.speaker;
		dialogueText.text = l.text;
		if (faceImage) {
			faceImage.texture = l.face;
		}
		if (closeButton) {
			closeButton.SetActive(l.closeButton);
		}
		AudioSource src = GetComponent<AudioSource>();
		if (src && l.sound) {
			src.PlayOneShot(l.sound);
		}
	}
}
