/*
 * Gives the attached sprite a country-specific name, built from m_basicSpriteName plus the current
 * country from LocalizationManager. On Awake it finds which sprite type is attached, checking the
 * NGUI UISprite before the tk2dSprite, and then applies the name. ChangeSpriteName swaps the base
 * name and applies it again.
 */
using UnityEngine;

public class LocalizingImageSprite : MonoBehaviour {

    public enum SpriteType {
        NONE = 0,
        NGUI,
        TK2D,
    }

    private UISprite m_sprite_ngui;
    private tk2dSprite m_sprite_tk2d;

    public string m_basicSpriteName;
    public bool	m_isMakePixelPerfect;

    private SpriteType m_spriteType;

    void Awake() {
        CheckType();
        Reset();
    }

    private void CheckType() {

        if (GetComponent<UISprite>() != null) {
            m_spriteType = SpriteType.NGUI;
        }
        else if (GetComponent<tk2dSprite>() != null) {
            m_spriteType = SpriteType.TK2D;
        }
        else {
            m_spriteType = SpriteType.NONE;
        }

    }

    private void Reset() {

        switch (m_spriteType) {
        // With neither sprite component attached, nothing is changed.
        case SpriteType.NONE:
            break;
        case SpriteType.NGUI:
            m_sprite_ngui = GetComponent<UISprite>();
            // The country value's ToString is appended directly to the base name, with no
            // separator.
            m_sprite_ngui.spriteName = string.Format("{0}{1}", m_basicSpriteName, LocalizationManager.Instance.GetContry().ToString());

            if (m_isMakePixelPerfect) {
                m_sprite_ngui.MakePixelPerfect();
            }
            break;
        case SpriteType.TK2D:
            m_sprite_tk2d = GetComponent<tk2dSprite>();
            m_sprite_tk2d.SetSprite(string.Format("{0}{1}", m_basicSpriteName, LocalizationManager.Instance.GetContry().ToString()));

            if (m_isMakePixelPerfect) {
                m_sprite_tk2d.MakePixelPerfect();
            }
            break;
        }

    }


    /// <summary>
    /// Uses the sprite type found in Awake, so a sprite component added later is not seen.
    /// </summary>
    public void ChangeSpriteName(string basicSpriteName) {
        m_basicSpriteName = basicSpriteName;
        Reset();
    }

}
