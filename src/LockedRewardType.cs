using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tile for a reward that can't be claimed yet: greyed when the level isn't reached, and a VIP
/// reward shown to a non-VIP player.
/// </summary>
public class LockedRewardType : AbstractRewardType
{
    [SerializeField]
    private Image m_iconImage;

    [SerializeField]
    private Image m_iconImageLarge;

    [SerializeField]
    private Image m_blueSquare;

    [SerializeField]
    private Image m_lockIcon;

    [SerializeField]
    private Image m_backgroundImage;

    [SerializeField]
    private TextMeshProUGUI m_levelText;

    [SerializeField]
    private TextMeshProUGUI m_amountText;

    [SerializeField]
    private Color32 m_fadedSquareColour = new Color32(0x18, 0x86, 0x94, 0xFF);

    [SerializeField]
    private Color32 m_fullColour = new Color32(0xFF, 0xFF, 0xFF, 0xFF);

    [SerializeField]
    private Color32 m_orangeColour = new Color32(0xC8, 0x64, 0x0A, 0xFF);

    [SerializeField]
    private Color32 m_greyedColour = new Color32(0xB8, 0xB8, 0xB8, 0xFF);

    #region API
    /// <summary>
    /// Call before DetermineColours, which reads the icon enabled states set here.
    /// </summary>
    public override void Populate(Sprite a_iconSprite,
                                  int a_amountOfItemRewarded)
    {
        SetIconSprites(a_iconSprite,
                       a_amountOfItemRewarded);
        SetAmountText(a_amountOfItemRewarded);
    }

    #endregion API

    #region Private Methods
    private void SetIconSprites(Sprite a_iconSprite,
                                int a_amountOfItemRewarded)
    {
        // No sprite hides both icons, so DetermineColours later hides the blue square and leaves
        // the free lock alone.
        if (a_iconSprite == null) {
            m_iconImageLarge.enabled = false;
            m_iconImage.enabled = false;
        } else {
            // More than one item uses the small icon, and one or fewer (including 0) uses the
            // large one. For example, an amount of 5 gives the small icon and an amount of 0 gives
            // the large one.
            if (a_amountOfItemRewarded > 1) {
                m_iconImage.sprite = a_iconSprite;
                m_iconImage.enabled = true;
                m_iconImageLarge.enabled = false;
            } else {
                m_iconImageLarge.sprite = a_iconSprite;
                m_iconImageLarge.enabled = true;
                m_iconImage.enabled = false;
            }
        }
    }
    #endregion Private Methods

    /// <summary>
    /// Image and text colours multiply the sprite, so m_fullColour (white) shows it unchanged and
    /// m_greyedColour darkens it.
    /// </summary>
    public void DetermineColours(bool a_levelReached, EVipRewardType a_vipRewardType)
    {
        if (m_lockIcon != null) {
            // For VIP the lock's colour changes but its enabled state is left as it is.
            if (a_vipRewardType == EVipRewardType.Vip) {
                if (a_levelReached) {
                    //if we are skipping the level, make the Image Full Colour
                    m_lockIcon.color = m_fullColour;
                } else {
                    //if we have not skipped level, make the icon orange
                    m_lockIcon.color = m_orangeColour;
                }
            } else if (a_vipRewardType == EVipRewardType.Free) {
                //Only lock the free if the image is not reached yet i.e we have not unlocked it yet
                if (!a_levelReached) {
                    // A free tile with no icon gets no lock.
                    if (m_iconImageLarge.enabled || m_iconImage.enabled) {
                        //if the image is not reached, lock it with a grey colour for free reward type
                        m_lockIcon.enabled = true;
                        m_lockIcon.color = m_greyedColour;
                    }
                }
            }
        }

        //This is the colour of the tile background
        if (m_backgroundImage != null) {
            if (a_levelReached) {
                m_backgroundImage.color = m_fullColour;
            } else {
                m_backgroundImage.color = m_greyedColour;
            }
        }

        if (a_levelReached) {
            m_iconImage.color = m_fullColour;
            m_iconImageLarge.color = m_fullColour;
            m_amountText.color = m_fullColour;
            m_levelText.color = m_fullColour;
        } else {
            m_iconImage.color = m_greyedColour;
            m_iconImageLarge.color = m_greyedColour;
            m_amountText.color = m_greyedColour;
            m_levelText.color = m_greyedColour;
        }

        //if icons are not enabled, make the blue square disabled and vice versa
        if (m_blueSquare != null) {
            // Depends on the enabled states set by Populate, so Populate must run first.
            if (m_iconImageLarge.enabled == false && m_iconImage.enabled == false) {
                //make blue square disabled
                m_blueSquare.enabled = false;
            } else {
                m_blueSquare.enabled = true;

                // make the blue square a faded out blue
                m_blueSquare.color = m_fadedSquareColour;
            }
        }
    }
}
