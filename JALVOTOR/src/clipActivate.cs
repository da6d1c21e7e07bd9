using UnityEngine;

public class clipActivate : MonoBehaviour {

    private float origActivate;
    public float activateRange = 60.0f;

    public MonoBehaviour[] scripts;
    private bool active = true;

    // Suspend until timer
    private float m_inVisibleTime;

    private const float m_suspendTime = 3.0f;
    private const float m_suspendRange = 0.0f;

    private bool m_bVisible; // Determined by renderer component
    private Renderer[] rend; // These renderers decide the disable timeout

	// Use this for initialization
	void Start () {
        // Only the last assignments count: both values end up 100 whatever the inspector set.
        origActivate = activateRange + 10;
        activateRange = 100;
        origActivate = 100;
        m_inVisibleTime = 0;
        m_bVisible = false;

        // Renderers are gathered once, so ones added later are not checked.
        rend = gameObject.GetComponentsInChildren<Renderer>();
    }

    // Checks for all renderers existing (script order issues due to execution of prefabs bullet hell at level load)
    bool AnyBitVisible() {
        foreach (Renderer r in rend) {
            if (r != null && r.isVisible) { return true; }
        }
        return false;
    }

    void Update() {
      
        if (playerControls.player) {

            float distance = Vector3.Distance(transform.position, playerControls.player.transform.position);

            // If the first renderer is gone, the object counts as not visible even if others still
            // show.
            if (rend[0] == null) { m_bVisible = false; }
            else if (AnyBitVisible()) { m_bVisible = true; }
            else { m_bVisible = false; }

            if (!m_bVisible) { // if the renderer is not visible once
                m_inVisibleTime += Time.deltaTime; // suspend the thumbnail for some time
                // Off screen for longer than m_suspendTime switches components off. With
                // m_suspendRange at 0 the distance test passes at any nonzero distance.
                if (active && m_inVisibleTime > m_suspendTime && distance > m_suspendRange) { toggleComponents(false); }
            }
            else {
                m_inVisibleTime = 0;
                // Multiple clip ranges effected by fov
                float activate = origActivate /2 + (optionsManager.viewValue * origActivate);
                // activate = origActivate / 2 + viewValue * origActivate; with 100 and viewValue
                // 0.5, components run within 100 units.
                if (distance < activate) { if (!active) toggleComponents(true); }
                else { if (active) toggleComponents(false); }
            }
        }
    }

    void toggleComponents(bool state) {
        active = state;
        for (int i=0;i<scripts.Length;i++){
            if( scripts[i] != null) { scripts[i].enabled = state;}
        }
        // Animators are found again on each toggle, so children added at runtime are included.
        Animator[] anims = gameObject.GetComponentsInChildren<Animator>();
        foreach (Animator anim in anims) { 
            if (anim) { anim.enabled = state; }
        }
    }
}
