/*
 * Plays a pop scale effect when the object is enabled. The scale follows a curve from 0.8 of the
 * starting scale, overshoots a little, and settles at full size. OnCloseDialog plays a sound, runs
 * the curve backwards, and then turns the object off. Time advances by a fixed 0.02 per frame, so
 * the effect lasts a set number of frames, not seconds.
 */
using UnityEngine;

public class UIEffectPop : MonoBehaviour {

    private enum State {
        None,
        Enable,
        Disable,
    }

    private State m_state;
    private float m_elapsedTime;
    private Vector3 m_destScale;

    private float m_duration = 0.2f;


    AnimationCurve animationCurve =
        new AnimationCurve(
            new Keyframe(0.1f, 0.8f, 0.1f, 0f),
            new Keyframe(0.395f, 1.03f, 0f, 0f),
            new Keyframe(0.525f, 0.97f, 0f, 0f),
            new Keyframe(0.758f, 1f, 0f, 0f),
            new Keyframe(1f, 1f, 0f, 0f)
            );

    void Start() {
        // The scale at Start becomes the full size that every pop returns to. It is captured only
        // here.
        m_destScale = gameObject.transform.localScale;

        m_state = State.Enable;
        m_elapsedTime = 0.01f;
    }

    void OnEnable() {
        
        m_state = State.Enable;
        m_elapsedTime = 0.01f;
    }

    void OnDisable() {
    
    
    }



    // Update is called once per frame
    void Update() {

        if (m_state == State.Enable)
        {
            // The curve's first key is at 0.1, so earlier points hold at its value of 0.8.
            float scale = animationCurve.Evaluate(m_elapsedTime / m_duration);
            gameObject.transform.localScale = m_destScale * scale;
        }
        else if (m_state == State.Disable)
        {
            // Running time backwards reuses the same curve for closing, from full size down to
            // 0.8.
            float scale = animationCurve.Evaluate(((m_duration) - m_elapsedTime )/ m_duration);
            gameObject.transform.localScale = m_destScale * scale;
        }



        if (m_state != State.None)
        {
            // Starting at 0.01, the time passes 0.2 after ten frames, whatever the frame rate.
            m_elapsedTime += 0.02f;

            if (m_elapsedTime > m_duration)
            {
                m_elapsedTime = m_duration;

                if (m_state == State.Disable)
                {
                    // The object is turned off only at the end of a close. The next OnEnable
                    // starts the pop again.
                    gameObject.SetActive(false);
                }
                else if (m_state == State.Enable)
                {

                    float scale = animationCurve.Evaluate(m_elapsedTime / m_duration);
                    gameObject.transform.localScale = m_destScale * scale;
                }

                m_state = State.None;
            }


        }


    }

    public void OnCloseDialog()
    {
        SoundManager.Instance.PlaySound("ui_popup_close");
        m_elapsedTime = 0f;
        m_state = State.Disable;
    }
}
