/*
 * Animates a panel opening sideways each time it is enabled. The X scale snaps to 0, then Update
 * eases all axes toward origScale using unscaled time. On the first enable only, a pcUI factor
 * other than -1 multiplies origScale, so later enables reuse that scaled size.
 */
using UnityEngine;

public class panelScaler : MonoBehaviour
{
	public RectTransform rect;

	public Vector3 origScale = new Vector3(1f, 1f, 1f);

	public pcUI rescale;

    private bool rescaled;

    private void OnEnable()
	{
		if (!rect)
		{
			rect = GetComponent<RectTransform>();
		}
		if (rescale && !rescaled)
		{
			rescaled = true;
			float newScale = rescale.getNewScale();
			if (newScale != -1f)
			{
				origScale *= newScale;
			}
		}
		if (rect)
		{
			rect.localScale = new Vector3(0f, origScale.y, origScale.z);
		}
	}

	private void Update()
	{
		if (rect)
		{
			// At 60 fps each frame closes about 22/60, roughly a third, of the remaining gap.
			rect.localScale = Vector3.Lerp(rect.localScale, origScale, Time.unscaledDeltaTime * 22f);
		}
	}
}
