/*
 * Keeps the lobby's main character and pet sprite animations in step with the current selections.
 * Update polls PlayerCharacterManager and PetCharacterManager every frame. When either selection
 * changes, it reloads that animation using an atlas from CharacterDialog or PetDialog and raises
 * m_isChangeSelect. Once both checks are done, SpecialBar is told about the current pair one time,
 * even if both selections changed in the same frame.
 */
using UnityEngine;
using Server;

public class MainCharacterAnimation : ButtonClickHandler
{
    public PlayerCharacter m_playerCharacter;
    public MNGUISpriteAnimation m_characterAnimation;

    public PetCharacter m_pet;
    public MNGUISpriteAnimation m_petAnimation;

    /// <summary>
    /// Set by ResetCharacter and ResetPet and cleared in Update, so SpecialBar.CheckPetCharacter
    /// runs at most once per frame.
    /// </summary>
    bool m_isChangeSelect = false;

    public SpecialBar m_specialBar;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        SetCharacter(PlayerCharacterManager.Instance.m_selectCharacter);
        SetPet(PetCharacterManager.Instance.m_selectCharacter);

        if (m_isChangeSelect)
        {
            m_isChangeSelect = false;
            m_specialBar.CheckPetCharacter(m_playerCharacter, m_pet);
        }
    }

    //플레이 케릭터 설정
    void SetCharacter(PlayerCharacter character)
    {
        //null이면 변화없음
        if (character == null)
        {
            // A null selection keeps the character that was last shown, instead of clearing it.
            return;
        }

        //변화없으면 return
        if (m_playerCharacter == character)
        {
            // A reference comparison, so the animation restarts only when a different object is
            // selected.
            return;
        }

        m_playerCharacter = character;

        ResetCharacter();
    }

    void SetPet(PetCharacter character)
    {
        //null이면 변화없음
        if (character == null)
        {
            // As with the character, a null pet leaves the current pet animation in place.
            return;
        }

        //변화없으면 return
        if (m_pet == character)
        {
            return;
        }

        m_pet = character;

        ResetPet();
    }

    //캐릭터 리셋
    void ResetCharacter()
    {
        m_characterAnimation.SetAnimationData(m_playerCharacter.m_aniData, CharacterDialog.Instance.GetAtlas(m_playerCharacter));
        m_characterAnimation.StartAni();

        m_isChangeSelect = true;
    }

    void ResetPet()
    {
        m_petAnimation.SetAnimationData(m_pet.m_aniData, PetDialog.Instance.GetAtlas(m_pet));
        m_petAnimation.StartAni();

        m_isChangeSelect = true;
    }
}
