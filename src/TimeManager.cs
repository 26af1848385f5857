/*
 * Owns Time.timeScale for the game. Callers post a TimeScaleType request, and the next Update
 * applies it, records it in m_lastTimeScaleType and resets the request to NONE, so each request
 * takes effect once. It also runs the resume countdown. OnPause saves the running scale and
 * wall-clock time, OnResume shows the panel and counts down, and ReStartGame reports the paused
 * duration to GameManager and restores the saved scale. The Force methods suspend all of this
 * until released.
 */
using UnityEngine;
using System;

public class TimeManager : MonoBehaviour
{
    public enum State
    {
        Play,
        Ready,
        Pause,
    }

    /// <summary>
    /// 타임 스케일을 컨트롤하는 변수<br/>
    /// 상태를 변경하지 않고, 타임 스케일만 컨트롤 할수 있다..
    /// </summary>
    public enum TimeScaleType
    {
        NONE,       // 기본값
        FAST_BOOST, // 부스터
        NORMAL,     // 노말
        PAUSE,      // 일시정지
        RESUME,     // 일시정지에서 게임이 시작된 경우
        LOBBY,      // 로비
        TUTORIAL_PAUSE, // 튜토리얼 일시정지
        TUTORIAL_RESUME, // 튜토리얼 재시작
    }


    private static TimeManager m_instance;
    /// <summary>
    /// The instance is recorded in the constructor, so Instance points at the most recently created
    /// TimeManager.
    /// </summary>
    public TimeManager()
    {
        m_instance = this;
    }

    public static TimeManager Instance
    {
        get { return m_instance; }
    }

    /// <summary>
    /// Counted down once per Update rather than by deltaTime, so it keeps running while the time
    /// scale is 0; 180 frames is about three seconds at 60 fps.
    /// </summary>
    private float m_resumeTime; // 일시정지후 재시작
    public GameObject m_resumePanel;
    public State m_state { get; set; }
    public bool isSlowMotion { get; set; }
    private float m_beforTimeScale;
    private float m_slowMotionTimeScale = 0.5f;
    private float m_baseTimeScale = 0.8f;
    private float m_tutorialTimeScale = 0.8f; // 튜토리얼 일시정지 전 속도
    public float m_fastBoostTimeScale { get; set; }

    private TimeScaleType m_currentTimeScaleType = TimeScaleType.NORMAL;    // 타임 스케일을 컨트롤 하기 위한 변수

    private System.DateTime m_pauseTime;
    private float befor;
    public void OnStart()
    {
    }

    public void OnResume()
    {
        m_resumeTime = 180;
        m_state = State.Ready;
        m_resumePanel.SetActive(true);
    }

    public void OnPause()
    {
        if (m_state == State.Pause)
            return;

        // Pausing again during the countdown keeps the scale and time saved by the first pause, so
        // resuming restores the pre-pause speed and counts the whole pause.
        if (m_state != State.Ready)
        {
            m_beforTimeScale = Time.timeScale;
            m_pauseTime = System.DateTime.Now;
        }

        m_currentTimeScaleType = TimeScaleType.PAUSE;
        m_state = State.Pause;
    }

    public void ReStartGame()
    {
        GameManager.Instance.OnResume();
        // Paused duration is wall-clock time since OnPause, unaffected by the time scale.
        GameManager.Instance.AddPauseTime(DateTime.Now - m_pauseTime);

        m_currentTimeScaleType = TimeScaleType.RESUME;
        m_state = State.Play;
        m_resumePanel.SetActive(false);
    }

    void Start()
    {
        m_fastBoostTimeScale = 3.0f;
    }

    public TimeScaleType m_lastTimeScaleType { get; set; }

