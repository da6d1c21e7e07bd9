/*
 * Rescales a UI element's x and/or y position once at startup, by how far the screen's aspect
 * ratio departs from 16:9, in either local or world space. Start reads the position, multiplies
 * each enabled axis by the ratio and writes it back with z unchanged. Without a RectTransform
 * nothing happens.
 */
using UnityEngine;

public class uiMover : MonoBehaviour
{
    public bool useVertical;
    public bool inverseRatio;
    public bool useHorizontal = true;
    public bool useLocal = true;

    void Start()
    {
        RectTransform tran = GetComponent<RectTransform>();
        if (tran)
        {
            float xPos = 0;
            float yPos = 0;
            float ratio = 1;

            //sets ratio based on position of widescreen
            if (!inverseRatio)
            {
                // 0.5625 is 9/16, so the ratio is 1 at 16:9. At 21:9 it scales positions by about
                // 1.33.
                ratio = 0.5625f * (Screen.width * 1f / (Screen.height * 1f));
            }
            //other direction
            else
            {
                // This is the inverse of the default ratio, still 1 at 16:9, but at 21:9 it is
                // 16/21, about 0.76, pulling positions inward.
                ratio = (16f / 9) * (Screen.height * 1f / (Screen.width * 1f));
            }

            // The same useLocal choice is used to read and to write the position, so both happen
            // in one space.
            if (useLocal)
            {
                xPos = tran.localPosition.x;
                yPos = tran.localPosition.y;
            }
            else
            {
                xPos = tran.position.x;
                yPos = tran.position.y;
            }

            if (useHorizontal)
            {
                xPos = xPos * ratio;
            }

            if (useVertical)
            {
                yPos = yPos * ratio;
            }

            if (useLocal)
            {
                tran.localPosition = new Vector3(xPos, yPos, tran.localPosition.z);
            }
            else
            {
                tran.position = new Vector3(xPos, yPos, tran.position.z);
            }
        }
    }
}
