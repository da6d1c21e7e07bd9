/*
 * Plays a sprite sequence forward on an Image when the element is hovered or selected, and
 * backward when the pointer leaves or it is deselected. All four handlers route to two starters,
 * each of which stops the running coroutine and starts its own. Both animations share the frame
 * index c, so a reversal resumes from the current frame instead of restarting.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class uiSelectAnimation : MonoBehaviour,
ISelectHandler, IDeselectHandler,
IPointerEnterHandler, IPointerExitHandler
{
    public Image image;
    public float framesPerSecond = 16;
    public Sprite[] sprites;

    //external components
    Button button;

    //state tracking
    bool animating = false;
    public bool updateIconOnStart = true;
    IEnumerator curEnum;
    int c;

    void Start()
    {
        button = GetComponent<Button>();
        if (updateIconOnStart)
        {
            // Shows frame 0, so sprites needs at least one entry here.
            image.sprite = sprites[0];
        }
    }

    #region selection events

    // EVENT HANDLERS
    public void OnPointerEnter(PointerEventData data)
    {
        startForward();
    }

    public void OnPointerExit(PointerEventData data)
    {
        startBackward();
    }

    public void OnSelect(BaseEventData data)
    {
        startForward();
    }

    public void OnDeselect(BaseEventData data)
    {
        startBackward();
    }

    #endregion

    #region internal code

    void startForward()
    {
        if (curEnum != null)
        {
            StopCoroutine(curEnum);
        }
        curEnum = forwardAnimation();
        StartCoroutine(curEnum);
    }

    void startBackward()
    {
        if (curEnum != null)
        {
            StopCoroutine(curEnum);
        }
        curEnum = backwardAnimation();
        StartCoroutine(curEnum);
    }

    IEnumerator forwardAnimation()
    {
        // The forward loop leaves c equal to sprites.Length and the backward loop leaves it at -1,
        // so both animations clamp first. For example, with 8 sprites, forward ends at c = 8, and
        // backward clamps to 7 and shows frames 7 down to 0.
        c = Mathf.Clamp(c, 0, sprites.Length - 1);
        while (c < sprites.Length)
        {
            image.sprite = sprites[c];
            c++;
            // Each frame waits 1 / framesPerSecond seconds; at 16 that is 0.0625 s.
            yield return new WaitForSeconds(1.0f / framesPerSecond);
        }
        yield return new WaitForEndOfFrame();
    }

    IEnumerator backwardAnimation()
    {
        c = Mathf.Clamp(c, 0, sprites.Length - 1);
        while (c >= 0)
        {
            image.sprite = sprites[c];
            c--;
            yield return new WaitForSeconds(1.0f / framesPerSecond);
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Plays forward and then backward, waiting sprites.Length / framesPerSecond seconds for each,
    /// then snaps back to the first sprite.
    /// </summary>
    IEnumerator doForwardReset()
    {
        c = 0;
        if (curEnum != null)
        {
            StopCoroutine(curEnum);
        }
        curEnum = forwardAnimation();
        StartCoroutine(curEnum);
        yield return new WaitForSeconds(sprites.Length / framesPerSecond);

        StopCoroutine(curEnum);
        curEnum = backwardAnimation();
        StartCoroutine(curEnum);
        yield return new WaitForSeconds(sprites.Length / framesPerSecond);

        StopCoroutine(curEnum);
        resetImage();
    }

    void resetImage()
    {
        c = 0;
        image.sprite = sprites[0];
    }
    #endregion
}
