/*
 * Shows a number as the sprite named ingame_ plus the value, so 3 gives ingame_3.
 */
using UnityEngine;

public class ResumePanel : MonoBehaviour 
{
	public UISprite m_numberSprite;

	public void SetNumber(int value)
	{
		m_numberSprite.spriteName = string.Format("ingame_{0}",value);
		m_numberSprite.MakePixelPerfect();
		m_numberSprite.Update();
	}
}
