/*
 * Board tiles take their behaviour from the name of the current sprite clip. "Spring" and "Broken"
 * clips wait, stopped on their first frame, while "Belt" clips play as soon as the board is
 * enabled. When the player lands (OnTakeBoard), a spring launches the player and a broken floor
 * plays its break clip, whose completion then hides the board. While the player stands on it
 * (OnTakedBoard), a belt moves the player.
 */
using UnityEngine;

public class MBoard : Tile
{
    public override Tile.Type GetType()
    {
        return Tile.Type.Board;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        CheckAutoPlay();
    }

    public override void CheckAutoPlay()
    {
        if (m_sprite.CurrentClip.name.Contains("Spring"))
        {
            m_sprite.StopAndResetFrame();
        }
        else if (m_sprite.CurrentClip.name.Contains("Broken"))
        {
            m_sprite.StopAndResetFrame();
        }
        else if (m_sprite.CurrentClip.name.Contains("Belt"))
        {
            m_sprite.Play();
        }
    }

    public override void OnTakeBoard()
    {
        if (m_sprite.CurrentClip.name.Contains("Spring"))
        {
            // Springs at x greater than 190 ignore the landing completely: no clip, no sound and
            // no jump.
            if (transform.position.x > 190)
            {
                return;
            }
            m_sprite.Play();
            SoundManager.Instance.PlaySound("ingame_spring");
            Player.Instance.OnSpringJump();
        }
        else if (m_sprite.CurrentClip.name.Contains("Broken"))
        {
            SoundManager.Instance.PlaySound("ingame_floor_break");
            m_sprite.Play();
        }
    }

    public override void OnUnTakeBoard()
    {
    }

    public override void OnTakedBoard()
    {
        if (m_sprite.CurrentClip.name.Contains("Belt"))
        {
            SoundManager.Instance.PlaySound("ingame_conveyor_belt");
            Player.Instance.OnBeltMove();
        }
    }

    public override bool IsCanDropDown()
    {
        // Clips containing "ground", "Hard" or "Spring" refuse drop-down; every other clip,
        // including Belt and Broken, allows it.
        if (m_sprite.CurrentClip.name.Contains("ground") || m_sprite.CurrentClip.name.Contains("Hard") || m_sprite.CurrentClip.name.Contains("Spring"))
        {
            return false;
        }
        return true;
    }

    public override void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        // The board is hidden only when the Broken clip finishes; a spring clip ending leaves the
        // board active.
        if (sprite.GetClipIdByName("Broken") == clipId)
        {
            gameObject.SetActive(false);
        }
    }
}
