/*
 * Shows two text documents fetched over HTTP in two labels, and enables the OK button only while
 * both checkboxes are ticked. Start registers the click handlers, then starts one download
 * coroutine per label and one coroutine per checkbox that keeps that checkbox unclickable until
 * its label stops reading "Loading...". OK and close report to LogInPanel by passing true or false
 * to OnAgreement.
 */
using UnityEngine;
using System.Collections;

public class Agreement : ButtonClickHandler {

	public GameObject m_okButton;

	public GameObject m_closeButton;

	public UILabel m_leftLabel;
	public UILabel m_rightLabel;

    bool isReadyCheckBox;

    public UICheckbox leftCheckBox;
    public UICheckbox rightCheckBox;

    /// <summary>
    /// The host comes from the ServerHost preference, with a built-in default; the port and path
    /// are fixed.
    /// </summary>
    string leftURL = "http://" + PlayerPrefs.GetString("ServerHost", "203.0.113.10") + ":82/kittyrush/eula.txt";
    string rightURL = "http://" + PlayerPrefs.GetString("ServerHost", "203.0.113.10") + ":82/kittyrush/information.txt";

	// Use this for initialization
	void Start () {
		RegisterButtonClickFuntion(m_okButton,OnClickOkButton);
		RegisterButtonClickFuntion(m_closeButton,OnClickCloseButton);
		RegisterButtonClickFuntion(leftCheckBox.gameObject, OnClickCheckBox);
		RegisterButtonClickFuntion(rightCheckBox.gameObject, OnClickCheckBox);

        // The download coroutines must start before CheckAllLoad. Each runs up to its first yield
        // at once and sets "Loading...", so the waiting loops see that text. Otherwise a loop
        // could find some other text and unlock its checkbox at once.
        StartCoroutine(LoadText(m_leftLabel,leftURL));
        StartCoroutine(LoadText(m_rightLabel,rightURL));
        StartCoroutine(CheckAllLoad(leftCheckBox , m_leftLabel));
		StartCoroutine(CheckAllLoad(rightCheckBox , m_rightLabel));
	}

	void OnClickCheckBox()
	{
		if(leftCheckBox.isChecked && rightCheckBox.isChecked)
		{
			m_okButton.GetComponentInChildren<UISprite>().spriteName = "basic_big_button";
            m_okButton.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			m_okButton.GetComponentInChildren<UISprite>().spriteName = "basic_big_button_off";
			m_okButton.GetComponent<BoxCollider>().enabled = false;
		}
	}


    IEnumerator CheckAllLoad(UICheckbox checkBox , UILabel label)
    {
        checkBox.GetComponent<BoxCollider>().enabled = false;

		// The loop ends on either the downloaded text or "Error", so a failed download still
		// unlocks the checkbox.
		while(label.text == "Loading...")
        {
            yield return new WaitForSeconds(0.1f);
        }

        checkBox.GetComponent<BoxCollider>().enabled = true;
    }
    
	IEnumerator LoadText(UILabel label , string url)
	{
        label.text = "Loading...";
        WWW www = null;
        www = new WWW(url);

         while(!www.isDone)
         {
             yield return new WaitForSeconds(0.03f);
         }
         if(string.IsNullOrEmpty(www.error))
         {
           label.text = www.text;
         }
         else
         {
           label.text = "Error";
         }
    }
	
	void OnClickOkButton()
	{
		
		
		LogInPanel.Instance.OnAgreement(true);
	}
	
	void OnClickCloseButton()
	{
		LogInPanel.Instance.OnAgreement(false);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
