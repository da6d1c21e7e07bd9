using UnityEngine;

public class simplePlantManager : MonoBehaviour
{
    /// <summary>
    /// Holds the plant renderers. This class does nothing with them itself.
    /// </summary>
    public Renderer[] plantPieces;

    // Use this for initialization
    void Start()
    {

    }
}
