/*
 * Moves the object back and forth between its start position and start plus pingTo. Each leg takes
 * 1/speed seconds.
 */
using UnityEngine;

public class pingPong : MonoBehaviour {
    Vector3[] pos;
    int posInt;

    float goTime;
    Vector3 curPos;
    Vector3 newPos;
    public Vector3 pingTo = Vector3.zero;
    public float speed = 1;

    void Start() {
        pos = new Vector3[2];
        pos[0] = transform.position;
        pos[1] = transform.position + pingTo;
        goToNextPos();
    }

    void goToNextPos() {
        posInt += 1;
        // Wraps index 2 back to 0. The first call from Start raises the index from 0 to 1, so the
        // first leg heads toward the offset.
        if (posInt > pos.Length - 1) {
            posInt = 0;
        }
        curPos = transform.position;
        newPos = pos[posInt];
    }

    void Update() {
        goTime += Time.deltaTime * speed;
        transform.position = Vector3.Lerp(curPos, newPos, goTime);

        if (goTime >= 1) {
            goTime = 0;
            goToNextPos();
        }
    }

}
