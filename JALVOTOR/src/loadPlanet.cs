/*
 * Counts delay down each frame and, once it reaches zero, loads the scene named by
 * storyManager.planetScene; Start can close all open dialogue first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class loadPlanet : MonoBehaviour
{
    public bool cancelDialogue;

    public float delay;
    private float origDelay;

    public Image fader;

    public bool skippable = true;

    private bool canUse = true;

    // Use this for initialization
    void Start()
    {
        origDelay = delay;
        if (cancelDialogue) { npcDialogue.dialogue.closeAllDialogue(); }
    }

    // Update is called once per frame
    void Update()
    {
        if (canUse) {
            delay -= Time.deltaTime;
            if (delay <= 0) {
                // Cleared before loading so that the countdown triggers the load only once.
                canUse = false;
                loadScene();
            }
        }
    }

    void loadScene()
    {
        SceneManager.LoadScene(storyManager.planetScene);
    }
    IEnumerator loadFadeScene()
    {
        if (fader)
        {
            float alpha = 0;
            // Alpha grows by elapsed time, so the fade to black lasts about a second; the 1.01
            // bound lets the final frame reach full opacity.
            while (alpha < 1.01f)
            {
                fader.color = new Vector4(0, 0, 0, alpha);
                alpha += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            loadScene();
        }
        else
        {
            yield return new WaitForEndOfFrame();
            loadScene();
        }

    }
}
