/*
 * showNotification either queues an entry or, with showNow, clears the queue and shows it at once.
 * Update counts timeLeft down, and showNext then pulls the oldest waiting entry, or blanks the
 * text and icon when none wait.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Shows short notifications one after another, each for its own time. A notification marked
/// showNow drops the waiting ones and replaces the one on screen.
/// </summary>
public class notificationManager : MonoBehaviour {
	public static notificationManager notify;
	public Text notificationText;
	public Image notificationIcon;

	class notification {
		public string text;
		public float time;
		public Sprite icon;
	}

	private List<notification> waiting = new List<notification>();
	internal string currentText = string.Empty;
	private float timeLeft;

	void Awake() {
		notify = this;
	}

	public void showNotification(string text, float time, Sprite icon, bool showNow) {
		notification n = new notification();
		n.text = text;
		n.time = time;
		n.icon = icon;
		if (showNow) {
			waiting.Clear();
			show(n);
		} else {
			waiting.Add(n);
			// A timeLeft at or below zero means nothing is counting down, so the new entry shows
			// now instead of waiting for Update.
			if (timeLeft <= 0) {
				showNext();
			}
		}
	}

	void Update() {
		if (timeLeft > 0) {
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0) {
				showNext();
			}
		}
	}

	void showNext() {
		if (waiting.Count > 0) {
			notification n = waiting[0];
			waiting.RemoveAt(0);
			show(n);
		} else {
			currentText = string.Empty;
			if (notificationText) notificationText.text = string.Empty;
			if (notificationIcon) notificationIcon.enabled = false;
		}
	}

	void show(notification n) {
		currentText = n.text;
		timeLeft = n.time;
		if (notificationText) notificationText.text = n.text;
		if (notificationIcon) {
			notificationIcon.sprite = n.icon;
			// A null sprite hides the icon instead of showing an empty image.
			notificationIcon.enabled = n.icon != null;
		}
	}
}
