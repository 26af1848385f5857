/*
 * A boss that cycles through a fixed script of ids. Each time an ordinary clip completes, the next
 * id picks a clip and a target height. After the "appear" clip, a Move coroutine continuously
 * eases the boss's Y position toward that height, and it is stopped on death. Rugby clips shoot a
 * slide or jump ball at fixed frames. The "juggumi" clip starts a coroutine that streams the
 * chosen stage of the "Map/Boss/JuGGuMi" map into the scene at the player's speed, then plays
 * "ready", which advances the script again.
 */
using UnityEngine;

public class VillageGuardian : Boss
{
    GameObject m_tongue;
    public GameObject[] m_bubbles;
    public GameObject m_tong;

    /// <summary>
    /// Position in m_bossPattern. LoadBoss resets it, so each load starts the script from the
    /// beginning.
    /// </summary>
    private int m_bossPatternOffset;
    private int[] m_bossPattern = { 0, 7,8,8,8,8,4,8,10,7,6,2,10,8,10,8,4,7,7,8,9,10,2,5 };
    /// <summary>
    /// The variant index for the next hurdle or bubble, set when a script id is chosen.
    /// </summary>
    private int m_currentMake = -1;

    public override void LoadBoss()
    {
        base.LoadBoss();
        // Looks for a direct child named "Tongue".
        var tongue = gameObject.transform.FindChild("Tongue");
        if (tongue != null)
        {
            m_tongue = tongue.gameObject;
        }
        // The tongue is added whether or not the child was found.
        BodyWeapons.Add(m_tongue);

        m_bossPatternOffset = 0;
    }

    public override void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        if (clip == sprite.GetClipByName("attack1"))
        {
            if (frameNum == 8)
            {
                // The tongue is shown and animated on frame 8 and hidden again on frame 18.
                m_tongue.SetActive(true);
                m_tongue.GetComponent<tk2dAnimatedSprite>().Play("tongue");
                SoundManager.Instance.PlaySound("boss02_atk2");
            }
            else if (frameNum == 18)
            {
                m_tongue.SetActive(false);
            }
        }
        else if (clip == sprite.GetClipByName("attack2"))
        {
            if (frameNum == 4)
            {
                SoundManager.Instance.PlaySound("boss02_atk4");
                // Script ids 8, 9 and 10 map to bubble prefabs 0, 1 and 2.
                MakeBubble(m_currentMake);
            }
            else if (frameNum == 0)
            {
                SoundManager.Instance.PlaySound("boss02_atk3");
            }
        }
        else if (clip == sprite.GetClipByName("ready"))
        {

        }
        else if (clip == sprite.GetClipByName("hurdle"))
        {
            if (frameNum == 3)
            {
                // The hurdle is made using the index chosen from the script, with 90 as the second
                // argument.
                MakeHurdle(m_currentMake, 90f);
            }
        }
        else if (clip == sprite.GetClipByName("appear"))
        {
            SoundManager.Instance.PlaySound("boss02_atk1");
        }
    }

    public override void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        if (clipId == sprite.GetClipIdByName("appear"))
        {
            base.AnimationCompleteDelegate(sprite, clipId);
        }
        else if (clipId == sprite.GetClipIdByName("death"))
        {
            base.AnimationCompleteDelegate(sprite, clipId);
        }
        else if (clipId == sprite.GetClipIdByName("damage"))
        {
            base.AnimationCompleteDelegate(sprite, clipId);
        }
        else
        {
            // The index wraps to 0 before reading, so the script repeats after its last id.
            if (m_bossPatternOffset >= m_bossPattern.Length) m_bossPatternOffset = 0;
            var makeId = m_bossPattern[m_bossPatternOffset++];

            if (makeId == 0)
            {
                sprite.Play("ready");
            }
            else if (makeId >= 1 && makeId <= 6)
            {
                // For example, id 4 stores 3 and plays "hurdle", whose frame 3 then makes hurdle
                // 3.
                m_currentMake = makeId - 1;
                sprite.Play("hurdle");
            }
            else if (makeId == 7)
            {
                sprite.Play("attack1");
            }
            else if (makeId >= 8 && makeId <= 10)
            {
                m_currentMake = makeId - 8;
                sprite.Play("attack2");
            }
        }
    }
    
    public override void CheckWeapon()
    {
    }

    /// <summary>
    /// Kicks every active hurdle that overlaps the tongue. The tongue's bounds are deepened to 20
    /// so that Z does not prevent contact. It returns early when no hurdle collection exists.
    /// </summary>
    void CheckHurdle()
    {
        if (ObjectManager.Instance.m_activeGameObjectDictionary.ContainsKey(Tile.Type.Hurdle) == false)
        {
            return;
        }

        var objects = ObjectManager.Instance.m_activeGameObjectDictionary[Tile.Type.Hurdle];

        foreach (var obj in objects)
        {
            if (obj.activeInHierarchy == false)
            {
                continue;
            }

            var bounds = m_tongue.GetComponent<BoxCollider>().bounds;
            var tongueBounds = new Bounds(bounds.center, new Vector3(bounds.size.x,bounds.size.y,20));
            if (tongueBounds.Intersects(obj.GetComponent<BoxCollider>().bounds))
            {
                obj.GetComponent<Tile>().OnKick();
            }
        }
    }


    public override void OnDamage(float damage)
    {
        // Hits are ignored when there is no current clip or the death clip is already playing.
        if (m_sprite.CurrentClip == null) return;
        if (m_sprite.CurrentClip.name == "death") return;

        // Every hit hides the body weapons, including the tongue, which cuts off any tongue attack
        // in progress.
        foreach (var obj in BodyWeapons)
        {
            obj.SetActive(false);
        }
        // The player's bonus power is added before HP is reduced.
        damage = damage + Player.Instance.m_playerCharacter.m_bossAttackAddPower;

        m_HP -= damage;
        if (m_HP <= 0 && m_sprite.CurrentClip.name != "death")
        {
            if (m_sprite)
            {
                // Restores a white tint while keeping the current alpha.
                m_sprite.color = new Color(1f, 1f, 1f, m_sprite.color.a);
            }
            GameManager.Instance.OnBossClear();
            StopAllCoroutines();
            m_tong.SetActive(false);
            m_sprite.Play("death");
        }
        else
        {
            // The clip that was playing is remembered before the damage clip replaces it.
            m_beforeClipName = m_sprite.CurrentClip.name;
            m_sprite.Play("damage");

            SoundManager.Instance.PlaySound("boss_damage");
        }

        // Lower bands are tested first. For example, with a maximum HP of 100, HP 20 gives 0.8, HP
        // 40 gives 0.1 and HP 60 gives 0.
        if (m_HP <= m_HP_max * 0.25f)
        {
            m_redEffectFrequency = 0.8f;
        }
        else if (m_HP <= m_HP_max * 0.5f)
        {
            m_redEffectFrequency = 0.1f;
        }
        else
        {
            m_redEffectFrequency = 0;
        }
    }

    void MakeBubble(int type)
    {
        // The bubble is spawned at its prefab's spawn point and then parented to the boss. Setting
        // the parent keeps its world position, and from then on it moves with the boss.
        GameObject attackItem = (GameObject)GameObject.Instantiate(m_bubbles[type], m_bubbles[type].GetComponent<Bubble>().m_makePoint, Quaternion.identity);
        attackItem.transform.parent = this.transform;
    }
}
