using UnityEngine;

public class SpriteColorAnimation : MonoBehaviour
{
    public Color m_color = Color.white;
    // Use this for initialization

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The color is written every frame, so an animated m_color shows on the sprite.
        GetComponent<tk2dBaseSprite>().color = m_color;
    }
}
