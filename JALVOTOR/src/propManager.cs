/*
 * Turns a hidden placeholder node into one prop chosen by weighted chance, handing the chosen type
 * to scenePropsManager. Shortly after Start the node registers as a landing node if flagged, then
 * rolls against spawnPropChance; on success it builds weight bins from each entry's chance type
 * and picks one with a second roll. Nodes that are not landable destroy themselves after the
 * attempt, whether or not anything spawned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class propManager : MonoBehaviour
{
    public enum chanceType
    {
        staticChance,
        livable,
        notLivable
    }

    [System.Serializable]
    public class prop
    {
        public chanceType chanceType;
        [Header("Uses Chance only if Chance Type is set to Static Chance.")]
        public float chance = 25f;
        public string type = "enemy";
        internal float min, max;
    }

    public prop[] propTypes;
    public bool landableNode;
    public float spawnPropChance = 10f;
    public bool parentProp = true;

    // Use this for initialization
    void Start()
    {
        Renderer rend = GetComponent<Renderer>();
        if (rend)
        {
            rend.enabled = false;
        }
        StartCoroutine(delaySpawn());
    }

    IEnumerator delaySpawn()
    {
        // Short wait before registering and spawning; a node deactivated in the meantime does
        // neither.
        yield return new WaitForSeconds(0.125f);
        if (gameObject.activeInHierarchy)
        {
            if (landableNode)
            {
                scenePropsManager.props.addLandingNode(transform);
            }
            spawnRandomObject();
        }
    }

    public void spawnRandomObject()
    {
        float spawnTry = Random.Range(0f, 100f);
        if (spawnTry > spawnPropChance)
        {
            if (!landableNode)
            {
                //incase we don't want to spawn anything, but want a landable node
                Destroy(gameObject);
            }
            return;
        }

        //get livability
        int livability = atmosphereManager.livability;


        //generate chance sum and bins
        float sum = 0;
        for (int i = 0; i < propTypes.Length; i++)
        {
            float chance = 0;
            // Livable entries weigh the planet's livability and not-livable ones its complement,
            // both clamped to 50–100: livability 30 gives 50 and 70, livability 80 gives 80 and
            // 50.
            if (propTypes[i].chanceType == chanceType.staticChance)
            {
                chance = propTypes[i].chance;
            }
            if (propTypes[i].chanceType == chanceType.livable)
            {
                chance = livability;
                chance = Mathf.Clamp(chance, 50, 100);
            }
            if (propTypes[i].chanceType == chanceType.notLivable)
            {
                chance = 100 - livability;
                chance = Mathf.Clamp(chance, 50, 100);
            }

            propTypes[i].min = sum;
            propTypes[i].max = sum + chance;
            sum += chance;
        }
        float roll = Random.Range(0f, sum);

        for (int i = 0; i < propTypes.Length; i++)
        {
            // Inclusive bounds, so a roll on a shared boundary takes the earlier entry.
            if (roll >= propTypes[i].min && roll <= propTypes[i].max)
            {
                if (parentProp)
                {
                    // Parents the prop to the node's own parent rather than the node, which is
                    // destroyed just below unless landable.
                    scenePropsManager.props.spawnNewProp(propTypes[i].type, transform, transform.parent);
                }
                else
                {
                    scenePropsManager.props.spawnNewProp(propTypes[i].type, transform, null);
                }
                if (!landableNode)
                {
                    //incase we don't want to spawn anything, but want a landable node
                    Destroy(gameObject);
                }
                return;
            }
        }
    }

}
