/*
 * Boots the game: on Start it logs a build message, caps the frame rate at 60 and loads the menu
 * scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired;
using Rewired.Integration.UnityUI;

public class loaderManager : MonoBehaviour {

    [SerializeField]
    private RewiredStandaloneInputModule m_InputModule;

	// Use this for initialization
	void Start () {
        Debug.Log("Loaded build v1.0.1.1 revision [b5c968d].");
        Application.targetFrameRate = 60;
        SceneManager.LoadScene("menu");
    }

    void Update()
    {
        
    }
}
