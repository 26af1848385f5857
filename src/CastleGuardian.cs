/*
 * Castle boss that fires bolts and builds hurdles from a repeating script. Each finished clip
 * other than appear, death and damage picks the next entry: 0 plays attack1, 1 plays hurdle and 2
 * plays ready.
 */
using UnityEngine;

public class CastleGuardian : Boss {
    public GameObject m_bolt;

    int beforeBubbleSize = 0;

    int count = 0;
    int[] pattern = new int[]{
        0, 2, 0, 2, 1, 2, 2, 0, 1, 2, 2
    };

    public override void LoadBoss() {
        base.LoadBoss();
	}

    public override void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip,
         tk2dSpriteAnimationFrame frame, int frameNum) 
    { 
        
        if (clip == sprite.GetClipByName("attack1")) {
            if (frameNum == 3) {
            }
        }
        else if (clip == sprite.GetClipByName("ready")) {
        }
        else if (clip == sprite.GetClipByName("hurdle")) {
            // Frame 8 of the hurdle clip builds a random hurdle.
            if (frameNum == 8) {
                MakeHurdle();
            }
        } else if (clip == sprite.GetClipByName("appear")) {
            if (frameNum == 0) {
                SoundManager.Instance.PlaySound("boss00_atk2");
            }
        }
    }

    public override void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId) {
        
        if (clipId == sprite.GetClipIdByName("appear")) {
            base.AnimationCompleteDelegate(sprite, clipId);

        } else if (clipId == sprite.GetClipIdByName("death")) {
            base.AnimationCompleteDelegate(sprite, clipId);
        }	else if (clipId == sprite.GetClipIdByName("damage")) {
            base.AnimationCompleteDelegate(sprite, clipId);
        } else {
            // Stays in ready without advancing the script while m_relyDialog is active.
            if (GameManager.Instance.m_relyDialog.activeInHierarchy == true) {
                sprite.Play("ready");
                return;
            }
            if (count >= pattern.Length) {
                count = 0;
            }

            int index = pattern[count++];

            if (index == 0) {
                sprite.Play("attack1");
            } else if (index == 1) {
                sprite.Play("hurdle");
            } else if (index == 2) {
                sprite.Play("ready");
            }
        }

        // Runs after the next clip is chosen, so the bolt fires as attack1 ends. The early return
        // above skips the bolt while m_relyDialog is active.
        if (clipId == sprite.GetClipIdByName("attack1")) {
            MakeBolt();
        }

    }

    public override void CheckWeapon()
  {
  }

    void MakeBolt(){
        SoundManager.Instance.PlaySound("boss00_atk1");
        // The bolt appears at its prefab's make point and is parented to the boss.
        GameObject g = (GameObject)Instantiate(m_bolt,
            m_bolt.GetComponent<BossWeapon>().m_makePoint, Quaternion.identity);
        g.transform.parent = this.transform;
    }
}
