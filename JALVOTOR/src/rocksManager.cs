using UnityEngine;

public class rocksManager : MonoBehaviour
{

    /// <summary>
    /// Only holds the rock renderers. Start and Update do nothing.
    /// </summary>
    public Renderer[] rockPieces;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
