/*
 * Keeps a shadow under a target: it follows the target's x, keeps its own y and z, and scales with
 * the target's height change.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
    public Transform m_target;

    Vector3 m_basePosition;

    Vector3 m_baseScale;

    void Awake()
    {
        m_basePosition = m_target.position;
        
        m_baseScale = transform.localScale;
    }

    // Use this for initialization
    void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.position = new Vector3(m_target.position.x, transform.position.y, transform.position.z);

        // Each unit the target rises above its start shrinks the shadow by 1% of its base scale;
        // 10 units up gives 90%.
        float scaleOffset = m_basePosition.y - m_target.position.y;

        transform.localScale = new Vector3(m_baseScale.x + (scaleOffset * m_baseScale.x * .01f) , m_baseScale.y + (scaleOffset * m_baseScale.y * .01f), m_baseScale.z);




    }
}
