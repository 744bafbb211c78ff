/*
 * Shows a single claim reward. Populate places the sprite on the small or the large icon image and
 * sets the amount text. DetermineColours then resets every tint to full white and shows the blue
 * square only when one of the icons is visible, so it should run after Populate.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ClaimRewardType : AbstractRewardType
{
    [SerializeField] private TextMeshProUGUI m_title;
    [SerializeField] private TextMeshProUGUI m_amountText;
    [SerializeField] private TextMeshProUGUI m_levelText;

    [SerializeField] private Image m_iconImage;
    [SerializeField] private Image m_iconImageLarge;
    [SerializeField] private Image m_blueSquare;
    // null on coin rewards, coz no background images are used
    [SerializeField] private Image m_backgroundImage;

    [SerializeField] private Color32 m_blueSquareColour = new Color32(31, 188, 207, 255);
    private Color32 m_fullColour = new Color32(255, 255, 255, 255);
    private Color32 m_greyedColour = new Color32(184, 184, 184, 255);

    public override void Populate(Sprite a_iconSprite, int a_amountOfItemRewarded)
    {
        // The icon choice matches the base amount text: an amount of 3 shows the small icon beside
        // "3", while an amount of 1 shows the large icon with no number.
        SetIconSprite(a_iconSprite, a_amountOfItemRewarded);
        SetAmountText(a_amountOfItemRewarded);
    }

    private void SetIconSprite(Sprite a_iconSprite, int a_amountOfItemRewarded)
    {
        // A null sprite hides both icons, which later makes DetermineColours hide the blue square
        // as well.
        if (a_iconSprite == null)
        {
            m_iconImageLarge.enabled = false;
            m_iconImage.enabled = false;
        }
        else if (a_amountOfItemRewarded > 1)
        {
            m_iconImage.sprite = a_iconSprite;
            m_iconImage.enabled = true;
            m_iconImageLarge.enabled = false;
        }
        else
        {

            // Amounts of 0 or 1 land here, and for these the base class leaves the amount text
            // blank.
            m_iconImageLarge.sprite = a_iconSprite;
            m_iconImage.enabled = false;
            m_iconImageLarge.enabled = true;
        }
    }

    public void DetermineColours()
    {
        if (m_backgroundImage != null)
        {
            m_backgroundImage.color = m_fullColour;
        }

        m_iconImage.color = m_fullColour;
        m_iconImageLarge.color = m_fullColour;
        m_amountText.color = m_fullColour;
        m_levelText.color = m_fullColour;

        if (m_blueSquare != null)
        {
            if (!m_iconImageLarge.enabled && !m_iconImage.enabled)
            {
                m_blueSquare.enabled = false;
                return;
            }
            
            m_blueSquare.enabled = true;
            m_blueSquare.color = m_blueSquareColour;
        }
    }
}
