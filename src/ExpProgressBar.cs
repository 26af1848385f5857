/*
 * On each enable, turns the player's experience into a level-progress fraction and shows it as a
 * bar and as a percent.
 */
using UnityEngine;

public class ExpProgressBar : MonoBehaviour
{
    public ProgressBar m_progressBar;
    public PointLabel m_persentLabel;

    void OnEnable()
    {
        float value = Server.ServerData.Instance.m_userLevelCalculator.GetExperiencePersent((int)ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_experience);
        // Scaling by 100 and casting to int truncates, so 0.756 shows as 75.
        m_persentLabel.OnChangeValue((int)(value * 100));
        m_progressBar.SetValue(value);
    }
}
