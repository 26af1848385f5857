/*
 * Animates the result-screen experience bar. It starts at the player's current experience and adds
 * the earned amount over about three seconds, writing each step back into the player info.
 */
using UnityEngine;
using Server;

public class ResultExpProgressBar : MonoBehaviour
{
    UISlider silder;
    float m_experience;

    float m_expUpSpeed;

    float m_currentEXP;
    //결과 연출 시간 
    float m_animationTime = 3;
    // Use this for initialization
    void Start()
    {
        silder = GetComponent<UISlider>();

        m_currentEXP = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_experience;

        var persent = ServerData.Instance.m_userLevelCalculator.GetExperiencePersent((int)m_currentEXP);
        silder.sliderValue = persent;
        
        // Earned experience includes the bonus: 100 taken with a 0.5 bonus gives 150, and over 3
        // seconds the speed is 50 per second.
        m_experience = ApplicationManager.Instance.m_playerInfoEx.m_takeExperiance + ApplicationManager.Instance.m_playerInfoEx.m_takeExperiance * ApplicationManager.Instance.m_playerInfoEx.m_expBonus;

        m_expUpSpeed = m_experience / m_animationTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_experience > 0)
        {
            var value = m_expUpSpeed * Time.deltaTime;
            m_experience -= value;
            m_currentEXP += value;

            ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_experience = (long)m_currentEXP;

            var persent = ServerData.Instance.m_userLevelCalculator.GetExperiencePersent((int)m_currentEXP);

            // A drop in the fill percentage means the bar wrapped into a new level, which triggers
            // the level-up effect on the child Label.
            if (silder.sliderValue > persent)
            {
                transform.FindChild("Label").GetComponent<LevelLabel>().OnLevelUp();
            }

            silder.sliderValue = persent;
        }
    }
}
