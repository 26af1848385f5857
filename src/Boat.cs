/*
 * Bobs the object up and down by swinging its vertical speed between -10 and 10 at 50 units per
 * second squared, starting from a random speed each time it is enabled.
 */
using UnityEngine;

public class Boat : MonoBehaviour
{
	private float m_speed;
	private float m_speedMax = 10f;
	private float m_accelate = 50f;

	void Start()
	{
	}

	void OnEnable()
	{
		m_speed = Random.Range(0f, m_speedMax);
	}

	void Update()
	{
		if (m_speed >= m_speedMax)
		{
			m_speed = m_speedMax;
			m_accelate = -50f;
		}
		if (m_speed <= -m_speedMax)
		{
			m_speed = -m_speedMax;
			m_accelate = 50f;
		}

		m_speed += m_accelate * Time.deltaTime;
		transform.Translate(0, m_speed * Time.deltaTime, 0);
	}
}
