/*
 * Remembers whether this element holds UI selection, and when it is disabled while selected,
 * passes selection to selectButton if that is active, otherwise to fallbackButton if one is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class selectOnDisable : MonoBehaviour, ISelectHandler, IDeselectHandler {

	private bool selected;
	public Button selectButton;

	public Button fallbackButton;

	void OnDisable() {
		if(selected) {
			selected = false;
			if(selectButton.isActiveAndEnabled) {
				selectButton.Select();
			} else if(fallbackButton) {
				fallbackButton.Select();
			}
		}
	}

	public void OnSelect(BaseEventData eventData) {
		selected = true;
	}

	public void OnDeselect(BaseEventData eventData) {
		selected = false;
	}

}
