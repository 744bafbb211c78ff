using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Should be attached to a Prefab that counts how many various reward types
/// this <see cref="AbstractRewardItemDisplay"/> has
/// for example: Xp & coins. This prefab is needed 'n' times, where n represents
/// how many reward types this <see cref="AbstractRewardItemDisplay"/> has
/// this prefab handles amounts and setting up reward types
/// </summary>
public abstract class AbstractRewardType : MonoBehaviour
{
    /// <summary>
    /// Represents the reward amount (i.e. x2 coins)
    /// </summary>
    [SerializeField] private TextMeshProUGUI m_amount;

    /// <summary>
    /// Represents a <see cref="Image"/> to be displayed on screen, that represents a default
    /// icon field that <see cref="AbstractRewardType"/> classes can choose 
    /// to set up
    /// </summary>
    [SerializeField] private Image m_levelImage;

    /// <summary>
    /// When setting the amount text, it needs to know which background to draw.
    /// A subclass may not want to draw a default background (e.g. for Claims, each reward has it's own background)
    /// by default this variable, is set to the <see cref="Image"/> that represents that background
    /// but subclasses may want to override this to something else if needed
    /// </summary>
    [SerializeField] private Image m_background;

    /// <summary>
    /// Default color used by any reward type
    /// </summary>
    [SerializeField] private Color m_levelColor;

    /// <summary>
    /// Injects data into the <see cref="AbstractRewardType"/> class
    /// so that it can display necessary visual elements
    /// </summary>
    /// <param name="a_iconSprite">Icon to show, that represents the reward type reward</param>
    /// <param name="a_amountOfItemRewarded">Amount </param>
    public abstract void Populate(Sprite a_iconSprite, int a_amountOfItemRewarded);

    /// <summary>
    /// Sets the reward type amount text <see cref="m_amount"/>
    /// </summary>
    protected void SetAmountText(int a_amountOfItemRewarded)
    {
        // Amounts of 0 or 1 show no number, so a single reward shows only its icon. For example, 1
        // shows "" and 3 shows "3". Negative values are printed as they are.
        if (a_amountOfItemRewarded == 0 || a_amountOfItemRewarded == 1)
        {
            m_amount.text = string.Empty;
        }
        else
        {
            m_amount.text = a_amountOfItemRewarded.ToString();
        }
    }

    /// <summary>
    /// Sets the color of <see cref="m_levelImage"/>
    /// </summary>
    public void SetLevelColor()
    {
        // Tints the icon with the shared default colour.
        m_levelImage.color = m_levelColor;
    }

    /// <summary>
    /// Uses the same m_levelColor as SetLevelColor, so the icon and background match.
    /// </summary>
    public void SetBackgroundColor()
    {
        m_background.color = m_levelColor;
    }
}
