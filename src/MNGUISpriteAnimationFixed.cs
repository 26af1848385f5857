/*
 * Builds animation data from inspector arrays at Start and hands it to the referenced
 * MNGUISpriteAnimation, starting it after m_startDelay seconds.
 */
using UnityEngine;

public class MNGUISpriteAnimationFixed : MNGUISpriteAnimation
{
    public MNGUISpriteAnimation m_spriteAni;
    public string frameName;
    public int[] frame;
    public float[] frameLate;
    public float m_startDelay;

    // Use this for initialization
    void Start()
    {
        // Missing or mismatched arrays leave the animation unconfigured.
        if (m_spriteAni == null || frame == null || frameLate == null || frame.Length != frameLate.Length)
        {
            return;
        }
        else
        {
            // The same delay also becomes the pause between loops.
            m_spriteAni.SetAnimationData(new MNGUIAnimationData(frameName, frame, frameLate, m_startDelay));
            m_spriteAni.StartAni(m_startDelay);          
        }
    }
}
