/*
 * Moves a CharacterController toward target while following is true, steering by the facing of
 * yChild, which is slerped toward the target's yaw. Following stops within 1.5 units and is never
 * set back to true here, so after arriving the object only rotates and falls.
 */
using UnityEngine;

public class walkToPoint : MonoBehaviour
{
    public Transform target;
    public Transform yChild;
    public float speed = 4;
    public float turnSpeed = 2.5f;
    CharacterController controller;
    Vector3 move;
    float gravity;
    bool following = true;
    Quaternion lookRot;

    // Use this for initialization
    void Start()
    {
        controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (target)
        {
            rotateToTarget();
        }

        if (!controller.isGrounded)
        {
            // Gravity drops by 3 per second while airborne and resets to -0.5 on the ground; Move
            // also multiplies it by speed.
            gravity -= Time.deltaTime * 3;
        }
        else
        {
            gravity = -0.5f;
        }

        if (following && target)
        {
            // The move uses negative yChild.forward because rotateToTarget points yChild away from
            // the target, since dir is self minus target.
            move = -yChild.forward;

            // -> This will give a decent pause when the companion reaches the target.
            float distToPlayer = Vector3.Distance(transform.position, target.position);
            if (distToPlayer < 1.5)
            {
                following = false;
            }

        }
        else
        {
            move = Vector3.zero;
        }



        controller.Move(new Vector3(move.x, gravity, move.z) * Time.deltaTime * speed);
    }

    void rotateToTarget()
    {

        // _lookVect drops its own height but target.position keeps its y, so dir can tilt; only
        // the yaw of lookRot is used below.
        Vector3 _lookVect = new Vector3(transform.position.x, 0, transform.position.z);
        Vector3 dir = (_lookVect - target.position).normalized;
        lookRot = Quaternion.Euler(0, 0, 0);
        if (dir != Vector3.zero)
        {
            lookRot = Quaternion.LookRotation(dir);
        }
        yChild.localRotation = Quaternion.Slerp(yChild.localRotation, Quaternion.Euler(0, lookRot.eulerAngles.y, 0), Time.deltaTime * turnSpeed);

    }
}
