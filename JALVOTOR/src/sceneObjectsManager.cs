using UnityEngine;

/// <summary>
/// The scene objects' data that persistentDataParent carries across scenes; nothing reads it yet.
/// </summary>
public class sceneObjectsManager : MonoBehaviour {
}
