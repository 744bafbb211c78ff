/*
 * Drives one level's reward tile, which has a free column and a VIP column. Populate fills each
 * column's claim, locked and rewarded views and picks one per column from the tile level, the
 * player level, VIP status and claim state. It then waits until both animators are initialized
 * before firing the trigger for each picked state. OnClaimButtonPressed later reads the reward
 * data and item index saved by Populate. It plays the claiming trigger on the matching column and
 * passes that reward item to the base claim handler.
 */
using System.Collections;
using UnityEngine;

public class SingleRewardItemDisplay : AbstractRewardItemDisplay
{
    [Header("Free Reward Types")]
    [SerializeField]
    private ClaimRewardType m_freeClaimRewardType;

    [SerializeField]
    private LockedRewardType m_freeLockedRewardType;

    [SerializeField]
    private RewardedRewardType m_freeRewardedRewardType;

    [Header("VIP Reward Types")]
    [SerializeField]
    private ClaimRewardType m_vipClaimRewardType;

    [SerializeField]
    private LockedRewardType m_vipLockedRewardType;

    [SerializeField]
    private RewardedRewardType m_vipRewardedRewardType;

    /// <summary>
    /// Saved by Populate so that OnClaimButtonPressed can look up the reward item to claim.
    /// </summary>
    private VipRewardUIDataItem m_vipRewardUIDataItem;

    private VipRewardUIDataItem m_freeRewardUIDataItem;

    private VipRewardUIDataItem m_depotRewardUIDataItem;

    [Header("Reward Animators")]
    [SerializeField]
    private Animator m_freeSingleRewardAnimator;

    [Header("Reward Animators")]
    [SerializeField]
    private Animator m_vipSingleRewardAnimator;

    /// <summary>
    /// Trigger names are hashed once per instance, so SetTrigger gets an int id instead of a
    /// string.
    /// </summary>
    private readonly int m_claimAnimationTrigger = Animator.StringToHash("Claim");
    private readonly int m_claimingAnimationTrigger = Animator.StringToHash("Claiming");
    private readonly int m_lockedAnimationTrigger = Animator.StringToHash("Locked");
    private readonly int m_rewardedAnimationTrigger = Animator.StringToHash("Rewarded");

    #region API
    public override void Populate(VipRewardUIDataItem a_freeRewardUIDataItem,
                                  VipRewardUIDataItem a_vipRewardUIDataItem,
                                  VipRewardUIDataItem a_depotRewardUIDataItem,
                                  int a_level,
                                  int a_playerLevel,
                                  bool a_isPlayerAVip,
                                  int a_rewardIndex)
    {
        m_level.text = a_level.ToString();
        // Must be set before the PopulateReward calls, because they index RewardItems with this
        // field rather than with their a_itemIndex argument.
        m_rewardItemIndex = a_rewardIndex;

        AbstractRewardType freeRewardType = PopulateReward(a_freeRewardUIDataItem,
                                                           0, //NOTE: Assuming we only have one item per reard (item 0)
                                                           m_freeClaimRewardType,
                                                           m_freeLockedRewardType,
                                                           m_freeRewardedRewardType,
                                                           a_level,
                                                           a_playerLevel,
                                                           a_isPlayerAVip,
                                                           EVipRewardType.Free);
        AbstractRewardType vipRewardType = PopulateReward(a_vipRewardUIDataItem,
                                                          0,
                                                          m_vipClaimRewardType,
                                                          m_vipLockedRewardType,
                                                          m_vipRewardedRewardType,
                                                          a_level,
                                                          a_playerLevel,
                                                          a_isPlayerAVip,
                                                          EVipRewardType.Vip);

        // Stored after both columns are built; OnClaimButtonPressed reads the free and VIP items
        // later.
        m_vipRewardUIDataItem = a_vipRewardUIDataItem;
        m_freeRewardUIDataItem = a_freeRewardUIDataItem;
        m_depotRewardUIDataItem = a_depotRewardUIDataItem;

        // NOTE: SCB-2912: Wait for an animator to be initialised before setting the trigger
        StartCoroutine(WaitTillAnimatorsInitialized(freeRewardType, vipRewardType));
    }
    #endregion API

