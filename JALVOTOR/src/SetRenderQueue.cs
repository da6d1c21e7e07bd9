/*
 * Sets the render queues of this renderer's materials on Awake.
 */
using UnityEngine;
 
[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {
	
	[SerializeField] protected int[]	m_queues = new[]{3000}; 
 
	protected void Awake() {
 
		var mats = GetComponent<Renderer>().materials;
		// Stops at the shorter array, so surplus materials keep their queue.
		for(var i=0;i<mats.Length && i<m_queues.Length;i++){
			mats[i].renderQueue = m_queues[i];
		}
	}
}
