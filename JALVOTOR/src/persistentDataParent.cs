/*
 * Persistent singleton that exposes the serialized sceneObjectsManager reference to other code.
 */
using UnityEngine;

public class persistentDataParent : MonoBehaviourSingletonPersistent<persistentDataParent> {
    [SerializeField]
    private sceneObjectsManager m_SceneObjMgr;

    public sceneObjectsManager sceneObjMgr { get { return m_SceneObjMgr; } }
}