    #region Private Methods
    /// <summary>
    /// Fills a column's three views with the same icon and amount, then returns the view that
    /// matches the reward's state; the caller uses the returned view only to choose an animator
    /// trigger.
    /// </summary>
    private AbstractRewardType PopulateReward(VipRewardUIDataItem a_rewardUIDataItem,
                                              int a_itemIndex,
                                              ClaimRewardType a_claimRewardType,
                                              LockedRewardType a_lockedRewardType,
                                              RewardedRewardType a_rewardedRewardType,
                                              int a_level,
                                              int a_playerLevel,
                                              bool a_isPlayerAVip,
                                              EVipRewardType a_vipRewardType)
    {
        Sprite iconSprite = null;
        int amountRewarded = 0;
        // With these defaults, a missing data item or reward item counts as claimed, with no icon
        // and a zero amount. For example, with null data, tile level 3 and player level 5, the
        // free column returns the rewarded view with its icons and blue square hidden.
        bool isClaimed = true;
        bool isCurrentLevel = a_playerLevel == a_level;

        // Runs for both columns with the same result, so the current-level marker shows only when
        // the player is exactly on this tile's level.
        if (isCurrentLevel) {
            m_currentLevelIcon.enabled = true;
        } else {
            m_currentLevelIcon.enabled = false;
        }

        if (a_rewardUIDataItem != null) {
            // An index past the end of RewardItems yields null and leaves the defaults in place.
            VipRewardUIDataItem.RewardItem rewardItemData = a_rewardUIDataItem.RewardItems.Count > m_rewardItemIndex ? a_rewardUIDataItem.RewardItems[m_rewardItemIndex] : null;

            if (rewardItemData != null) {
                // Only the first icon image is used; an empty list leaves the sprite null, which
                // hides the icons.
                iconSprite = rewardItemData.IconImages.Count > 0 ? rewardItemData.IconImages[0] : null;
                isClaimed = rewardItemData.IsClaimed;

                // This is an exact type match, so a type derived from LootBoxConsumable takes the
                // amount branch; an amount of 0 makes the views use the large icon.
                if (rewardItemData.ItemBase.GetType() == typeof(LootBoxConsumable)) {
                    amountRewarded = 0;
                } else {
                    amountRewarded = rewardItemData.Amount;
                }
            }
        }

        // All three views get the same sprite and amount; only the view returned below decides the
        // animator state.
        a_lockedRewardType.Populate(iconSprite,
                                    amountRewarded);
        a_claimRewardType.Populate(iconSprite,
                                   amountRewarded);
        a_rewardedRewardType.Populate(iconSprite,
                                      amountRewarded);

        // The column is locked when the level is not reached yet, or when it is the VIP column and
        // the player is not VIP. For example, with tile level 10, player level 12 and a non-VIP
        // player, the VIP column is locked with levelReached true, which gives a full-colour lock
        // icon. The free column falls through to claim or rewarded.
        if (a_playerLevel < a_level || (!a_isPlayerAVip && a_vipRewardType == EVipRewardType.Vip)) {
            //determines if we make the colours orange or grey depending if it's a free or vip reward
            //Depending on wether we reached the level, determines the colour of the item
            if (a_playerLevel < a_level) {
                //LEVEL HAS NOT BEEN REACHED
                a_lockedRewardType.DetermineColours(false, a_vipRewardType);
            } else {
                //LEVEL HAS BEEN REACHED BUT YOU STILL CANNOT CLAIM
                a_lockedRewardType.DetermineColours(true, a_vipRewardType);
            }
            return a_lockedRewardType;
        } else {  // can claim / claimed already
            // A reached, allowed but unclaimed reward shows the claim view; otherwise the rewarded
            // view is shown.
            if (!isClaimed) {
                a_claimRewardType.DetermineColours();

                return a_claimRewardType;
            } else {
                a_rewardedRewardType.DetermineColours();

                return a_rewardedRewardType;
            }
        }
    }

    /// <summary>
    /// Matches on the runtime type of each returned view; null or any other type hits default and
    /// sets no trigger.
    /// </summary>
    void SetRewardTypesState(AbstractRewardType a_freeRewardType, AbstractRewardType a_vipRewardType)
    {
        switch (a_freeRewardType) {
            case ClaimRewardType _:
                m_freeSingleRewardAnimator.SetTrigger(m_claimAnimationTrigger);
                break;

            case LockedRewardType _:
                m_freeSingleRewardAnimator.SetTrigger(m_lockedAnimationTrigger);
                break;

            case RewardedRewardType _:
                m_freeSingleRewardAnimator.SetTrigger(m_rewardedAnimationTrigger);
                break;
            default:
                break;
        }

        switch (a_vipRewardType) {
            case ClaimRewardType _:
                m_vipSingleRewardAnimator.SetTrigger(m_claimAnimationTrigger);
                break;

            case LockedRewardType _:
                m_vipSingleRewardAnimator.SetTrigger(m_lockedAnimationTrigger);
                break;

            case RewardedRewardType _:
                m_vipSingleRewardAnimator.SetTrigger(m_rewardedAnimationTrigger);
                break;
            default:
                break;
        }
    }

    // NOTE: SCB-2912: Wait for an animator to be initialised before setting the trigger
    IEnumerator WaitTillAnimatorsInitialized(AbstractRewardType a_freeRewardType, AbstractRewardType a_vipRewardType)
    {
        // WaitUntil re-checks this every frame and needs both animators ready, so neither column's
        // trigger fires before both animators are initialized.
        yield return new WaitUntil(() => {
            return m_freeSingleRewardAnimator.isInitialized && m_vipSingleRewardAnimator.isInitialized;
        });

        SetRewardTypesState(a_freeRewardType, a_vipRewardType);
    }

    /// <summary>
    /// Compares by reference against this tile's two claim views, so any other view matches neither
    /// branch and nothing happens. The claimed item is looked up with the index and the data item
    /// saved by Populate.
    /// </summary>
    public void OnClaimButtonPressed(ClaimRewardType a_claimRewardType)
    {
        if (a_claimRewardType == m_freeClaimRewardType) {
            m_freeSingleRewardAnimator.SetTrigger(m_claimingAnimationTrigger);
            OnClaimPressed(m_freeRewardUIDataItem.RewardItems[m_rewardItemIndex]);
        }

        if (a_claimRewardType == m_vipClaimRewardType) {
            m_vipSingleRewardAnimator.SetTrigger(m_claimingAnimationTrigger);
            OnClaimPressed(m_vipRewardUIDataItem.RewardItems[m_rewardItemIndex]);
        }
    }

    /// <summary>
    /// Adds nothing to the base handler; it passes the reward item straight through.
    /// </summary>
    protected override void OnClaimPressed(VipRewardUIDataItem.RewardItem a_rewardItemData)
    {
        base.OnClaimPressed(a_rewardItemData);
    }
    #endregion Private Methods
}
