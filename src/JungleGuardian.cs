/*
 * Jungle boss with a companion monkey and a light object, both instantiated once and reused. It
 * appears after a two-second wait, then works through a script that idles, shoots three rainbows,
 * builds hurdles or plays monkey clips that switch the light on. The monkey's end-of-attack
 * delegate returns the boss to ready and switches the light off. On death the monkey and light are
 * parented under the boss before the base handler starts the fade and deactivation.
 */
using UnityEngine;
using System.Collections;

public class JungleGuardian : Boss
{
    public GameObject m_rainbow;
    public GameObject m_mongkey;
    GameObject m_bossMonkey;
    public GameObject m_light;
    GameObject m_clupLight;

    bool isPlayingCoroutine = false;

    int count = 0;
    int[] pattern = new int[]{
        0, 1, 0, 6, 0, 6, 0, 2, 3, 4, 5, 1, 3, 0, 1, 0, 1
    };


    public override void LoadBoss()
    {
        base.LoadBoss();
    }

    public override IEnumerator OnAppear()
    {
        if (m_clupLight == null)
        {
            m_clupLight = Instantiate(m_light) as GameObject;
        }
        m_clupLight.SetActive(true);

        // The light shows for two seconds before the boss and its legacy appear animation start;
        // the monkey follows half a second later.
        yield return new WaitForSeconds(2.0f);

        m_sprite.Play("appear");

        gameObject.animation.Play("BossApearAni");
        
        yield return new WaitForSeconds(0.5f);

        if (m_bossMonkey == null)
        {
            m_bossMonkey = Instantiate(m_mongkey) as GameObject;
            // The callback is registered only once, at creation, since the monkey is reused
            // afterwards.
            m_bossMonkey.GetComponent<Monkey>().m_onEndAttackDelegate = OnFinishMonkeyAttack;
        }
        m_bossMonkey.SetActive(true);

        m_bossMonkey.animation.Play("BossApearAni");

    }

    public override void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip,
        tk2dSpriteAnimationFrame frame, int frameNum)
    {
        if (clip == sprite.GetClipByName("appear"))
        {

            SoundManager.Instance.PlaySound("boss03_atk1");
        }

        if (clip == sprite.GetClipByName("attack"))
        {
            if (frameNum == 0)
            {
                SoundManager.Instance.PlaySound("boss03_atk2");
            }
            if (frameNum == 5)
            {
                // At frame 5, three rainbows spawn at x 360, 540 and 810.
                MakeRainbow(4);
                MakeRainbow(6);
                MakeRainbow(9);
            }
        }
        else if (clip == sprite.GetClipByName("hurdle"))
        {
            if (frameNum == 2)
            {
                MakeHurdle();
            }
        }
    }

    public override void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        if (clipId == sprite.GetClipIdByName("death"))
        {
            m_bossMonkey.GetComponent<Monkey>().OnDeath( );
            m_clupLight.SetActive(false);
            // Parenting both under the boss means OnDie's SetActive(false) also hides them.
            m_bossMonkey.transform.parent = this.transform;
            m_clupLight.transform.parent = this.transform;
            base.AnimationCompleteDelegate(sprite, clipId);
        }
        else if (clipId == sprite.GetClipIdByName("appear"))
        {
            base.AnimationCompleteDelegate(sprite, clipId);

            m_clupLight.SetActive(false);
        }
        else if (clipId == sprite.GetClipIdByName("damage"))
        {
            base.AnimationCompleteDelegate(sprite, clipId);
        }
        else
        {
            // While the player is dead the boss idles in ready and the script does not advance.
            if (Player.Instance.m_playerCharacter.IsDead())
            {
                m_sprite.Play("ready");
                return;
            }

            if (count >= pattern.Length)
            {
                count = 0;
            }

            // Mapping: 0 is ready, 1 is attack and 6 is hurdle. 2 and 4 play monkey, and 3 and 5
            // play monkeyFake; each of these lights the light, with 2 and 3 using one sound and 4
            // and 5 another.
            int index = pattern[count++];

            if (index == 0)
            {
                sprite.Play("ready");
            }
            else if (index == 1)
            {
                sprite.Play("attack");
            }
            else if (index == 2)
            {
                
                m_clupLight.SetActive(true);
                
                sprite.Play("monkey");
                SoundManager.Instance.PlaySound("boss03_atk4");
            }
            else if (index == 3)
            {
                m_clupLight.SetActive(true);

                sprite.Play("monkeyFake");
                SoundManager.Instance.PlaySound("boss03_atk4");

            }
            else if (index == 4)
            {
                m_clupLight.SetActive(true);
                
                sprite.Play("monkey");
                SoundManager.Instance.PlaySound("boss03_atk5");

            }
            else if (index == 5)
            {
                m_clupLight.SetActive(true);

                sprite.Play("monkeyFake");
                SoundManager.Instance.PlaySound("boss03_atk5");

            }
            else if (index == 6)
            {
                sprite.Play("hurdle");
            }
        }
    }

    public override void CheckWeapon()
    {
    }

    void MakeRainbow( int low )
    {
        Vector3 pos = m_rainbow.GetComponent<BossWeapon>().m_makePoint;
        // low times 90 replaces the make point's x; y and z are kept.
        pos.x = 90 * low;
        GameObject g = ( GameObject )Instantiate( m_rainbow , pos, Quaternion.identity );
        g.transform.parent = this.transform;
    }

   	public void OnFinishMonkeyAttack() 
    {
        // Only a living boss returns to ready; the light goes off either way.
        if ( m_HP > 0 )
        {
		    m_sprite.Play("ready");
        }

        m_clupLight.SetActive(false);
	}
}
