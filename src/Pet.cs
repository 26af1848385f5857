/*
 * A singleton pet that forwards game events to its current PetCharacter: jumps, drops, slides,
 * fever, boards, boss clear and the end of the start animation. ChangePet swaps the character and
 * the sprite's animation library and must run before any event, since every forwarder dereferences
 * m_petCharacter. Jump and board entry also switch the pet's own clip unless "action" is playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pet : MonoBehaviour
{
    private static Pet m_instance;
    public static Pet Instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// The instance is recorded when the object is constructed, so Instance refers to the most
    /// recently constructed Pet.
    /// </summary>
    public Pet()
    {
        m_instance = this;
    }

    public tk2dAnimatedSprite m_sprite { get; private set; }
    public PetCharacter m_petCharacter { get; private set; }
    public PetMove m_petMove { get; private set; }

    void Awake()
    {
        m_sprite = GetComponent<tk2dAnimatedSprite>();
        m_petMove = GetComponent<PetMove>();
    }

    /// <summary>
    /// The library is swapped before "ready" plays, so the clip is looked up in the new character's
    /// animations, after the character's OnEnable has run.
    /// </summary>
    public void ChangePet(PetCharacter petCharacter)
    {
        m_petCharacter = petCharacter;
        m_sprite.anim = PetCharacterManager.Instance.GetAnim(petCharacter);
        m_petCharacter.OnEnable();
        m_sprite.Play("ready");
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Returns the character's own list rather than a copy, so changes made by the caller affect
    /// the character.
    /// </summary>
    public List<CoolTimeBaseSkill> GetCoolTimeSkill()
    {
        return m_petCharacter.m_coolTimeBaseSkillList;
    }

    public void OnEndFever()
    {
        m_petCharacter.OnEndFever();
    }
    public void OnEnterFever()
    {
        m_petCharacter.OnEnterFever();
    }

    public void OnEndStartAni()
    {
        m_petCharacter.OnEndStartAni();
    }

    /// <summary>
    /// Skipping the jump clip while "action" is playing keeps that clip from being cut off. The
    /// character is notified either way.
    /// </summary>
    public void OnJump()
    {
        if (m_sprite.CurrentClip.name != "action")
        {
            m_sprite.Play("jump");
        }
        m_petCharacter.OnJump();
    }

    public void OnDoubleJump()
    {
        m_petCharacter.OnDoubleJump();
    }

    public void OnDrop()
    {
        m_petCharacter.OnDrop();
    }

    public void OnBoardDown()
    {
        m_petCharacter.OnBoardDown();
    }

    public void OnSlideEnter()
    {
        m_petCharacter.OnSlideEnter();
    }


    public void OnSlide()
    {
        m_petCharacter.OnSlide();
    }

    public void OnEnterBoard()
    {
        if (m_sprite.CurrentClip.name != "action")
        {
            m_sprite.Play("ready");
        }
        m_petCharacter.OnEnterBoard();
    }


    public void OnBossClear()
    {
        m_petCharacter.OnBossClear();
    }

}
