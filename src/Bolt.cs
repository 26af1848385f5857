/*
 * Hides this weapon once its "bolt" clip finishes. Start hooks a completion callback onto the
 * animated sprite, and the inherited BossWeapon update still moves the weapon and checks its hits.
 */
using UnityEngine;

public class Bolt : BossWeapon
{
    tk2dAnimatedSprite m_sprite;

    void Start()
    {
        m_sprite = GetComponent<tk2dAnimatedSprite>();

        tk2dAnimatedSprite.AnimationCompleteDelegate callback = new tk2dAnimatedSprite.AnimationCompleteDelegate(AnimationCompleteDelegate);
        // Plain assignment replaces any completion callback already set on this sprite.
        m_sprite.animationCompleteDelegate = callback;
    }

    void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        // The callback fires for every clip that completes, so the clip id is compared to keep
        // other clips from hiding the weapon.
        if (clipId == sprite.GetClipIdByName("bolt"))
        {
            gameObject.SetActive(false);
        }
    }
}
