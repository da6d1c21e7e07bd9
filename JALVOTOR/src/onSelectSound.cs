/*
 * Plays the named sound when the pointer enters the element or when it is selected. While the
 * pointer is over the element, selecting it plays nothing, so a click on a hovered element is
 * heard only once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class onSelectSound : MonoBehaviour, ISelectHandler, IPointerEnterHandler, IPointerExitHandler
{
	public string sfxSoundName = string.Empty;

	private bool usingMouse;

    public void OnSelect(BaseEventData data)
	{
		if (!usingMouse && sfxManager.sfx != null)
		{
			sfxManager.sfx.PlayOneShotName(sfxSoundName);
		}
	}

	public void OnPointerEnter(PointerEventData data)
	{
        usingMouse = true;
        if (sfxManager.sfx != null)
        {
            sfxManager.sfx.PlayOneShotName(sfxSoundName);
        }
    }

	public void OnPointerExit(PointerEventData data)
	{
		usingMouse = false;
	}
}
