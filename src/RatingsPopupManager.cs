/*
 * Shows the ratings popup at the player levels listed in m_levelsToShowPopup, once per level, and
 * keeps the saved level list and its shown flags in step with that list. Awake rewrites the saved
 * levels whenever they differ from the list, and ShowRatingsPopup sends the open message for a
 * matching unshown level and saves the flag.
 */
using UnityEngine;

public class RatingsPopupManager : MonoBehaviour
{
	private GamePlayerService m_gamePlayerService;
	private MessageService m_messageService;

	/// <summary>
	/// Each entry pairs by position with a shown flag in RatingPopupBools.
	/// </summary>
	private int[] m_levelsToShowPopup = new int[] { 3, 7, 13, 20, 30 };

	private void Awake()
	{
		m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
		m_messageService = ServiceLocator.GetService<MessageService> ();
		Initialise ();
	}

	private void Initialise()
	{
		if (HaveLevelsChanged())
		{
			m_gamePlayerService.Data.RatingPromptLevels = m_levelsToShowPopup;
			// The flags are only recreated when the count differs, so changing a level value but
			// keeping the count leaves the existing flags in place.
			if (m_gamePlayerService.Data.RatingPopupBools.Length != m_gamePlayerService.Data.RatingPromptLevels.Length)
			{
				m_gamePlayerService.Data.RatingPopupBools = new bool[m_gamePlayerService.Data.RatingPromptLevels.Length];
			}
			m_gamePlayerService.Save ();
		}
	}

	private bool HaveLevelsChanged()
	{
		if (m_levelsToShowPopup.Length != m_gamePlayerService.Data.RatingPromptLevels.Length)
		{
			return true;
		}

		for (int i = 0; i < m_levelsToShowPopup.Length; i++)
		{
			if(m_levelsToShowPopup[i] != m_gamePlayerService.Data.RatingPromptLevels[i])
			{
				return true;
			}
		}

		return false;
	}

	public void ShowRatingsPopup()
	{
		bool saveData = false;
		for (int i = 0; i < m_gamePlayerService.Data.RatingPromptLevels.Length; i++)
		{
			// For example, at player level 7 with flag 1 unset, the popup message is sent and flag
			// 1 is set, so it is not sent again at that level.
			if (m_gamePlayerService.Data.PlayerLevel == m_gamePlayerService.Data.RatingPromptLevels[i] && !m_gamePlayerService.Data.RatingPopupBools[i])
			{
				m_gamePlayerService.Data.RatingPopupBools [i] = true;
				m_messageService.Send ("OPEN_BEAN_LOVE_POPUP");
				saveData = true;
			}
		}

		if (saveData)
		{
			m_gamePlayerService.Save ();
		}
	}
}
