using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds inspector references only; it has no runtime behaviour.
/// </summary>
public class editorSceneObjects : MonoBehaviour {

    //scene object
    public GameObject sceneObject;

    public GameObject[] additionalObjectsToSpawn;

	// Use this for initialization
	void Start () {
	    
	}
}
