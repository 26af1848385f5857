/*
 * Bridge boss that stays hidden while a big wave object plays, then works through a fixed move
 * script, one entry per finished clip. Each script entry picks a clip and stores in m_currentMake
 * which wave, clam or hurdle to make. Frame events of attack1 and attack2 then instantiate m_waves
 * or m_clams at that index. OnTop toggles visibility: it either shows the boss and plays ready, or
 * hides it and begins OnDieNow. On death the big wave animation starts again.
 */
using UnityEngine;
using System.Collections;

public class BridgeGuardian : Boss
{
    public GameObject m_bigWave;
    private GameObject m_bigWaveObject;

	public GameObject[] m_waves;
	public GameObject[] m_clams;

    int m_bossPatternOffset;
    /// <summary>
    /// Move script, consumed one entry per finished clip and wrapping at the end; entries are
    /// decoded in AnimationCompleteDelegate.
    /// </summary>
    int[] m_bossPattern = new int[]{
         0 , 7 , 7 , 7 , 4 , 7 , 10, 7 , 7 , 2 , 10, 8 , 
        10, 8 , 4 , 7 , 7 , 7 , 10, 2 , 7 , 1
    };

    /// <summary>
    /// Index of the weapon to build. It is set when a clip is chosen and read by the frame events;
    /// -2 marks the item-only hurdle.
    /// </summary>
    int m_currentMake = -1;

    public override void LoadBoss()
    {
        base.LoadBoss();
    }


	/// <summary>
	/// Returns true when it shows the boss, and false when it hides it and starts OnDieNow.
	/// </summary>
	public bool OnTop()
	{
		if ( gameObject.GetComponent<MeshRenderer>().enabled ) 
		{
			gameObject.GetComponent<MeshRenderer>().enabled = false;	
            StartCoroutine("OnDieNow");
			return false;
		}
		gameObject.GetComponent<MeshRenderer>().enabled = true;
		m_sprite.Play("ready");

        return true;
	}

    public override IEnumerator OnAppear()
    {
        //보스 숨기기.
        gameObject.GetComponent<MeshRenderer>().enabled = false;

        // 웨이브 생성하기.
        if (m_bigWaveObject == null)
        {
            // Created once and kept, so re-enabling the boss reuses the same wave.
            m_bigWaveObject = Instantiate(m_bigWave) as GameObject;
        }
        m_bigWaveObject.GetComponent<WaveBig>().SetBridgeGuardian(this);
        m_bigWaveObject.SetActive(true);
        m_bigWaveObject.GetComponent<WaveBig>().StartAni();

        yield return null;
    }

    public override void OnDamage(float damage)
    {
        // 현재 객체가 death 인경우엔 계속해서 오면 안됨.
        if (m_sprite.CurrentClip == null)
            return;

        // 예외처리 사망일경우 이 동작안함.
        if (m_sprite.CurrentClip.name == "death")
            return;
        
        foreach (GameObject g in BodyWeapons) {
            g.SetActive(false);
        }
        
        damage += Player.Instance.m_playerCharacter.m_bossAttackAddPower;

        m_HP -= damage;

        if (m_HP <= 0 && m_sprite.CurrentClip.name != "death")
        {
            if (m_sprite)
                m_sprite.color = new Color(1, 1, 1, m_sprite.color.a);
            GameManager.Instance.OnBossClear();
            StopAllCoroutines();
            m_sprite.Play("death");
            // Runs the wave again as the boss dies, alongside the base death steps.
            m_bigWaveObject.GetComponent<WaveBig>().StartAni();
        }
        else
        {
            m_beforeClipName = m_sprite.CurrentClip.name;
            m_sprite.Play("damage");
            SoundManager.Instance.PlaySound("boss_damage");
        }

        if (m_HP <= m_HP_max * 0.25f)
            m_redEffectFrequency = 0.8f;
        else if (m_HP <= m_HP_max * 0.5f)
            m_redEffectFrequency = 0.1f;
        else
            m_redEffectFrequency = 0;
    }

    public override void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip,
        tk2dSpriteAnimationFrame frame, int frameNum)
    {
        // There is no frame filter, so every event frame of attack1 spawns a wave and every event
        // frame of attack2 spawns a clam.
        if (clip == sprite.GetClipByName("attack1"))
        {
            SoundManager.Instance.PlaySound("boss01_atk1");
			SoundManager.Instance.PlaySound ("boss01_atk3");
			MakeWave(m_currentMake);
        }
        else if (clip == sprite.GetClipByName("attack2"))
        {
            SoundManager.Instance.PlaySound("boss01_atk2");
 			MakeClam(m_currentMake);
        }
        else if (clip == sprite.GetClipByName("ready"))
        {
        }
        else if (clip == sprite.GetClipByName("hurdle"))
        {
            // Always builds a random hurdle; m_currentMake is not passed.
            MakeHurdle(-1);
        }
    }

    /// <summary>
    /// Only damage goes to the base handler. Death holds on its last frame. Every other clip,
    /// including appear, advances the pattern.
    /// </summary>
    public override void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        if (clipId == sprite.GetClipIdByName("damage"))
        {
            base.AnimationCompleteDelegate(sprite, clipId);
        }
        else
        {
            if (clipId == sprite.GetClipIdByName("death"))
            {
                return;
            }

            // While m_relyDialog is active the boss idles in ready without advancing the script.
            if (GameManager.Instance.m_relyDialog.activeInHierarchy == true)
            {
                sprite.Play("ready");
                return;
            }

            if (m_bossPatternOffset >= m_bossPattern.Length)
            {
                m_bossPatternOffset = 0;
            }

            // Mapping: 0 is ready; 1 to 6 are hurdle with m_currentMake 0 to 5; 7 and 8 are
            // attack1 with wave 0 or 1; 9 and 10 are attack2 with clam 0 or 1; 11 is hurdle with
            // -2. For example, 10 sets m_currentMake to 1, so attack2 events make m_clams[1].
            int index = m_bossPattern[m_bossPatternOffset++];

            if (index == 0)
            {
                sprite.Play("ready");
            }
            else if (index >= 1 && index <= 6)
            {
                m_currentMake = index - 1;
                sprite.Play("hurdle");
            }
            else if (index >= 7 && index <= 8)
            {
                m_currentMake = index - 7;
                sprite.Play("attack1");
            }
            // 조개
            else if (index >= 9 && index <= 10)
            {
                m_currentMake = index - 9;
                sprite.Play("attack2");
            }
            else if (index == 11)
            {
                m_currentMake = -2;
                sprite.Play("hurdle");
            }
        }
    }

    public override void CheckWeapon()
    {
    }
    
    void MakeWave(int type)
    {
		// Spawned at the prefab's own make point and parented to the boss, so it deactivates with
		// it.
		GameObject g = ( GameObject )Instantiate (m_waves [type], m_waves [type].GetComponent<BossWeapon> ().m_makePoint, Quaternion.identity);
        g.transform.parent = this.transform;
    }

	void  MakeClam( int type )
	{
		GameObject g = ( GameObject )Instantiate (m_clams [type], m_clams [type].GetComponent<BossWeapon> ().m_makePoint, Quaternion.identity);
        g.transform.parent = this.transform;
    }
}
