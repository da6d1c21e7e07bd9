/*
 * Scales this RectTransform's height from 450 by how much taller the screen is than 16:9; at 4:3
 * the ratio is 1.333, giving a height of 600.
 */
using UnityEngine;

public class waterOverlay : MonoBehaviour
{
    void OnEnable()
    {
        RectTransform tran = GetComponent<RectTransform>();
        float ratio = (16f / 9) * (Screen.height * 1f / (Screen.width * 1f));
        tran.sizeDelta = new Vector2(tran.sizeDelta.x, 450 * ratio);
    }
}
