using UnityEngine;

/// <summary>
/// A bullet or missile: flies forward, turns toward a homing target if it has one, and hurts its
/// target on contact.
/// </summary>
public class bulletManager : MonoBehaviour {

	public float speed = 20;
	public float turnSpeed = 3;
	public float lifeTime = 8;
	public GameObject hitParticle;

	GameObject target;
	Transform homingTarget;
	float damage = 1;

	void Update() {
		if (homingTarget) {
			Quaternion look = Quaternion.LookRotation(homingTarget.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, look, turnSpeed * Time.deltaTime);
		}
		transform.position += transform.forward * speed * Time.deltaTime;
		lifeTime -= Time.deltaTime;
		if (lifeTime <= 0) {
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (target && other.gameObject == target) {
			other.SendMessage("gotHit", damage, SendMessageOptions.DontRequireReceiver);
			if (hitParticle) {
				Instantiate(hitParticle, transform.position, Quaternion.identity);
			}
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Aims at pos; other is the object the bullet may hit.
	/// </summary>
	public void setDestination(Vector3 pos, GameObject other) {
		target = other;
		transform.LookAt(pos);
	}

	public void setDamage(float amount) {
		damage = amount;
	}

	public void setHomingTarget(Transform other) {
		homingTarget = other;
	}
}
