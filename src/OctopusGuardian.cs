using UnityEngine;
using System.Collections;

public class OctopusGuardian : Boss
{
    public GameObject m_rugbyBall_jump;
    public GameObject m_rugbyBall_slide;
    /// <summary>
    /// Keeps frame 5 of "juggumi" from starting a second streaming coroutine while one is still
    /// running.
    /// </summary>
    bool isPlayingJuGGuMiCoroutine;

    /// <summary>
    /// The map stage streamed by JuGGuMi. Script ids 6, 7 and 8 set it to 0, 1 and 2.
    /// </summary>
    int m_stageIndex;

    enum RugByType
    {
        none,
        slide,
        jump,
    }

    int beforeBubbleSize;

    public override void LoadBoss()
    {
        base.LoadBoss();
    }

   
    public override void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        // The normal throw fires on frame 5 and the fast throw on frame 1, so the fast variant
        // releases its ball sooner.
        if (clip == sprite.GetClipByName("rugby_normal"))
        {
            if (frameNum == 5)
            {
                Shot();
            }
        }
        else if (clip == sprite.GetClipByName("rugby_fast"))
        {
            if (frameNum == 1)
            {
                Shot();
            }
        }
        else if (clip == sprite.GetClipByName("juggumi"))
        {
            if (frameNum == 5)
            {
                // The coroutine is started by name, and the argument is passed along to it.
                if(!isPlayingJuGGuMiCoroutine)
                    StartCoroutine("JuGGuMi", 0);
            }
        }
        else if (clip == sprite.GetClipByName("rugby_ready") || clip == sprite.GetClipByName("ready"))
        {
        }
        else if (clip == sprite.GetClipByName("appear"))
        {
            if (frameNum == 0)
            {
                SoundManager.Instance.PlaySound("boss_04_atk1");
            }
        }

    }

    void Shot()
    {
        SoundManager.Instance.PlaySound("boss_04_atk2");
        // rugbyType is set when the rugby clip is chosen. While it is still none, nothing is
        // thrown.
        if (rugbyType == RugByType.slide)
        {
            MakeRugbyBall(m_rugbyBall_slide);
        }
        else if (rugbyType == RugByType.jump)
        {
            MakeRugbyBall(m_rugbyBall_jump);
        }
    }

    /// <summary>
    /// Ids 0 and 1 play "ready". Ids 2 and 3 throw slide balls (normal and fast clips) at height
    /// -10. Ids 4 and 5 throw jump balls at height -55. Ids 6 to 8 play "juggumi" at height 80 with
    /// stages 0 to 2.
    /// </summary>
    int[] pattern = { 0, 2, 3, 3, 3, 4, 5, 1, 2, 3, 3, 4, 5, 5, 2, 4, 2, 4, 2, 4, 2, 4, 6, 1, 1, 1,
                            0, 2, 3, 3, 4, 5, 1, 4, 5, 1, 4, 5, 5, 1, 2, 4, 2, 4, 2, 4, 2, 4, 7, 1, 1, 1, };
    int count;

    /// <summary>
    /// The height Move eases toward. It starts at 80 and changes only when a script id is chosen.
    /// </summary>
    float m_targetPosition = 80;
    RugByType rugbyType;

    public override void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        if (clipId == sprite.GetClipIdByName("appear"))
        {
            base.AnimationCompleteDelegate(sprite, clipId);
            // The coroutine is started by name so the death branch can stop it by the same name.
            StartCoroutine("Move");
        }
        else if (clipId == sprite.GetClipIdByName("death"))
        {
            StopCoroutine("Move");
            base.AnimationCompleteDelegate(sprite, clipId);
        }
        else if(clipId == sprite.GetClipIdByName("damage"))
        {
            base.AnimationCompleteDelegate(sprite, clipId);
        }
        else
        {
            // The index wraps to 0 before reading, so after the last id the script restarts at the
            // first one.
            if (count >= pattern.Length) count = 0;
            var id = pattern[count++];

            if (id == 0)
            {
                sprite.Play("ready");
            }
            else if (id == 1)
            {
                sprite.Play("ready");
            }
            else if (id == 2)
            {
                m_targetPosition = -10;
                rugbyType = RugByType.slide;
                sprite.Play("rugby_normal");
            }
            else if (id == 3)
            {
                m_targetPosition = -10;
                rugbyType = RugByType.slide;
                sprite.Play("rugby_fast");
            }
            else if (id == 4)
            {
                m_targetPosition = -55;
                rugbyType = RugByType.jump;
                sprite.Play("rugby_normal");
            }
            else if (id == 5)
            {
                m_targetPosition = -55;
                rugbyType = RugByType.jump;
                sprite.Play("rugby_fast");
            }
            else if (id == 6)
            {
                m_targetPosition = 80;
                m_stageIndex = 0;
                sprite.Play("juggumi");
            }
            else if (id == 7)
            {
                m_targetPosition = 80;
                m_stageIndex = 1;
                sprite.Play("juggumi");
            }
            else if (id == 8)
            {
                m_targetPosition = 80;
                m_stageIndex = 2;
                sprite.Play("juggumi");
            }
        }
    }

    public override void CheckWeapon()
    {
    }

    void MakeRugbyBall(GameObject ball)
    {
        // Each shot instantiates a new copy at the prefab's spawn point, and BossWeapon.OnEnable
        // places it there again.
        GameObject.Instantiate(ball, ball.GetComponent<BossWeapon>().m_makePoint, Quaternion.identity);
    }
    IEnumerator JuGGuMi()
    {
        isPlayingJuGGuMiCoroutine = true;

        bool m_isClear = false;
        // The stage data is loaded again from the map file every time the coroutine starts.
        StagesInfo m_stageInfo = new StagesInfo();
        m_stageInfo.Load(string.Format("Map/Boss/JuGGuMi"));
        StageObjectsInfo m_stageObjectsInfo = m_stageInfo.GetStage(m_stageIndex);

        // The stage position starts 800 units back and advances by the player's speed times
        // deltaTime each frame. Tiles are spawned as that position reaches them.
        float m_stagePos = -800;
        GameObject obj;
        do
        {
            float fMove = Player.Instance.GetMoveSpeedX() * Time.deltaTime;
            m_stagePos += fMove;

            TileObjectInfo tileObjectInfo = m_stageObjectsInfo.GetCurrentTile(m_stagePos);

            // Keeps spawning while GetCurrentTile still returns a tile for this position, so
            // several tiles due on the same frame all appear.
            while (tileObjectInfo != null)
            {
                obj = ObjectManager.Instance.GetGameObject(tileObjectInfo, new Vector3(m_stagePos, 0, 0));
                tileObjectInfo = m_stageObjectsInfo.GetCurrentTile(m_stagePos);
            }

            yield return null;
        } while (!(m_stageObjectsInfo.IsEndOfStage() || m_isClear));
        m_isClear = true;
        isPlayingJuGGuMiCoroutine = false;
        // Playing "ready" here means its completion moves the script on to the next id.
        m_sprite.Play("ready");
    }
    IEnumerator Move()
    {
        while(true)
        {
            // The boss moves by the gap times deltaTime, slowing as it nears the target, and snaps
            // once within 0.1. For example, at y = 0 with a target of 80 and deltaTime 0.02, it
            // moves 1.6.
            float gab = m_targetPosition - transform.position.y;
            if (Mathf.Abs(gab) <= 0.1f)
            {
                transform.Translate(0, gab, 0);
            }
            else
            {
                transform.Translate(0, gab * Time.deltaTime, 0);
            }

            yield return null;
        }
    }
}
