/*
 * Maps three UI buttons to booster types and fires the mapped booster through the BoosterLauncher,
 * but only while the application is playing. SetBoosterButton fills the three slots in rotation
 * and updates each button's icon as it goes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelEditorBoosterPlayerInput : MonoBehaviour {

    [SerializeField] private BoosterLauncher m_boosterLauncher;

    [SerializeField] private List<Sprite> m_buttonIcons;
    [SerializeField] private List<Image> m_buttonImages;

    private int m_buttonIndex = 0;
    /// <summary>
    /// One slot for each of ActivateBooster1 to 3. A slot that was never assigned holds the enum's
    /// default value.
    /// </summary>
    private BoosterType[] m_boosterButtonType = new BoosterType[3];
    
    
    public void ActivateBooster1()
    {
        ActivateBooster(0);
    }

    public void ActivateBooster2()
    {
        ActivateBooster(1);
    }

    public void ActivateBooster3()
    {
        ActivateBooster(2);
    }

    void ActivateBooster(int a_boosterButtonIndex)
    {
        if (!Application.isPlaying) return;

        BoosterType boosterType = m_boosterButtonType[a_boosterButtonIndex];
        m_boosterLauncher.Activate(boosterType);
    }

    void SetBoosterButton(BoosterType a_boosterType)
    {
        m_boosterButtonType[m_buttonIndex] = a_boosterType;
        SetButtonImage(m_buttonIndex, a_boosterType);
        // Rotates 0, 1, 2, 0, so the fourth assignment overwrites slot 0.
        m_buttonIndex++;
        if (m_buttonIndex > 2)
        {
            m_buttonIndex = 0;
        }
    }

    void SetButtonImage(int a_buttonIndex, BoosterType a_boosterType)
    {
        // The icon list is indexed by the booster enum's integer value, so it must follow the
        // enum's order.
        m_buttonImages[a_buttonIndex].sprite = m_buttonIcons[(int)a_boosterType];
    }

    void Update()
    {

    }
}
