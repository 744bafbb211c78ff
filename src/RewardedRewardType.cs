/*
 * Shows a reward tile in its already-rewarded state. Populate uses the reward amount to choose
 * which icon image gets the sprite. DetermineColours then paints the visible parts full colour and
 * shows the blue square only if one of those icons ended up enabled, so Populate has to run before
 * DetermineColours.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RewardedRewardType : AbstractRewardType
{
    [SerializeField]
    private TextMeshProUGUI m_amountText;

    [SerializeField]
    private Image m_iconImageLarge;

    [SerializeField]
    private Image m_iconImage;

    [SerializeField]
    private Image m_tickImage;

    [SerializeField]
    private Image m_blueSquare;

    [SerializeField]
    private Image m_backgroundImage;

    [SerializeField]
    private Color32 m_blueSquareColour = new Color32(0x1F, 0xBC, 0xCF, 0xFF);

    /// <summary>
    /// Not serialized, unlike the blue square colour, so it can only be changed here in code.
    /// </summary>
    private Color32 m_fullColour = new Color32(0xFF, 0xFF, 0xFF, 0xFF);

    private Color32 m_greyedColour = new Color32(0xB8, 0xB8, 0xB8, 0xFF);

    #region API
    public override void Populate(Sprite a_iconSprite,
                                  int a_amountOfItemRewarded)
    {
        SetIconSprite(a_iconSprite,
                      a_amountOfItemRewarded);
        SetAmountText(a_amountOfItemRewarded);
    }

    #endregion API

    #region Private Methods
    /// <summary>
    /// A null sprite hides both icons and the tick; with a sprite, the tick's enabled state is left
    /// as it is.
    /// </summary>
    private void SetIconSprite(Sprite a_iconSprite,
                               int a_amountOfItemRewarded)
    {
        if (a_iconSprite == null) {
            m_iconImageLarge.enabled = false;
            m_iconImage.enabled = false;
            m_tickImage.enabled = false;
        } else {
            // Amounts above one use the small icon and anything else the large one: 3 shows the
            // small icon, while 1 or 0 (the amount given to loot boxes) shows the large one.
            if (a_amountOfItemRewarded > 1) {
                m_iconImage.sprite = a_iconSprite;
                m_iconImageLarge.sprite = a_iconSprite;
                m_iconImage.enabled = true;
                m_iconImageLarge.enabled = false;
            } else {
                m_iconImageLarge.sprite = a_iconSprite;
                m_iconImage.enabled = false;
                m_iconImageLarge.enabled = true;
            }
        }
    }
    #endregion Private Methods

    public void DetermineColours()
    {
        //This is the colour of the tile background
        if (m_backgroundImage != null) {
            m_backgroundImage.color = m_fullColour;
        }

        m_iconImage.color = m_fullColour;
        m_iconImageLarge.color = m_fullColour;
        m_amountText.color = m_fullColour;

        // Reads the enabled flags set by SetIconSprite, so a null sprite also leaves the blue
        // square hidden.
        if (m_blueSquare != null) {
            //if icons are not enabled, make the blue square disabled and vice versa
            if (m_iconImageLarge.enabled == false && m_iconImage.enabled == false) {
                //make blue square disabled
                m_blueSquare.enabled = false;
            } else {
                m_blueSquare.enabled = true;
                m_blueSquare.color = m_blueSquareColour;
            }
        }
    }
}
