/*
 * Spawns one randomly chosen trinket prefab the first time callEvent runs, then saves a per-scene
 * flag through saveManager. On later loads of the same scene, Start finds the flag and hides the
 * box's parent. Scenes whose name contains "gen" skip that check, so the box stays usable each
 * time such a scene loads.
 */
using UnityEngine;

public class trinketBox : MonoBehaviour
{
    public trinket[] trinkets;
    bool canUse = true;

    void Start()
    {
        string curScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        //disable in scout mode
        if (curScene.Contains("gen"))
        {
            return;
        }

        // The key is the scene name plus "trinketBox"; any value above zero means a trinket was
        // already taken in this scene.
        int trinds = saveManager.GetInt(curScene + "trinketBox");
        if (trinds > 0)
        {
            canUse = false;
            if (transform.parent)
            {
                transform.parent.gameObject.SetActive(false);
            }
        }
    }

    void callEvent()
    {
        if (canUse)
        {
            // canUse is cleared before spawning, so repeat calls in the same session do nothing.
            canUse = false;
            // The int overload of Random.Range excludes its maximum, so chen runs from 0 to
            // trinkets.Length - 1.
            int chen = Random.Range(0, trinkets.Length);
            Instantiate(trinkets[chen].trinketObject, transform.position + trinkets[chen].offset, Quaternion.Euler(trinkets[chen].rotation));

            achievements.UpdateAchievementStatus(achievements.AchievementID.TRINKET_SCOUT, 1);
            achievements.UpdateAchievementStatus(achievements.AchievementID.MASTER_OF_TRINKETS, 1);

            string curScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

            //save this here
            saveManager.SetInt(curScene + "trinketBox", 1);
        }
    }

    [System.Serializable]
    public class trinket
    {
        public GameObject trinketObject;
        public Vector3 rotation;
        public Vector3 offset;
    }


}
