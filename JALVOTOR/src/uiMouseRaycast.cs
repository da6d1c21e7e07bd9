/*
 * Keeps the GraphicRaycaster on this object enabled only while mouseManager reports the mouse as
 * shown, so UI ignores pointer raycasts while the cursor is hidden.
 */
using UnityEngine;

public class uiMouseRaycast : MonoBehaviour
{
    bool usingRaycast = true;

    void Update()
    {
        if (mouseManager.manager != null)
        {
            if (mouseManager.manager.showingMouse)
            {
                // usingRaycast caches the last state, so GetComponent and the enabled write happen
                // only on a change, not every frame.
                if (!usingRaycast)
                {
                    setRaycastState(true);
                }
            }
            else
            {
                if (usingRaycast)
                {
                    setRaycastState(false);
                }
            }
        }
    }

    void setRaycastState(bool state)
    {
        usingRaycast = state;
        UnityEngine.UI.GraphicRaycaster gr = GetComponent<UnityEngine.UI.GraphicRaycaster>();
        gr.enabled = state;
    }
}
