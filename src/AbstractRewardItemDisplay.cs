using UnityEngine;
using System;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// This class represents a singular reward item that is being displayed on screen by the
/// loot panel
/// it's responsible for showing the player <seealso cref="VipRewardUIDataItem"/> information
/// needed for drawing reward elements onscreen
/// </summary>
public abstract class AbstractRewardItemDisplay : MonoBehaviour
{
    /// <summary>
    /// Level text that this reward item represents
    /// </summary>
    [SerializeField] protected TextMeshProUGUI m_level;

    /// <summary>
    /// Represents the possible 'Icon' that will be displayed for the level that has been set
    /// </summary>
    [SerializeField] protected Image m_currentLevelIcon;

    /// <summary>
    /// A reference to the player car GameObject that is built to represent the player, and that 
    /// has been set up by the player's preferences
    /// </summary>
    [SerializeField] protected GameObject m_playerCar;

    /// <summary>
    /// Data item that this instance of <see cref="AbstractRewardItemDisplay"/> currently uses to 
    /// populate visual elements on screen
    /// </summary>
    protected VipRewardUIDataItem m_rewardItemUiData;

    /// <summary>
    /// Which index in the list this element is within the loot panel container
    /// (needed when claiming, to pass back to L.P so that it can find the element that has
    /// triggered the claim)
    /// </summary>
    protected int m_rewardItemIndex;

    /// <summary>
    /// Subscribed to by the loot panel, in case the claim button is pressed
    /// </summary>
    public event Action<VipRewardUIDataItem.RewardItem> ClaimPressed;

    /// <summary>
    /// Read-only views. Only this class and its subclasses can assign the backing fields.
    /// </summary>
    public GameObject PlayerCar => m_playerCar;
    public VipRewardUIDataItem RewardItemUiData => m_rewardItemUiData;
    public int RewardItemIndex => m_rewardItemIndex;

    /// <summary>
    /// Triggered when a claim button is pressed
    /// </summary>
    /// <param name="a_rewardItemData">Which reward item is passed over to the loot panel so that it can then
    /// run any code that might be needed to be run, where it might not be possible inside of this class</param>
    protected virtual void OnClaimPressed(VipRewardUIDataItem.RewardItem a_rewardItemData)
    {
        // Every press is forwarded. With no subscriber, the press does nothing beyond this class.
        // Overrides must call base to keep the event firing.
        ClaimPressed?.Invoke(a_rewardItemData);
    }
    
    /// <summary>
    /// This is what will need to be called to display any data on screen for a reward item
    /// </summary>
    /// <param name="a_freeRewardUIDataItem">Data that represents the free reward item</param>
    /// <param name="a_vipRewardUIDataItem">Data that represents the vip reward item</param>
    /// <param name="a_depotRewardUIDataItem">Data that represents the depot reward item</param>
    /// <param name="a_itemIndex">Which index this element will find itself in within the <see cref="ContainerMover"/>
    /// container</param>
    /// <param name="a_playerLevel">What level does the player currently resign in</param>
    /// <param name="a_isPlayerAVip">Is this player subscribed to be a vip</param>
    public abstract void Populate(VipRewardUIDataItem a_freeRewardUIDataItem, VipRewardUIDataItem a_vipRewardUIDataItem,
        VipRewardUIDataItem a_depotRewardUIDataItem, int a_itemIndex, int a_playerLevel, bool a_isPlayerAVip, int a_rewardIndex);
}
