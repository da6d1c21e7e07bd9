/*
 * Spins the object about the world Y axis and lifts it toward one unit above its start position,
 * starting startDelay seconds after callEvent; Update does nothing until the delayed coroutine
 * sets doSpin.
 */
using UnityEngine;
using System.Collections;

public class totemSpinner : MonoBehaviour
{
    public float speed;
    public bool invert;
    private float actualSpeed;
    private float angle;
    private Vector3 origPos;
    private bool doSpin;
    private float goTime;
    public float startDelay = 1f;

    // Use this for initialization
    void Start()
    {
        origPos = transform.position;
        angle = transform.eulerAngles.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (doSpin)
        {
            if (invert == false)
                angle += actualSpeed * Time.deltaTime;
            else
                angle -= actualSpeed * Time.deltaTime;
            transform.rotation = Quaternion.Euler(0f, angle, 0f);
            // goTime grows by a quarter per second and Lerp clamps t at 1, so about four seconds
            // after spinning starts the object sits one unit above origPos.
            goTime += Time.deltaTime/4;
            transform.position = Vector3.Lerp(transform.position, origPos + new Vector3(0f, 1f, 0f), goTime);
            if (actualSpeed < speed)
                actualSpeed += (Time.deltaTime * speed) / 4;
        }
    }

    public void callEvent()
    {
        StartCoroutine(doDelay());
    }

    IEnumerator doDelay()
    {
        yield return new WaitForSeconds(startDelay);
        doSpin = true;
    }
}
