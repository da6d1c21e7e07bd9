/*
 * Keeps an Image's alpha at the global opacity option times strength. For example, strength 0.5
 * and option 0.8 give alpha 0.4. The option is polled every frame, and the colour changes only
 * when the value changes. curSetting starts at -1, so the first frame applies the value unless the
 * option is itself -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class opacitySetting : MonoBehaviour
{
	[Range(0f, 1f)]
	public float strength = 1f;

	private float curSetting = -1f;

	private void Update()
	{
		if (curSetting != optionsManager.opacValue)
		{
			curSetting = optionsManager.opacValue;
			updateOpacity();
		}
	}

	private void updateOpacity()
	{
		Image image = GetComponent<Image>();
		if (image)
		{
			image.color = new Vector4(image.color.r, image.color.g, image.color.b, curSetting * strength);
		}
	}
}
