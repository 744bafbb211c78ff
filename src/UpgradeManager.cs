/*
 * Reports whether the player can afford the next level upgrade, and rebroadcasts that whenever
 * consumables change. Awake caches the services and the item config. OnEnable and OnDisable attach
 * and detach handlers on that config, and each handler sends CHECK_UPGRADE_NOTIFICATION with the
 * result of IsUpgradeReady. It also passes its reward data and services to a UI builder and
 * reports token counts.
 */
using System.Collections.Generic;
using AssetBundleManagement;
using UnityEngine;

public class UpgradeManager : MonoBehaviour
{
    [SerializeField]
    private LevelupRewardData m_levelupRewardData;

    private GameConfigService m_gameConfigService;
    private GameItemsConfig m_gameItemConfig;
    private GamePlayerService m_gamePlayerService;
    private MessageService m_messageService;

    #region MonobehaviourLifeCycle

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        // Cached here because Unity runs Awake before OnEnable, which subscribes through this
        // reference.
        m_gameItemConfig = m_gameConfigService.GameItemConfig;
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        m_messageService = ServiceLocator.GetService<MessageService>();
    }

    private void OnEnable()
    {
        m_gameItemConfig.OnConsumableGameItemSpent += OnConsumableGameItemSpent;
        m_gameItemConfig.OnConsumableGameItemActioned += OnConsumableGameItemActioned;
    }

    private void OnDisable()
    {
        // Detaching on disable stops the config from calling into a disabled or destroyed
        // component.
        m_gameItemConfig.OnConsumableGameItemSpent -= OnConsumableGameItemSpent;
        m_gameItemConfig.OnConsumableGameItemActioned -= OnConsumableGameItemActioned;
    }

    #endregion

    #region Service Functionality

    public UpgradeUIDataItem GetUpgradeItems(UpgradeUIItemBuilder a_upgradeUIItemBuilder, LocalisationData a_localisationData, AssetVendor a_assetVendor, SpriteRepositoryController a_spriteRepositoryController)
    {
        // The builder receives this manager along with the serialised reward data and the cached
        // services.
        return a_upgradeUIItemBuilder.GetUpgradeItems(this, m_levelupRewardData, a_localisationData, m_gamePlayerService, m_gameConfigService, a_assetVendor, a_spriteRepositoryController);
    }

    /// <summary>
    /// The counts are in a fixed order (engine, handling, suspension, grip), so callers read them
    /// by index.
    /// </summary>
    public List<int> GetTokensOwned()
    {
        return new List<int>()
        {
            m_gameItemConfig.GetNumConsumableOwned<TokenEngineConsumable>(),
            m_gameItemConfig.GetNumConsumableOwned<TokenHandlingConsumable>(),
            m_gameItemConfig.GetNumConsumableOwned<TokenSuspensionConsumable>(),
            m_gameItemConfig.GetNumConsumableOwned<TokenGripConsumable>()
        };
    }

    #endregion

    #region Utility

    /// <summary>
    /// Without an argument, this checks the reward for the level after the current one, for example
    /// level 4 checks level 5. Every token type must be at least TokenCostPerType and gold at least
    /// CoinCost. With a cost of 3 and only 2 engine tokens, the result is false. Every check runs
    /// even after one fails.
    /// </summary>
    public bool IsUpgradeReady(AbstractLevelReward levelReward = null)
    {
        if (levelReward == null)
        {
            int nextLevel = m_gamePlayerService.Data.PlayerLevel + 1;
            levelReward = m_levelupRewardData.GetLevelReward(nextLevel);
        }

        bool isReady = true;
        if (levelReward.TokenCostPerType > m_gameItemConfig.GetNumConsumableOwned<TokenEngineConsumable>())
        {
            isReady = false;
        }

        if (levelReward.TokenCostPerType > m_gameItemConfig.GetNumConsumableOwned<TokenHandlingConsumable>())
        {
            isReady = false;
        }

        if (levelReward.TokenCostPerType > m_gameItemConfig.GetNumConsumableOwned<TokenSuspensionConsumable>())
        {
            isReady = false;
        }

        if (levelReward.TokenCostPerType > m_gameItemConfig.GetNumConsumableOwned<TokenGripConsumable>())
        {
            isReady = false;
        }

        if (levelReward.CoinCost > m_gameItemConfig.GetNumConsumableOwned<GoldConsumable>())
        {
            isReady = false;
        }

        return isReady;
    }

    #endregion

    #region EventHandling

    /// <summary>
    /// Both handlers ignore their arguments and recompute readiness against the next level.
    /// </summary>
    private void OnConsumableGameItemActioned(GCConsumableGameItem a_consumableitem, int a_quantity, GCGameItemBase a_parentitem)
    {
        m_messageService.Send("CHECK_UPGRADE_NOTIFICATION", IsUpgradeReady());
    }

    private void OnConsumableGameItemSpent(GCGameItemBase a_itembought, int a_quantity)
    {
        m_messageService.Send("CHECK_UPGRADE_NOTIFICATION", IsUpgradeReady());
    }

    #endregion
}
