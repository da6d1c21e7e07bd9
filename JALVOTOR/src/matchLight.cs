using UnityEngine;

public class matchLight : MonoBehaviour
{
    public Light lightToMatch;
    private Light lght;
    public float speed = 10;

    // Use this for initialization
    void Start()
    {
        lght = GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {
        // Eases toward the target colour each frame. At speed 10 and 60 fps, about a sixth of the
        // gap closes per frame.
        lght.color = Color.Lerp(lght.color, lightToMatch.color, Time.deltaTime*speed);
    }
}
