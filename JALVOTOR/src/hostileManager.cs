/*
 * A coroutine, so callers must start it with StartCoroutine; hits come explosionDelay scaled
 * seconds apart, and a count of zero or less does nothing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Hull hits on the starmap: a run of explosions at random points around the ship.
/// </summary>
public class hostileManager : MonoBehaviour {
	public GameObject explosionPrefab;
	public Transform explosionCenter;
	public float explosionRadius = 2f;
	public float explosionDelay = 0.15f;
	public AudioSource audioSrc;
	public AudioClip explosionSound;

	public IEnumerator doExplosions(int count) {
		for (int i = 0; i < count; i++) {
			Vector3 centre = explosionCenter ? explosionCenter.position : transform.position;
			// Each axis is drawn separately, so hits land in a cube of side 2 * explosionRadius (4
			// by default), not a sphere.
			Vector3 offset = new Vector3(Random.Range(-explosionRadius, explosionRadius), Random.Range(-explosionRadius, explosionRadius), Random.Range(-explosionRadius, explosionRadius));
			if (explosionPrefab) {
				Instantiate(explosionPrefab, centre + offset, Quaternion.identity);
			}
			if (audioSrc && explosionSound) {
				audioSrc.PlayOneShot(explosionSound);
			}
			yield return new WaitForSeconds(explosionDelay);
		}
	}
}