    private bool isForce = false;
    void Update()
    {
        // While forced, neither the countdown nor queued requests run; they wait until
        // ForceChangeEndTimeScale.
        if (isForce)
            return;
        if (m_state == State.Ready)
        {
            // Shows 3, 2 and 1 at 180, 120 and 60 remaining frames, then plays the go sound and
            // resumes at 0.
            if (m_resumeTime == 180)
            {
                m_resumePanel.GetComponent<ResumePanel>().SetNumber(3);
                SoundManager.Instance.PlaySound("ui_countdown");
            }
            else if (m_resumeTime == 120)
            {
                m_resumePanel.GetComponent<ResumePanel>().SetNumber(2);
                SoundManager.Instance.PlaySound("ui_countdown");
            }
            else if (m_resumeTime == 60)
            {
                m_resumePanel.GetComponent<ResumePanel>().SetNumber(1);
                SoundManager.Instance.PlaySound("ui_countdown");
            }
            else if (m_resumeTime == 0)
            {
                SoundManager.Instance.PlaySound("ui_go");
                ReStartGame();
            }
            m_resumeTime--;
        }

        switch (m_currentTimeScaleType)
        {
            case TimeScaleType.NONE:
                break;
            case TimeScaleType.FAST_BOOST:
                Time.timeScale = m_fastBoostTimeScale;
                m_lastTimeScaleType = m_currentTimeScaleType;
                m_currentTimeScaleType = TimeScaleType.NONE;
                break;
            case TimeScaleType.NORMAL:
                Time.timeScale = m_baseTimeScale;
                m_lastTimeScaleType = m_currentTimeScaleType;
                m_currentTimeScaleType = TimeScaleType.NONE;
                break;
            case TimeScaleType.TUTORIAL_PAUSE:
                // Saves the running speed, or the base speed if already stopped, so resuming the
                // tutorial restores it.
                if (Time.timeScale != 0)
                {
                    m_tutorialTimeScale = Time.timeScale;
                }
                else
                {
                    m_tutorialTimeScale = m_baseTimeScale;
                }
                Time.timeScale = 0;
                m_lastTimeScaleType = m_currentTimeScaleType;
                m_currentTimeScaleType = TimeScaleType.NONE;
                break;
            case TimeScaleType.TUTORIAL_RESUME:
                Time.timeScale = m_tutorialTimeScale;
                m_lastTimeScaleType = m_currentTimeScaleType;
                m_currentTimeScaleType = TimeScaleType.NONE;
                break;

            case TimeScaleType.PAUSE:
                Time.timeScale = 0;
                m_lastTimeScaleType = m_currentTimeScaleType;
                m_currentTimeScaleType = TimeScaleType.NONE;
                break;
            case TimeScaleType.RESUME:
                // Restores the scale saved by OnPause or set by ForceChangeEndTimeScale.
                Time.timeScale = m_beforTimeScale;
                m_lastTimeScaleType = m_currentTimeScaleType;
                m_currentTimeScaleType = TimeScaleType.NONE;
                break;
            case TimeScaleType.LOBBY:
                Time.timeScale = 1f;
                m_lastTimeScaleType = m_currentTimeScaleType;
                m_currentTimeScaleType = TimeScaleType.NONE;
                break;
        }
    }

    public State GetState()
    {
        return m_state;
    }

    /// <summary>
    /// 기본 속도에 값을 늘려 준다. ( 플레이어 캐릭터 모드 변경 시 사용 )
    /// </summary>
    /// <param name="value"></param>
    public void AddBaseTimeScale(float value)
    {
        m_baseTimeScale += value;
        // Queues NORMAL so the raised base takes effect on the next Update.
        OnNoraml();
    }

    /// <summary>
    /// 기본 속도를 설정해준다.
    /// </summary>
    /// <param name="value"></param>
    public void SetBaseTimeScale(float value)
    {
        // 마스터리 능력 값이 적용된 수치
        m_baseTimeScale = value * (1.0f + Player.Instance.m_playerCharacter.m_addGameSpeed);
        // The base is scaled by the character's added speed: a value of 0.8 with an added speed of
        // 0.25 gives 1.0, applied on the next Update.
        m_currentTimeScaleType = TimeScaleType.NORMAL;
    }
    
    public float GetFastBoostTImeScale()
    {
        return m_fastBoostTimeScale;
    }
    
    /// <summary>
    /// 부스터 처리 중인지
    /// </summary>
    public bool IsFastBoosting
    {
        get
        {
            // Exact comparison with the applied scale, so this reads false on the frame
            // OnFastBoost is called until Update applies the boost; the setter stores nothing.
            if (Time.timeScale == m_fastBoostTimeScale)
            {
                return true;
            }
            return false;
        }
        set { }
    }

    public void OnFastBoost()
    {
        IsFastBoosting = true;
        m_currentTimeScaleType = TimeScaleType.FAST_BOOST;
    }

    public void OnNoraml()
    {
        IsFastBoosting = false;
        m_currentTimeScaleType = TimeScaleType.NORMAL;
    }

    public void OnTutorialPause()
    {
        m_currentTimeScaleType = TimeScaleType.TUTORIAL_PAUSE;
    }

    public void OnLobby()
    {
        m_currentTimeScaleType = TimeScaleType.LOBBY;
    }

    public void OnTutorialResume()
    {
        m_currentTimeScaleType = TimeScaleType.TUTORIAL_RESUME;
    }

    public void ForceChangeStartTimeScale(float scale)
    {
        isForce = true;
        Time.timeScale = scale;
    }

    public void ForceChangeEndTimeScale(float scale)
    {
        // Also becomes the scale a later RESUME restores.
        m_beforTimeScale = scale;
        Time.timeScale = scale;
        isForce = false;
    }
}
