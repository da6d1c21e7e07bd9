/*
 * Gives a renderer a random texture from randomTextures at Start and again on each enable.
 */
using UnityEngine;

public class randomMaterialTexture : MonoBehaviour {

    public Renderer targetRenderer;

    public Texture[] randomTextures;

    // Use this for initialization
    void Start () {
        applyTexture();
	}

    void OnEnable()
    {
        applyTexture();
    }

    void applyTexture()
    {
        int choice = Random.Range(0, randomTextures.Length);
        if (!targetRenderer) {
            // .material gives this renderer its own copy, so other objects that share the material
            // keep their texture.
            GetComponent<Renderer>().material.mainTexture = randomTextures[choice];
        }
        else { targetRenderer.material.mainTexture = randomTextures[choice]; }
        
    }
}
