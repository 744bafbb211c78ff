/*
 * Maps each device back-button press to an action chosen by the current game state: a quit prompt,
 * pausing, resuming, or asking to return to work-order selection. The listener is registered on
 * enable, again after every popup closes, and again at the start of each press. Message-service
 * events decide whether the generic back action is allowed, using the last SettingsBackState
 * received and whether the top container is shown. A flag stops a second quit popup from opening
 * until the user chooses to stay.
 */
using UnityEngine;
using IxvoVia;
using IxvoVia.PopupManager;

public class BackButtonLogic : MonoBehaviour
{
	[SerializeField] private GameStateMachine m_gameStateMachine;
	[SerializeField] private PopupConfiguration m_popupConfiguration;
	[SerializeField] private TutorialManager m_tutorialManager;
	[SerializeField] private LocalisationData m_localisationData;
	[SerializeField] private IntroAnimationPanel m_introAnimationPanel;
	[SerializeField] private OutroAnimationPanel m_outroAnimationPanel;

	/// <summary>
	/// Fetched and subscribed in Awake, so it is set before any back press or message handler runs.
	/// </summary>
	private MessageService m_messageService;
	/// <summary>
	/// Gates ActionBack. SET_TOP_CONTAINER sets it, HIDE_TOP_CONTAINER clears it, and
	/// SHOW_TOP_CONTAINER restores it from the stored state.
	/// </summary>
	private bool m_isBackButtonActive;
	/// <summary>
	/// The last value received with SET_TOP_CONTAINER, kept so SHOW_TOP_CONTAINER can restore the
	/// flag after a hide.
	/// </summary>
	private SettingsBackState m_settingsBackState;
	/// <summary>
	/// True while the quit popup is open. Only OnStayInApp clears it, because quitting ends the
	/// app.
	/// </summary>
	private bool m_quitPopupOpen;

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService> ();
		m_messageService.Subscribe ("SET_TOP_CONTAINER", BackStateHandler);
		m_messageService.Subscribe ("HIDE_TOP_CONTAINER", HideTopPanelHandler);
		m_messageService.Subscribe ("SHOW_TOP_CONTAINER", ShowTopPanelHandler);
	}

    private void OnEnable()
    {
        GCBackButtonMessenger.RegisterListener(OnBackPressed);
		PopUpManager.Instance.PopUpClosed += RegisterBackButton;
    }

    private void OnDisable()
    {
        GCBackButtonMessenger.DeRegisterListener(null);
		PopUpManager.Instance.PopUpClosed -= RegisterBackButton;
    }

	/// <summary>
	/// PopUpClosed handler. It ignores the popup argument and only re-registers OnBackPressed, so
	/// back presses reach this object again after any popup closes.
	/// </summary>
	private void RegisterBackButton(PopUpConfig a_popUpConfig)
	{
		GCBackButtonMessenger.RegisterListener (OnBackPressed);
	}

	private void OnBackPressed()
	{
        // Registration is repeated here on every press, as well as on enable and after a popup
        // closes.
        GCBackButtonMessenger.RegisterListener(OnBackPressed);
        // Tutorial intro and outro also pause their animation while the quit prompt is up, and
        // OnStayInApp resumes it. Fail and VIP go straight to work-order selection, and states not
        // listed fall through to ActionBack, which checks the top-container flag.
        switch (m_gameStateMachine.CurrentState)
        {
            case GameState.TUTORIAL_INTRO:
                ShowQuitAppPopup();
                m_messageService.Send("PAUSE_TUTORIAL_ANIMATION", TutorialAnimationType.INTRO);
                break;
            case GameState.TUTORIAL_OUTRO:
                ShowQuitAppPopup();
                m_messageService.Send("PAUSE_TUTORIAL_ANIMATION", TutorialAnimationType.OUTRO);
                break;
            case GameState.MENU_WORKORDER_SELECT:
                ShowQuitAppPopup();
                break;
            case GameState.TUTORIAL_PLAY:
                PauseGame();
                break;
            case GameState.GAME_PLAY:
                PauseGame();
                break;
            case GameState.GAME_PAUSE:
                ResumeGame();
                break;
            case GameState.GAME_FAIL:
                ChangeWorkOrderSelectState();
                break;
			case GameState.VIP:
                ChangeWorkOrderSelectState();
                break;
            default:
                ActionBack();
                break;
        }
	}

	public void ActionBack()
	{
		if (m_isBackButtonActive == true) 
		{
			ChangeWorkOrderSelectState();
		}
		else
		{
			Debug.LogWarning ("Back button call received but state is false");
		}
	}

	private void SetTutorialAnimatorState(GameState a_gameState)
	{
		if (a_gameState == GameState.TUTORIAL_INTRO) 
		{
			m_messageService.Send ("RESUME_TUTORIAL_ANIMATION", TutorialAnimationType.INTRO);
		} 
		else if(a_gameState == GameState.TUTORIAL_OUTRO)
		{
			m_messageService.Send ("RESUME_TUTORIAL_ANIMATION", TutorialAnimationType.OUTRO);
		}
	}

	/// <summary>
	/// Returns early while the tutorial manager reports a retry from tutorial, so no fail, VIP or
	/// generic back press leaves that flow.
	/// </summary>
	private void ChangeWorkOrderSelectState()
	{
		if (m_tutorialManager.IsRetryFromTutorial) 
		{
			return;	
		}

		m_messageService.Send ("ON_CHANGE_WORKORDER_SELECT_STATE");
	}

	private void BackStateHandler( params object[] a_data )
	{
		// Expects a SettingsBackState as the first argument. Only BACK enables the back action,
		// and any other value disables it.
		m_settingsBackState = (SettingsBackState)a_data [0]; 
		SetBackActive (m_settingsBackState == SettingsBackState.BACK);
	}

	private void HideTopPanelHandler(object[] a_data)
	{
		SetBackActive (false);
	}

	private void ShowTopPanelHandler(object[] a_data)
	{
		SetBackActive (m_settingsBackState == SettingsBackState.BACK);
	}

	private void SetBackActive(bool b_value)
	{
		m_isBackButtonActive = b_value;
	}

	private void ShowQuitAppPopup()
	{
		if (m_quitPopupOpen == false) 
		{
			// The OnStayInApp and QuitApp callbacks are passed in the same order as the No and Yes
			// labels.
			m_popupConfiguration.AlertPopup((string)m_localisationData.PopupQuitAppTitle,
				(string)m_localisationData.PopupQuitAppDescription,
				(string)m_localisationData.PopupButtonNo,
				(string)m_localisationData.PopupButtonYes,
				OnStayInApp,
				QuitApp);

			m_quitPopupOpen = true;
		}
	}

	private void OnStayInApp()
	{
		m_quitPopupOpen = false;
		// Resumes the tutorial animation paused in OnBackPressed. For states other than tutorial
		// intro or outro, SetTutorialAnimatorState sends nothing.
		SetTutorialAnimatorState (m_gameStateMachine.CurrentState);
	}

	private void MoveToBackground()
	{
		AndroidJavaClass _UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _ActivityObject = _UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		_ActivityObject.Call<bool>("moveTaskToBack", true);
	}

	private void QuitApp()
	{
		Application.Quit();
	}

	private void PauseGame()
	{
        m_gameStateMachine.ChangeState(GameState.GAME_PAUSE);
	}

	private void ResumeGame()
	{
		// Goes back to tutorial play when retrying from tutorial, otherwise to normal play. The
		// pause panel is hidden before the state changes.
		GameState nextState = m_tutorialManager.IsRetryFromTutorial ? GameState.TUTORIAL_PLAY : GameState.GAME_PLAY;
		m_messageService.Send("HIDE_PAUSE_PANEL");
		m_gameStateMachine.ChangeState(nextState);
	}
}
