using UnityEngine;

public class SpriteRotator : MonoBehaviour
{

    public float m_rotationSpeed = 10f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The speed is in degrees per second around z: at 10, a full turn takes 36 seconds.
        transform.Rotate( 0f, 0f, m_rotationSpeed * Time.deltaTime );
    }
}
