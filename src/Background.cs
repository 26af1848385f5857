/*
 * Fades or dims one tk2dSprite layer a little each frame according to a single state, and passes
 * each command down to direct children that carry the same component. Fades change only alpha and
 * keep the color stored at Awake; dark and undark change the color channels and keep alpha at 1.
 * Fade-in, dark and undark return to None once they reach their target; fade-out instead
 * deactivates the object when alpha reaches zero.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
	private enum StateType
	{
		None,
		FadeIn,
		FadeOut,
		Dark,
		UnDark,
	}

	private StateType m_stateType = StateType.None;
	private float m_speed;
	private tk2dSprite m_sprite;
	/// <summary>
	/// Dark target for every color channel.
	/// </summary>
	private float m_darkColor = 0.2f;
	/// <summary>
	/// Sprite color captured in Awake; used as the fade color and as the undark target.
	/// </summary>
	private Color m_defaltColor = default(Color);

	void Awake()
	{
		m_sprite = GetComponent<tk2dSprite>();
		m_defaltColor = m_sprite.color;
	}

	void Start()
	{
		// One unit per second, so a full fade from alpha 0 to 1 takes about one second.
		m_speed = 1f;
	}

	void Update()
	{
		switch (m_stateType)
		{
		case StateType.None:
			break;
		case StateType.FadeIn:
			m_sprite.color = new Color(m_defaltColor.r, m_defaltColor.g, m_defaltColor.b, m_sprite.color.a + m_speed * Time.deltaTime);
			if (m_sprite.color.a >= 1f)
			{
				m_sprite.color = new Color(m_defaltColor.r, m_defaltColor.g, m_defaltColor.b, 1f);
				m_stateType = StateType.None;
			}
			break;
		case StateType.FadeOut:
			m_sprite.color = new Color(m_defaltColor.r, m_defaltColor.g, m_defaltColor.b, m_sprite.color.a - m_speed * Time.deltaTime);
			if (m_sprite.color.a <= 0f)
			{
				// Deactivation stops Update, so the state stays FadeOut until the next command.
				gameObject.SetActive(false);
			}
			break;
		case StateType.Dark:
		{
			float delta = m_speed * Time.deltaTime;
			m_sprite.color = new Color(m_sprite.color.r - delta, m_sprite.color.g - delta, m_sprite.color.b - delta, 1f);
			// Only red is tested, so green and blue stop wherever they are when red crosses 0.2;
			// then all three are snapped to 0.2.
			if (m_sprite.color.r <= m_darkColor)
			{
				m_sprite.color = new Color(m_darkColor, m_darkColor, m_darkColor, 1f);
				m_stateType = StateType.None;
			}
			break;
		}
		case StateType.UnDark:
		{
			float delta = m_speed * Time.deltaTime;
			m_sprite.color = new Color(m_sprite.color.r + delta, m_sprite.color.g + delta, m_sprite.color.b + delta, 1f);
			// Ends when red reaches the stored red, then restores the full stored color.
			if (m_sprite.color.r >= m_defaltColor.r)
			{
				m_sprite.color = new Color(m_defaltColor.r, m_defaltColor.g, m_defaltColor.b, 1f);
				m_stateType = StateType.None;
			}
			break;
		}
		}
	}

	public void OnFadeIn()
	{
		// Activates first so Update can run again after a fade-out has disabled the object.
		gameObject.SetActive(true);
		m_stateType = StateType.FadeIn;

		for (int i = 0; i < transform.childCount; i++)
		{
			Background child = transform.GetChild(i).GetComponent<Background>();
			if (child != null)
			{
				child.OnFadeIn();
			}
		}
	}

	public void OnFadeOut()
	{
		m_stateType = StateType.FadeOut;

		for (int i = 0; i < transform.childCount; i++)
		{
			Background child = transform.GetChild(i).GetComponent<Background>();
			if (child != null)
			{
				child.OnFadeOut();
			}
		}
	}

	public void OnForceFadeOut()
	{
		// Sets alpha to 0, so the next Update deactivates the object; children get only a normal
		// fade-out.
		m_stateType = StateType.FadeOut;
		m_sprite.color = new Color(m_defaltColor.r, m_defaltColor.g, m_defaltColor.b, 0f);

		for (int i = 0; i < transform.childCount; i++)
		{
			Background child = transform.GetChild(i).GetComponent<Background>();
			if (child != null)
			{
				child.OnFadeOut();
			}
		}
	}

	public void OnDark()
	{
		m_stateType = StateType.Dark;

		for (int i = 0; i < transform.childCount; i++)
		{
			Background child = transform.GetChild(i).GetComponent<Background>();
			if (child != null)
			{
				child.OnDark();
			}
		}
	}

	public void OnForceDark()
	{
		// Snaps straight to dark and leaves no state running.
		m_sprite.color = new Color(m_darkColor, m_darkColor, m_darkColor, 1f);
		m_stateType = StateType.None;

		for (int i = 0; i < transform.childCount; i++)
		{
			Background child = transform.GetChild(i).GetComponent<Background>();
			if (child != null)
			{
				child.OnForceDark();
			}
		}
	}

	public void OnUnDark()
	{
		m_stateType = StateType.UnDark;

		for (int i = 0; i < transform.childCount; i++)
		{
			Background child = transform.GetChild(i).GetComponent<Background>();
			if (child != null)
			{
				child.OnUnDark();
			}
		}
	}
}
