/*
 * Routes button clicks to a callback: ButtonClickHandler stores a delegate on the object's
 * ButtonClickListener, and the listener runs it on click.
 */
using UnityEngine;

public class ButtonClickHandler : MonoBehaviour
{
    public ButtonClickHandler() { }
    public void RegisterButtonClickFuntion(GameObject gameObject, ButtonClickListener.OnClickFunction onClickFunction)
    {
        ButtonClickListener listener = gameObject.GetComponent<ButtonClickListener>();
        // Objects without a listener are skipped; a new registration replaces the previous
        // callback.
        if (listener != null)
        {
            listener.m_clickFunction = onClickFunction;
        }
    }
}

public class ButtonClickListener : MonoBehaviour
{
    //  Delegate 정의
    public delegate void OnClickFunction();

    //  Delegate 변수
    internal OnClickFunction m_clickFunction;

    void OnClick()
    {
        Action();
    }

    public void Action()
    {
        // Clicks during a scene change are dropped entirely, including the sound and the tutorial
        // notification.
        if (ApplicationManager.Instance.IsChangeScene())
            return;
        SoundManager.Instance.PlaySound("ui_button");
        if (m_clickFunction != null)
            m_clickFunction();
        if (LobbyTutorial.Instance != null && LobbyTutorial.Instance.gameObject.activeInHierarchy)
        {
            LobbyTutorial.Instance.OnClickStepButton(this);
        }
    }
}
