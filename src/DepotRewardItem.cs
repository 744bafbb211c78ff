using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// A depot entry on the reward track. The Claim, Rewarded and Locked triggers set its state, and
/// one of three depot objects is shown for level 10, 20 or 30.
/// </summary>
public class DepotRewardItem : AbstractRewardItemDisplay
{
    [SerializeField] private TextMeshProUGUI m_unlockAtLevel;
    [SerializeField] private TextMeshProUGUI m_title;

    [SerializeField] private Button m_claimButton;
    [SerializeField] private Image m_blueprintImage;
    [SerializeField] private GameObject m_depot1;
    [SerializeField] private GameObject m_depot2;
    [SerializeField] private GameObject m_depot3;
    
    private VipRewardUIDataItem m_depotRewardUIDataItem;
    
    [Header("Reward Animators")] 
    [SerializeField] private Animator m_depotRewardAnimator;

    /// <summary>
    /// The depot reward is always RewardItems[0], so RewardItems must hold at least one entry.
    /// </summary>
    private readonly int m_depotIndex = 0;
    // Animator Triggers
    private readonly int m_claimAnimationTrigger = Animator.StringToHash("Claim");
    private readonly int m_claimingAnimationTrigger = Animator.StringToHash("Claiming");
    private readonly int m_lockedAnimationTrigger = Animator.StringToHash("Locked");
    private readonly int m_rewardedAnimationTrigger = Animator.StringToHash("Rewarded");

    /// <summary>
    /// The blueprint sprite is IconImages[1], so each depot reward needs at least two icon images.
    /// </summary>
    private readonly int m_blueprintIndex = 1;

    /// <summary>
    /// When claim buttons are pressed we are already in the right level, so we don't need 
    /// to pass anything back
    /// Although the depot is literally the same as an element in the loot panel, the access to 
    /// certain rewards is more simplistic due to the nature of what it needs to contain. I've 
    /// decided to set it up this way, as to eliminate any conflict between calling the same code 
    /// for single elements and the reward buttons
    /// </summary>
    public void OnClaimButtonPressed()
    {
        // The claim event is raised first, then the depot plays its claiming state and shows the
        // depot for the data item's level.
        OnClaimPressed(m_depotRewardUIDataItem.RewardItems[m_depotIndex]);
        m_depotRewardAnimator.SetTrigger(m_claimingAnimationTrigger);
        SetDepotActive(m_depotRewardUIDataItem.Level);
    }

    public override void Populate(VipRewardUIDataItem a_freeRewardUIDataItem, VipRewardUIDataItem a_vipRewardUIDataItem,
        VipRewardUIDataItem a_depotRewardUIDataItem, int a_level, int a_playerLevel, bool a_isPlayerAVip, int a_rewardIndex)
    {
        m_level.text = a_level.ToString();
        m_depotRewardUIDataItem = a_depotRewardUIDataItem;
        // Throws if the depot data has no reward items.
        var depotRewardItem = m_depotRewardUIDataItem.RewardItems[m_depotIndex];
        
        m_title.text = m_depotRewardUIDataItem.Name;
        m_blueprintImage.sprite = depotRewardItem.IconImages[m_blueprintIndex];

        // Reaching the level exactly counts as unlocked.
        if (a_playerLevel >= a_level)
        {
            // All depots are hidden first, so at most the one for this level is shown afterwards.
            SetDepotsInactive();
            if (!depotRewardItem.IsClaimed)
            {
                //We have Reached the level, but not claimed
                m_depotRewardAnimator.SetTrigger(m_claimAnimationTrigger);
            }
            else
            {
                //We have already claimed, we just need to set the 'Claimed' state
                m_depotRewardAnimator.SetTrigger(m_rewardedAnimationTrigger);
                SetDepotActive(a_level);
            }
        }
        else
        {
            //We are borderline locked, either by not being a VIP 
            //or by not having Unlocked the next token (which handles itself in the up code)
            m_depotRewardAnimator.SetTrigger(m_lockedAnimationTrigger);
            SetDepotsInactive();
        }
    }

    private void SetDepotsInactive()
    {
        m_depot1.SetActive(false);
        m_depot2.SetActive(false);
        m_depot3.SetActive(false);
    }

    /// <summary>
    /// Only levels 10, 20 and 30 map to a depot object. Any other level shows nothing. Depots that
    /// are already active are not hidden here.
    /// </summary>
    private void SetDepotActive(int a_level)
    {
        if (a_level == 10)
        {
            m_depot1.SetActive(true);
            return;
        }

        if (a_level == 20)
        {
            m_depot2.SetActive(true);
            return;
        }

        if (a_level == 30)
        {
            m_depot3.SetActive(true);
            return;
        }
    }

    /// <summary>
    /// Only forwards to the base event. Code added here runs for depot claims alone.
    /// </summary>
    protected override void OnClaimPressed(VipRewardUIDataItem.RewardItem a_rewardItemData)
    {
        base.OnClaimPressed(a_rewardItemData);
    }
}
