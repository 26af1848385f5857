/*
 * Loads every AudioClip under Resources/Sound once and plays effects and background music by clip
 * name. Clips whose names contain bgm get one looping source in m_bgmMap; the rest get an Audio
 * entry with two sources in m_audioMap. Both maps are keyed by the name's string hash. PlayBGM
 * starts the new track at zero volume and Update crossfades it against the current one, while
 * on/off settings persist in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    private const float m_bgmFadeSpeed = 2.0f;
    protected SoundManager()
    {
        m_audioMap = new Dictionary<int, Audio>();
        m_bgmMap = new Dictionary<int, AudioSource>();
        m_currentBGM = null;
        m_nextBGM = null;
    }
    
    private static SoundManager m_instance = null;
    public static SoundManager Instance
    {
        get
        {
            // Reuses a SoundManager already in the scene, otherwise creates one on a new
            // GameObject that also carries the AudioListener.
            if (m_instance == null)
            {
                // new object
                m_instance = Object.FindObjectOfType(typeof(SoundManager)) as SoundManager;
                if (m_instance == null)
                {
                    m_instance = new GameObject("SoundManager", typeof(SoundManager)).GetComponent<SoundManager>();
                    m_instance.gameObject.AddComponent("AudioListener");
                }
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Holds the sources for one effect clip and rotates through them.
    /// </summary>
    public class Audio
    {
        public string m_clipName;
        public AudioClip m_audioClip;
        public List<AudioSource> m_audioSource;
        public int m_playOffset;

        public Audio()
        {
            m_audioSource = new List<AudioSource>();
            m_playOffset = 0;
        }

        public void Play()
        {
            if (m_audioSource.Count <= 0)
                return;
            // Round-robin: with two sources, a second call while the first still sounds plays on
            // the other source, so repeats overlap instead of restarting.
            m_audioSource[m_playOffset].Play();
            m_playOffset++;
            if (m_playOffset >= m_audioSource.Count)
                m_playOffset = 0;
        }
    }
    public Dictionary<int, Audio> m_audioMap;
    public Dictionary<int, AudioSource> m_bgmMap;
    private AudioSource m_currentBGM; //  현재 재생중인 bgm
    private AudioSource m_nextBGM;    //  재생되는 중인 bgm ( m_currentBGM과 교체를 하면서 수치처리를 해준다 )

    public void Blenk()
    {

    }

    public void OnChangeScene(string sceneName)
    {
    }

    public void Awake()
    {
        // Survives scene loads, so the sources built below are created once.
        DontDestroyOnLoad(gameObject);
        // 리소스 로드 후
        Object[] clips = Resources.LoadAll("Sound", typeof(AudioClip));
        foreach (Object obj in clips)
        {
            AudioClip clip = (AudioClip)obj;
            if (clip.name.Contains("bgm"))
            {
                // bgm 파일일 경우.
                AudioSource audioSource = gameObject.AddComponent("AudioSource") as AudioSource;
                audioSource.clip = clip;
                audioSource.loop = true;

                // 맵에 추가
                m_bgmMap.Add(clip.name.GetHashCode(), audioSource);
            }
            else
            {
                // bgm 파일이 아닐 경우 ( 효과음 )
                Audio audio = new Audio();
                audio.m_clipName = clip.name;
                audio.m_audioClip = clip;
                // 같은 소리를 겹쳐 쓸 수 있도록 갯수를 2개로 잡아둠.
                for (int i = 0; i < 2; ++i)
                {
                    AudioSource audioSource = gameObject.AddComponent("AudioSource") as AudioSource;
                    audioSource.clip = clip;
                    audioSource.loop = false;
                    audio.m_audioSource.Add(audioSource);
                }

                try
                {
                    // Two names with the same hash make Add throw; the clip is then logged and
                    // left out of the map.
                    m_audioMap.Add(audio.m_clipName.GetHashCode(), audio);
                }
                catch (System.Exception e)
                {
                    Debug.Log(audio.m_clipName);
                }
            }
        }
        // A missing key defaults to 1, so both are on until the player changes them.
        m_isOnBGM = GetBoolFromInt(PlayerPrefs.GetInt("SETTING_BGM", 1));
        m_isOnSound = GetBoolFromInt(PlayerPrefs.GetInt("SETTING_SOUND", 1));
    }

    private void Update()
    {
        // At a fade speed of 2 per second, volume crosses 0 to 1 in about half a second.
        if (m_nextBGM != null)
        {
            if (m_currentBGM != null)
                m_currentBGM.volume -= Time.deltaTime * m_bgmFadeSpeed;
            m_nextBGM.volume += Time.deltaTime * m_bgmFadeSpeed;
            if (m_nextBGM.volume >= 1.0f)
            {
                m_nextBGM.volume = 1.0f;
                if (m_currentBGM != null)
                    m_currentBGM.Stop();

                m_currentBGM = m_nextBGM;
                m_nextBGM = null;
            }
        }
        else if (m_currentBGM != null && m_currentBGM.volume < 1.0f )
        {
            // Raises a current track left below full volume back to 1 at the same rate.
            m_currentBGM.volume += Time.deltaTime * m_bgmFadeSpeed;
            if (m_currentBGM.volume >= 1.0f)
            {
                m_currentBGM.volume = 1.0f;
            }
        }
    }

    public void PlaySound(string clipName)
    {
        if (!m_isOnSound) return;
        Audio audio = null;
        if (m_audioMap.TryGetValue(clipName.GetHashCode(), out audio))
        {
            audio.Play();
        }
    }

    public void PlayBGM(string clipName)
    {
        // Stored before the on/off check so RestartBGM can start this track once music is switched
        // back on.
        m_lastBGMClipName = clipName;
        if (!m_isOnBGM) return;
        AudioSource audioSource = null;
        if (m_bgmMap.TryGetValue(clipName.GetHashCode(),out audioSource))
        {
            if ((m_currentBGM != null && m_currentBGM == audioSource) || m_nextBGM == audioSource)
            {
                // 현재 bgm과 플레이될 bgm이 같으면 재생하지 않는다.
                return;
            }
            // If a crossfade is still running, the outgoing track is cut and the incoming one
            // becomes current, so at most two tracks play at once.
            if (m_nextBGM != null)
            {
                // 다음에 재생될 bgm이 존재할 경우 바로 정지하고 변경해준다.
                if (m_currentBGM != null)
                    m_currentBGM.Stop();
                m_currentBGM = m_nextBGM;
            }
            m_nextBGM = audioSource;
            m_nextBGM.volume = 0.0f;
            m_nextBGM.Play();
        }
    }

    public bool m_isOnBGM { get; protected set; }
    public bool m_isOnSound { get; protected set; }
    public string m_lastBGMClipName { get; protected set; }

    public void OnOffSound(bool value)
    {
        m_isOnSound = value;
        PlayerPrefs.SetInt("SETTING_SOUND", GetIntFromBool(m_isOnSound));
    }
    
    public void OnOffBGM(bool value)
    {
        m_isOnBGM = value;
        // Turning music on replays the last requested track; turning it off stops both tracks.
        if (m_isOnBGM == true)
        {
            RestartBGM();
        }
        else
        {
            PauseBGM();
        }
        PlayerPrefs.SetInt("SETTING_BGM", GetIntFromBool(m_isOnBGM));
    }
    private void RestartBGM()
    {
        PlayBGM(m_lastBGMClipName);
    }
    private void PauseBGM()
    {
        StopBGM();
    }
    public void StopBGM()
    {
        if (m_currentBGM != null)
        {
            m_currentBGM.Stop();
            m_currentBGM = null;

        }
        if (m_nextBGM != null)
        {
            m_nextBGM.Stop();
            m_nextBGM = null;
        }
    }
    private bool GetBoolFromInt(int value)
    {
        if (value == 1)
            return true;
        else return false;
    }
    private int GetIntFromBool(bool value)
    {
        // False is stored as -1; GetBoolFromInt treats anything but 1 as false, so the round trip
        // holds.
        if (value == true)
            return 1;
        else return -1;
    }    
}
