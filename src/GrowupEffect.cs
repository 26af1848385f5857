/*
 * Plays a one-shot grow-and-flash effect on a tk2d sprite. OnGrowup starts it only from the idle
 * Small state. Update then moves and scales the sprite to a fixed target, darkens its color toward
 * black, brightens it back, and returns it to its starting position and scale before idling again.
 * Each leg takes about one second, because the per-second speeds set in Start equal each leg's
 * full distance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GrowupEffect : MonoBehaviour
{
    private enum State
    {
        Big_Start,
        Big_End,
        Biger,
        Small,
        Smaller
    }
    /// <summary>
    /// Starting position and scale, captured in Start and restored by the Smaller state.
    /// </summary>
    private Vector3
        m_basicCenter, m_basicSize;
    private Vector3
        m_center = new Vector3(180, -100, -50),
        m_size = new Vector3(3, 3, 1);
    private Color
        m_color = new Color(0, 0, 0, 1);
    private Color m_basicColor;

    /// <summary>
    /// Per-second rates equal to the full distance of each leg.
    /// </summary>
    private Vector3 m_moveSpeed;
    private Vector3 m_zoomSpeed;
    private Color m_lightSpeed;
    private State m_state = State.Small;

    // Use this for initialization
    void Start()
    {
        m_basicCenter = transform.localPosition;
        m_basicSize = transform.localScale;
        m_basicColor = GetComponent<tk2dAnimatedSprite>().color;

        m_moveSpeed = m_center - m_basicCenter;
        m_zoomSpeed = m_size - m_basicSize;
        m_lightSpeed = m_basicColor - m_color;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_state == State.Small)
        {
            // Do Nothing
        }
        else if (m_state == State.Biger)
        {
            bool isEnd = true;
            // Snaps to the target once the remaining x distance is under two frames of movement;
            // with a start x of 0 and target 180 at 60 fps the step is 3, so the snap happens
            // inside 6 units. Only x decides this for position, and only scale x for size.
            if (m_center.x - transform.localPosition.x < m_moveSpeed.x * Time.deltaTime * 2f)
            {
                transform.localPosition = m_center;
            }
            else
            {
                isEnd = false;
                transform.localPosition += m_moveSpeed * Time.deltaTime;
            }
            if (m_size.x - transform.localScale.x < m_zoomSpeed.x * Time.deltaTime * 2f)
            {
                transform.localScale = m_size;
            }
            else
            {
                isEnd = false;
                transform.localScale += m_zoomSpeed * Time.deltaTime;
            }
            // The leg ends only when position and scale have both snapped.
            if (isEnd)
                m_state = State.Big_Start;
        }
        else if (m_state == State.Big_Start)
        {
            // Only the red channel is tested; the whole color snaps to m_color once red is within
            // two frames' change of it.
            if (GetComponent<tk2dAnimatedSprite>().color.r - m_color.r < m_lightSpeed.r * Time.deltaTime * 2f)
            {
                GetComponent<tk2dAnimatedSprite>().color = m_color;
                m_state = State.Big_End;
            }
            else
            {
                GetComponent<tk2dAnimatedSprite>().color -= m_lightSpeed * Time.deltaTime;
            }
        }
        else if (m_state == State.Big_End)
        {
            if (m_basicColor.r - GetComponent<tk2dAnimatedSprite>().color.r < m_lightSpeed.r * Time.deltaTime * 2f)
            {
                GetComponent<tk2dAnimatedSprite>().color = m_basicColor;
                m_state = State.Smaller;
            }
            else
            {
                GetComponent<tk2dAnimatedSprite>().color += m_lightSpeed * Time.deltaTime;
            }
        }
        else if (m_state == State.Smaller)
        {

            bool isEnd = true;
            if (transform.localPosition.x - m_basicCenter.x < m_moveSpeed.x * Time.deltaTime * 2f)
            {
                transform.localPosition = m_basicCenter;
            }
            else
            {
                isEnd = false;
                transform.localPosition -= m_moveSpeed * Time.deltaTime;
            }
            if (transform.localScale.x - m_basicSize.x < m_zoomSpeed.x * Time.deltaTime * 2f)
            {
                transform.localScale = m_basicSize;
            }
            else
            {
                isEnd = false;
                transform.localScale -= m_zoomSpeed * Time.deltaTime;
            }
            if (isEnd)
                m_state = State.Small;
        }

    }

    public void OnGrowup()
    {
        // Calls while the effect is running are ignored.
        if (m_state == State.Small)
        {
            m_state = State.Biger;
        }
    }

    /// <summary>
    /// Sets the enlarged pose at once, holds it for three seconds, then restores the start pose,
    /// outside the state machine.
    /// </summary>
    IEnumerator ShowAni()
    {
        transform.localScale = m_size;
        transform.localPosition = m_center;
        yield return new WaitForSeconds(3);
        transform.localScale = m_basicSize;
        transform.localPosition = m_basicCenter;

    }

    IEnumerator BigDelay(float value)
    {
        yield return new WaitForSeconds(value);
        // After the given delay, forces the shrink leg whatever the current state.
        m_state = State.Smaller;
    }
}
