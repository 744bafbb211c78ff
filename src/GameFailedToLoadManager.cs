/*
 * Singleton component whose Awake records the instance and whose one method activates the
 * failed-to-load popup.
 */
using UnityEngine;

public class GameFailedToLoadManager : MonoBehaviour
{
    [SerializeField]
    private GameObject m_FailedToLoadPopup;

    public static GameFailedToLoadManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void ShowFailedToLoadPopup()
    {
        m_FailedToLoadPopup.SetActive(true);
    }

}
