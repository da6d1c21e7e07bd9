/*
 * Spawns at most one prefab at this node, picked by weighted chance from a list, either in Start
 * or after a delay. spawnItem first passes an overall percentage roll, then lays each entry's
 * chance out as consecutive bins and picks the entry whose bin holds a second roll, redrawing when
 * that entry's saved preference doesn't match. The canSpawn flag makes this one-shot: every
 * attempt past its first check clears it, and so does disabling the component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class customSpawn : MonoBehaviour
{
    //new spawn class that allows sub spawns to spawn at the same spawn point
    [System.Serializable]
    public class cSpawn
    {
        public GameObject Object;
        public float yOffset;
        public Vector3 startRotation;
        public bool matchTransformRotation;
        public bool forceActive;
        public int requiredPrefState;
        public float chance = 25f;
        public string requiredPref = string.Empty;
        internal float min, max;
    }

    public cSpawn[] spawns;

    public float spawnChance = 25f;
    public bool setNodeAsParent;
    public float delay;
    public bool disableRenderer;

    /// <summary>
    /// Nothing sets this back to true, so once cleared every later spawnItem call returns false.
    /// </summary>
    private bool canSpawn = true;

    void OnDisable()
    {
        canSpawn = false;
    }

    void Start()
    {
        if (disableRenderer)
        {
            Renderer rend = GetComponent<Renderer>();
            if (rend)
            {
                rend.enabled = false;
            }
        }
        // A zero delay spawns within Start itself; any other value waits that many seconds in a
        // coroutine.
        if (delay == 0)
        {
            spawnItem();
        }
        else
        {
            StartCoroutine(delayThenSpawn());
        }

    }

    IEnumerator delayThenSpawn()
    {
        yield return new WaitForSeconds(delay);
        spawnItem();
    }

    //custom spawn helper
    //chance to spawn prop
    //chance check
    //list contains prefabs and chances
    //setup spawn chance sum
    //bin list chances from 0 to chance sum
    //roll chance 0 to sum and pick prefab chance 

    public bool spawnItem()
    {
        if (!canSpawn)
        {
            return false;
        }
        float spawnTry = Random.Range(0f, 100f);
        // Passes when the 0–100 roll is at or below spawnChance, so 25 gives about one chance in
        // four; a failed roll still uses up the node.
        if (spawnTry > spawnChance)
        {
            canSpawn = false;
            return false;
        }
        // Bins touch end to end: chances 25 and 50 give [0,25] and [25,75] with sum 75, so a roll
        // of 30 picks the second. An empty list leaves sum at 0 and nothing spawns.
        float sum = 0;
        for (int i = 0; i < spawns.Length; i++)
        {
            spawns[i].min = sum;
            spawns[i].max = sum + spawns[i].chance;
            sum += spawns[i].chance;
        }
        int brokenFailsafe = 0;
        float roll = Random.Range(0f, sum);
        for (int i = 0; i < spawns.Length; i++)
        {
            // Both ends are inclusive, so a roll on a shared boundary goes to the earlier entry.
            if (roll >= spawns[i].min && roll <= spawns[i].max)
            {
                if (spawns[i].requiredPref == string.Empty || saveManager.GetInt(spawns[i].requiredPref) == spawns[i].requiredPrefState)
                {
                    // Placed yOffset above the node with no rotation; the rotation is set below
                    // once parenting is decided.
                    GameObject newObj = Instantiate(spawns[i].Object, transform.position + Vector3.up * spawns[i].yOffset, Quaternion.Euler(0, 0, 0));
                    // Sent to this node and its children with the new object as argument; no
                    // receiver is required.
                    BroadcastMessage("setIdlePos", newObj, SendMessageOptions.DontRequireReceiver);
                    newObj.BroadcastMessage("setupClone", SendMessageOptions.DontRequireReceiver);
                    if (setNodeAsParent)
                    {
                        newObj.transform.parent = transform;
                        // Under the node, startRotation is local and adds to the node's rotation;
                        // matchTransformRotation instead sets world rotation to the node's Euler
                        // angles plus startRotation.
                        if (!spawns[i].matchTransformRotation)
                        {
                            newObj.transform.localRotation = Quaternion.Euler(spawns[i].startRotation);
                        }
                        else
                        {
                            newObj.transform.rotation = Quaternion.Euler(transform.eulerAngles + spawns[i].startRotation);
                        }
                    }
                    else if (!spawns[i].matchTransformRotation)
                    {
                        newObj.transform.rotation = Quaternion.Euler(spawns[i].startRotation);
                    }
                    else
                    {
                        newObj.transform.rotation = Quaternion.Euler(transform.eulerAngles + spawns[i].startRotation);
                    }
                    if (spawns[i].forceActive)
                    {
                        newObj.SetActive(true);
                    }
                    canSpawn = false;
                    return true;
                }
                else
                {
                    // On a preference mismatch the roll is redrawn and the scan starts again
                    // from the first entry. After 100 redraws nothing spawns.
                    i = -1;
                    roll = Random.Range(0f, sum);
                    brokenFailsafe++;
                    if (brokenFailsafe >= 100)
                    {
                        Debug.LogError("Custom spawn couldn't spawn anything because nothing was a valid item to spawn because of playerpref restrictions!");
                        canSpawn = false;
                        return false;
                    }
                }
            }
        }
        canSpawn = false;
        return false;
    }
}
