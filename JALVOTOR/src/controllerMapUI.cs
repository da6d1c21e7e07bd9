/*
 * Toggles the ControlMapper with the R key and tracks its open state in the static mapOpen.
 * openText is shown only while this component is enabled, and Update clears mapOpen once the
 * mapper reports it is closed.
 */
using UnityEngine;
using Rewired.UI;
using Rewired;
using Rewired.UI.ControlMapper;

public class controllerMapUI : MonoBehaviour
{
    public GameObject openText;
    public static bool mapOpen = false;

    void OnEnable()
    {
        openText.SetActive(true);
    }

    void OnDisable()
    {
        openText.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            if (mapOpen)
            {
                closeControllerMap();
            }
            else
            {
                openControllerMap();
            }
        }
        // Keeps mapOpen in step when the mapper closes without closeControllerMap, so the next R
        // press opens it again instead of calling Close.
        if(mapOpen) {
            if(ControlMapper.Instance) {
                if(!ControlMapper.Instance.isOpen) {
                    mapOpen = false;
                }
            }
        }
    }
    public void openControllerMap()
    {
        mapOpen = true;
        if (ControlMapper.Instance)
        {
            ControlMapper.Instance.Open();
        }
        
    }

    public void closeControllerMap()
    {
        mapOpen = false;
        if (ControlMapper.Instance)
        {
            ControlMapper.Instance.Close(true);
        }
        
    }
}
