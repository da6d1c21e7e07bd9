/*
 * At start, deactivates its object if storyManager.storyId exceeds storyIdLimit (default 13).
 */
using UnityEngine;

public class removeMason : MonoBehaviour
{
    public int storyIdLimit = 13;

    void Start()
    {
        if (storyManager.storyId > storyIdLimit)
        {
            gameObject.SetActive(false);
        }
    }
}
