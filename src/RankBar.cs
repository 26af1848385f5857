/*
 * Shows one leaderboard row: name, weekly score, picture and rank, with a medal sprite for the top
 * three. SetUserInfo fills the whole row at once. SetChangeRank stores a rank that OnChange later
 * redraws, and OnEndAnimation saves a high-resolution screenshot.
 */
using UnityEngine;

public class RankBar : MonoBehaviour {

    public Server.UserInfo m_userInfo;
    public DownloadImg m_faceTexture;
    public UILabel m_nameLabel;
    public PointLabel m_scoreLabel;
    public PointLabel m_rankLabel;
    public UISprite m_rankIcon;

    /// <summary>
    /// Stays 0 until SetChangeRank is called, so OnChange before that draws rank 0 with no medal.
    /// </summary>
    private int m_changeRank = 0;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void SetUserInfo(Server.UserInfo info)
    {
        m_userInfo = info;
        m_nameLabel.text = info.m_nickname;
        DrawRank(info.m_weeklyRank);
        m_scoreLabel.OnChangeValue(info.m_weekGamePoint);

        // The picture is loaded from the user's URL by DownloadImg.
        m_faceTexture.SetUrl(info.m_pictureURL);
    }

    public void SetChangeRank(int value)
    {
        m_changeRank = value;
    }

    public void OnEndAnimation()
    {
        HiResScreenShots.Instance.TakeHiResShotNow("temp_rank.jpg");
    }

    public void OnChange()
    {
        DrawRank(m_changeRank);
    }

    /// <summary>
    /// Ranks 1, 2 and 3 get gold, silver and copper sprites; every other value, including 0, hides
    /// the icon.
    /// </summary>
    private void DrawRank(int value)
    {
        m_rankLabel.OnChangeValue(value);
        if (value == 1)
        {
            m_rankIcon.gameObject.SetActive(true);
            m_rankIcon.spriteName = "main_gold_medal";
        }
        else if (value == 2)
        {
            m_rankIcon.gameObject.SetActive(true);
            m_rankIcon.spriteName = "main_silver_medal";
        }
        else if (value == 3)
        {
            m_rankIcon.gameObject.SetActive(true);
            m_rankIcon.spriteName = "main_copper_medal";
        }
        else
        {
            m_rankIcon.gameObject.SetActive(false);
        }
    }
}
