/*
 * Drives frame-by-frame UISprite animation from a list of frame numbers and per-frame durations.
 * MNGUIAnimationData turns the numbers into sprite names and maps elapsed time to a frame index.
 * MNGUISpriteAnimation adds time each frame and swaps the sprite name. When time runs past the
 * list, it resets to the first frame, waits a delay and plays again, so playback loops without
 * end. Data must be set before EndAni runs, because it reads the first frame name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MNGUIAnimationData
{
    public MNGUIAnimationData(string fixFileName, int[] frameList, float[] frameLateList, float startDelay = -1)
    {
        // A length mismatch is only logged; construction carries on with both lists as given.
        if (frameLateList.Length != frameList.Length)
        {
            Debug.Log(fixFileName + " 애니 길이가 달라요 " + frameLateList.Length + " , " + frameList.Length);
        }
        // The underscore is added here, so prefix icon with frame number 3 gives the sprite name
        // icon_3.
        m_fixFileName = fixFileName + "_";
        InitFrameList(frameList);
        initFrameLateList(frameLateList);
        InitTotalLateTime();
        InitFrameNameList();

        m_startDelay = startDelay;
    }

    /// <summary>
    /// 파일 이름중 고정된 프리픽스
    /// </summary>
    public string m_fixFileName { get; private set; }

    /// <summary>
    /// 파일 이름 전체가 들어가 있는 리스트 ( 자동 생성 )
    /// </summary>
    public List<string> m_frameNameList { get; private set; }

    /// <summary>
    /// 전체 파일 이름중 가변적으로 들어가는 숫자
    /// </summary>
    public List<int> m_frameList { get; private set; }

    /// <summary>
    /// 프레임 지속 시간 리스트
    /// </summary>
    public List<float> m_frameLateList { get; private set; }

    /// <summary>
    /// 총 걸리는 시간 연산
    /// </summary>
    public float m_totalLateTime { get; private set; }

    public float m_startDelay { get; private set; }

    private void InitFrameList(int[] frameList)
    {
        m_frameList = new List<int>();
        foreach (int value in frameList)
        {
            m_frameList.Add(value);
        }
    }

    private void initFrameLateList(float[] frameLateList)
    {
        m_frameLateList = new List<float>();
        foreach (float value in frameLateList)
        {
            m_frameLateList.Add(value);
        }
    }

    private void InitTotalLateTime()
    {
        m_totalLateTime = 0;
        foreach (float value in m_frameLateList)
        {
            m_totalLateTime += value;
        }
    }

    private void InitFrameNameList()
    {
        m_frameNameList = new List<string>();
        for (int i = 0; i < m_frameList.Count; i++)
        {
            m_frameNameList.Add(string.Format("{0}{1}", m_fixFileName, m_frameList[i]));
        }
    }

    /// <summary>
    /// Returns the first index whose preceding durations sum to at least the elapsed time. With
    /// durations 0.1 and 0.2: time 0 gives 0, time 0.05 gives 1, and time 0.15 exceeds the 0.1
    /// summed before the last entry, so -1 is returned, which Update treats as finished.
    /// </summary>
    public int GetFrame(float currentime)
    {
        if (m_frameLateList == null)
        {
            return -1;
        }

        float tmpValue = 0;
        for (int i = 0; i < m_frameLateList.Count; i++)
        {
            if (currentime <= tmpValue)
            {
                return i;
            }
            else
            {
                tmpValue += m_frameLateList[i];
            }
        }
        return -1;
    }
}

public class MNGUISpriteAnimation : MonoBehaviour
{
    public bool isPlaying { get; private set; }
    public MNGUIAnimationData m_data { get; private set; }
    public UISprite m_sprite;
    private float m_delta;
    /// <summary>
    /// Seconds left before playback advances; counted down before any time is added to m_delta.
    /// </summary>
    private float m_delayTime;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (m_data != null && m_sprite != null && Application.isPlaying && isPlaying) // 게임상에서 플레이 가능 할때만 업데이트
        {
            if (m_delayTime > 0)
            {
                m_delayTime -= Time.deltaTime;
                return;
            }

            m_delta += Time.deltaTime;
            int frame = m_data.GetFrame(m_delta);

            if (frame == -1)
            {
                // A start delay of -1 means a random pause; the integer Random.Range excludes its
                // maximum, so this picks 1, 2 or 3 seconds.
                if (m_data.m_startDelay == -1)
                    m_delayTime = UnityEngine.Random.Range(1, 4);
                else
                    m_delayTime = m_data.m_startDelay;
                EndAni();
                // The forced start restarts even though EndAni just cleared isPlaying, and the new
                // delay holds it back.
                StartAniForce(); // 재생 횟수를 무한대로 만들어 준다.
                return;
            }


            m_sprite.spriteName = m_data.m_frameNameList[frame];
            m_sprite.MakePixelPerfect();
        }
    }

    public void SetAnimationData(MNGUIAnimationData data)
    {
        // Passing the same data again keeps the current playback instead of resetting it.
        if (m_data == data)
            return;
        m_data = data;
        EndAni();
    }

    public void SetAnimationData(MNGUIAnimationData data, UIAtlas atlas)
    {
        if (m_data == data)
            return;
        m_data = data;
        m_sprite.atlas = atlas;
        EndAni();
    }

    public void StartAni()
    {
        // Does nothing while already playing, so a delayed start never restarts a running
        // animation.
        if (m_data == null || isPlaying)
        {
            return;
        }
        isPlaying = true;
        m_delta = 0;
    }

    public void StartAni(float delayTime)
    {
        // Cancels any earlier pending delayed start so only the latest one fires.
        StopAllCoroutines();
        StartCoroutine(DelayStart(delayTime));
    }

    IEnumerator DelayStart(float time)
    {
        yield return new WaitForSeconds(time);

        StartAni();
    }

    public void StartAniForce()
    {
        if (m_data == null)
        {
            return;
        }
        isPlaying = true;
        m_delta = 0;
    }

    public void EndAni()
    {
        isPlaying = false;
        m_delta = 0;
        m_sprite.spriteName = m_data.m_frameNameList[0];
        m_sprite.MakePixelPerfect();
    }

    public void PauseAni()
    {
        // Keeps m_delta, so ResumeAni continues from the same point.
        isPlaying = false;
    }

    public void ResumeAni()
    {
        isPlaying = true;
    }
}
