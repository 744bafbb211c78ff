using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

/// <summary>
/// Handles the view and the data associated with the upgrade button in the upgrades panel
/// </summary>
public class UpgradesPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject m_unlockedParticles;
    [SerializeField]
    private Image m_unlockButtonImage;
    [SerializeField]
    private TextMeshProUGUI m_topButtonText;
    [SerializeField]
    private TextMeshProUGUI m_bottomButtonText;
    [SerializeField]
    private TextMeshProUGUI m_levelText;
    [SerializeField]
    private TextMeshProUGUI m_gemAmount;
    [SerializeField]
    private GameObject m_levelIcon;
    [SerializeField]
    private GameObject m_tickIcon;
    [SerializeField]
    private GameObject m_levelUpBanner;
    [SerializeField]
    private Button m_upgradeButton;
    [SerializeField]
    private UpgradeProgressDisplay m_upgradeProgressDisplay;

    /// <summary>
    /// Signifies whether or not the feature can be upgraded by the player
    /// </summary>
    private bool m_isUpgradeReady;
    
    /// <summary>
    /// What data is associated with the upgrade button so we know the button that has been pressed in order 
    /// to grab all associated implications.
    /// </summary>
    private UpgradeUIDataItem m_upgradeUIDataItem;

    /// <summary>
    /// An event that can be subscribed to in order to hear when the upgrade button has been pressed.
    /// </summary>
    public event Action<UpgradeUIDataItem> PurchaseUpgrade;

    /// <summary>
    /// Called when upgrade button is pressed
    /// </summary>
    public void UpgradePressed()
    {
        // With no subscriber, nothing happens and the unlocked particles stay on.
        if (PurchaseUpgrade != null)
        {
            // Particles are hidden before the event is raised, so a handler that calls SetItems
            // with the banner flag can turn them back on.
            m_unlockedParticles.SetActive(false);
            PurchaseUpgrade(m_upgradeUIDataItem);
        }
    }
    
    /// <summary>
    /// Takes in a <see cref="UpgradeUIDataItem"/>,  sets up the button and banner based on if the upgrade
    /// is ready to be purchased
    /// </summary>
    /// <param name="a_upgradeUIDataItem">
    /// Specifies the data that is associated with the upgradable feature that should
    /// be setup on screen
    /// </param>
    /// <param name="a_shouldUpdateBanner"> Should we repopulate the banner as well
    /// This is necessary because as soon as we have bought the token, the panel switches 
    /// back into upgrades mode, giving the impression that everything has happened at once
    /// </param>
    public void SetItems(UpgradeUIDataItem a_upgradeUIDataItem, bool a_shouldUpdateBanner)
    {
        // Must be stored before PopulateGoldBar, which reads this field.
        m_upgradeUIDataItem = a_upgradeUIDataItem;
        
        PopulateGoldBar();
        
        if (a_shouldUpdateBanner)
        {
            PopulateBanner(a_upgradeUIDataItem);
        }
    }

    /// <summary>
    /// Public function that allows us to reset the gold bar on it's own
    /// to unlock from the customisation side
    /// </summary>
    public void PopulateGoldBar()
    {
        // Reads the item stored by SetItems, so SetItems must have run at least once before this
        // is called, including calls from UpgradesCosmeticsPanel.SwitchToUpgrades.
        m_upgradeProgressDisplay.PopulateItems(m_upgradeUIDataItem.TokenCostPerType,
            m_upgradeUIDataItem.TokensOwned);
        m_upgradeProgressDisplay.PopulateGoldBar(m_upgradeUIDataItem.GoldOwned, m_upgradeUIDataItem.GoldCost,
            false, null);
    }

    /// <summary>
    /// Despite the name, this only shows or hides the upgrade button's GameObject.
    /// </summary>
    public void ShowParticleSystems(bool a_shouldShow)
    {
        m_upgradeButton.gameObject.SetActive(a_shouldShow);
    }

    /// <summary>
    /// Takes in a <see cref="UpgradeUIDataItem"/>, and sets up the banner based on if the upgrades
    /// is ready to be purchased
    /// </summary>
    /// <param name="a_upgradeUIDataItem">
    /// Specifies the data that is associated with the upgradable feature that should
    /// be setup on the banner
    /// </param>
    private void PopulateBanner(UpgradeUIDataItem a_upgradeUIDataItem)
    {
        // IsUpgradeReady drives every toggle below. When ready, the button is interactable and the
        // banner, particles and tick show. When not ready, the level icon and level text show
        // instead.
        m_upgradeButton.interactable = a_upgradeUIDataItem.IsUpgradeReady;

        m_levelUpBanner.SetActive(a_upgradeUIDataItem.IsUpgradeReady);
        m_unlockedParticles.SetActive(a_upgradeUIDataItem.IsUpgradeReady);
        m_tickIcon.SetActive(a_upgradeUIDataItem.IsUpgradeReady);
        m_levelIcon.SetActive(!a_upgradeUIDataItem.IsUpgradeReady);
        m_levelText.gameObject.SetActive(!a_upgradeUIDataItem.IsUpgradeReady);
        
        m_unlockButtonImage.sprite = a_upgradeUIDataItem.ButtonSprite;

        m_topButtonText.text = a_upgradeUIDataItem.TopButtonText;
        m_bottomButtonText.text = a_upgradeUIDataItem.BottomButtonText;
        // The level text is filled in even while hidden, so it is already correct when the upgrade
        // is not ready.
        m_levelText.text = a_upgradeUIDataItem.UnlockLevel.ToString();
        m_gemAmount.text = a_upgradeUIDataItem.LootGemCost.ToString();
    }
}
