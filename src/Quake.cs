/*
 * Shakes its transform for a set time by a signed step that flips every frame, then moves back by
 * any leftover offset.
 */
using UnityEngine;

public class Quake : MonoBehaviour
{

    float m_position;
    float m_strong;

    public float m_delay{ get; internal set; }

    // Use this for initialization
    void Start()
    {
        m_delay = 0;
        m_position = 0;
        m_strong = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 0) return;

        if (m_delay > 0)
        {
            // Flipping the sign makes successive moves cancel: a strength of 2 gives offsets -2,
            // 0, -2, 0.
            m_strong *= -1;
            m_delay -= Time.deltaTime;
            transform.Translate(m_strong, m_strong, 0);
            m_position += m_strong;
        }
        else if (m_position != 0)
        {
            transform.Translate(-m_position, -m_position, 0);
            m_position = 0;
        }
    }

    public void OnQuake(float delay, float strong)
    {
        //  지진 ㅡ 지속시간, 힘

        m_delay = delay;
        m_strong = strong;
    }
}
