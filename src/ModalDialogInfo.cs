/// <summary>
/// Holds what one modal dialog shows and how it answers: the layout type, button set, message or
/// present, level-up flag, cost and yes/no callbacks. It also carries two flags that ModalDialog
/// sets when a button is pressed. Three constructors cover plain text, text with callbacks, and
/// present or attendance layouts.
/// </summary>
public class ModalDialogInfo
{
	/// <summary>
	/// Values index ModalDialog's button set list, so their order must match it.
	/// </summary>
	public enum ButtonType
	{
		REVIEW = 0,
		OK_ONLY,
		NORMAL,
		GAMBLE,
		WEIBO
	}

	public enum ModalDialogType
	{
		TEXT = 0,
		PRESENT,
		ATTAND
	}

	/// <summary>
	/// Text with no callbacks; present, cost and level-up stay at their defaults of null, 0 and
	/// false.
	/// </summary>
	public ModalDialogInfo(string info,
	                       ButtonType buttonType = ButtonType.OK_ONLY)
	{
		m_type = ModalDialogType.TEXT;
		m_buttonType = buttonType;

		m_info = info;
		m_yesFunction = null;
		m_noFunction = null;

		m_clickedYesButton = false;
		m_clickedNoButton = false;
	}

	/// <summary>
	/// Text with callbacks defaults to the NORMAL button set.
	/// </summary>
	public ModalDialogInfo(string info,
	                       ModalDialog.OnYesFunction yesFunction,
	                       ModalDialog.OnNoFunction noFunction = null,
	                       ButtonType buttonType = ButtonType.NORMAL)
	{
		m_type = ModalDialogType.TEXT;
		m_buttonType = buttonType;

		m_info = info;
		m_yesFunction = yesFunction;
		m_noFunction = noFunction;

		m_clickedYesButton = false;
		m_clickedNoButton = false;
	}


	public ModalDialogInfo(ModalDialogType type,
                          Server.PresentInfo info,
	                      bool isLevelup = false,
	                      ModalDialog.OnYesFunction yesFunction = null,
                          ModalDialog.OnNoFunction noFunction = null,
                          ButtonType buttonType = ButtonType.OK_ONLY,
	                       int cost = 0)
	{
		m_type = type;
		m_isLevelup = isLevelup;
		m_buttonType = buttonType;

		m_presentInfo = info;
		m_yesFunction = yesFunction;
		m_noFunction = noFunction;

		m_clickedYesButton = false;
		m_clickedNoButton = false;
		m_cost = cost;
	}

	public ButtonType m_buttonType{ get; set; }
	public ModalDialogType m_type{ get; set; }
	public string m_info{ get; internal set; }
	public Server.PresentInfo m_presentInfo{ get; internal set; }
	public int m_cost{ get; set; }

	public bool m_isLevelup{ get; set; }

	public bool m_clickedYesButton{ get; set; }
	public bool m_clickedNoButton{ get; set; }

	public ModalDialog.OnYesFunction m_yesFunction{ get; internal set; }
	public ModalDialog.OnNoFunction m_noFunction{ get; internal set; }
}
