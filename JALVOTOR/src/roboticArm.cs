/*
 * Every attackSpeed seconds, sets one randomly chosen animator bool from parameters to true for
 * 0.1 s, then back to false.
 */
using UnityEngine;
using System.Collections;

public class roboticArm : MonoBehaviour {
    public Animator animator;
    public string[] parameters;
    float counter;

    public float attackSpeed = 3;

    void Start() {
    
    }

    void Update() {
        counter += Time.deltaTime;
        if (counter > attackSpeed) {
            counter = 0;
            StartCoroutine(doRandomAttack());
        }
    }
    IEnumerator doRandomAttack() {
        // Integer Random.Range excludes its maximum, so the index stays within parameters.
        string rand = parameters[Random.Range(0, parameters.Length)];
        animator.SetBool(rand, true);
        yield return new WaitForSeconds(0.1f);
        animator.SetBool(rand,false);
    }
}
