/*
 * Overwrites the GameBalanceData and WorkOrderRepository objects set in the Inspector with values
 * from objects of the same types. Those objects are fetched from the AssetVendor service under the
 * names "GameBalanceData" and "WorkOrderRepository". Awake fetches both and then calls Populate,
 * which copies nothing unless both fetches returned non-null. The targets are changed in place, so
 * other holders of references to them see the new values afterwards.
 */
using AssetBundleManagement;
using UnityEngine;

public class ConfigDataResolver : MonoBehaviour
{
    /// <summary>
    /// Target objects assigned in the Inspector; Populate writes into their fields rather than
    /// replacing these references.
    /// </summary>
    [SerializeField]
    GameBalanceData m_gameBalanceData = null;
    [SerializeField]
    WorkOrderRepository m_workOrderRepository = null;

    /// <summary>
    /// Loaded copies set by Awake; if either is null, Populate skips all copying.
    /// </summary>
    private GameBalanceData m_gameBalanceDataAssetBundle = null;
    private WorkOrderRepository m_workOrderRepositoryAssetBundle = null;

    void Awake()
    {
        // Awake depends on an AssetVendor already being registered with ServiceLocator.
        AssetVendor assetVendor = ServiceLocator.GetService<AssetVendor>();
        m_gameBalanceDataAssetBundle = assetVendor.Get<GameBalanceData>("GameBalanceData");
        m_workOrderRepositoryAssetBundle = assetVendor.Get<WorkOrderRepository>("WorkOrderRepository");

        Populate();
    }

    private void Populate()
    {
        // All-or-nothing: if either loaded object is missing, neither target is touched, so the
        // Inspector values stay in use.
        if (m_gameBalanceDataAssetBundle == null || m_workOrderRepositoryAssetBundle == null)
        {
            return;
        }

        // Copying is field by field, so a field that is not listed here keeps its Inspector value.
        m_gameBalanceData.MonsterMiniDurationSeconds = m_gameBalanceDataAssetBundle.MonsterMiniDurationSeconds;
        m_gameBalanceData.JumpDurationSeconds = m_gameBalanceDataAssetBundle.JumpDurationSeconds;
        m_gameBalanceData.JumpForce = m_gameBalanceDataAssetBundle.JumpForce;
        m_gameBalanceData.GlideGravity = m_gameBalanceDataAssetBundle.GlideGravity;
        m_gameBalanceData.GlideDurationSeconds = m_gameBalanceDataAssetBundle.GlideDurationSeconds;
        m_gameBalanceData.StackFreezeDurationSeconds = m_gameBalanceDataAssetBundle.StackFreezeDurationSeconds;
        m_gameBalanceData.TurboBoostDurationSeconds = m_gameBalanceDataAssetBundle.TurboBoostDurationSeconds;
        m_gameBalanceData.TurboBoostForce = m_gameBalanceDataAssetBundle.TurboBoostForce;
        m_gameBalanceData.BalloonStackDurationSeconds = m_gameBalanceDataAssetBundle.BalloonStackDurationSeconds;

        m_gameBalanceData.GemCostToPurchasePowerup = m_gameBalanceDataAssetBundle.GemCostToPurchasePowerup;
        m_gameBalanceData.TokenCostToPurchasePowerup = m_gameBalanceDataAssetBundle.TokenCostToPurchasePowerup;
        m_gameBalanceData.AdvertCostToPurchasePowerup = m_gameBalanceDataAssetBundle.AdvertCostToPurchasePowerup;
        m_gameBalanceData.ShowPowerUpsLevel = m_gameBalanceDataAssetBundle.ShowPowerUpsLevel;

        m_gameBalanceData.StartingBoosterTokens = m_gameBalanceDataAssetBundle.StartingBoosterTokens;
        m_gameBalanceData.MaxBoosterTokens = m_gameBalanceDataAssetBundle.MaxBoosterTokens;
        m_gameBalanceData.TimeTillNewBoosterToken = m_gameBalanceDataAssetBundle.TimeTillNewBoosterToken;
        m_gameBalanceData.GemCostToSavePowerups = m_gameBalanceDataAssetBundle.GemCostToSavePowerups;
        m_gameBalanceData.AdvertCostToSavePowerups = m_gameBalanceDataAssetBundle.AdvertCostToSavePowerups;

        m_gameBalanceData.TimeToWaitTillNewWorkOrderInSeconds = m_gameBalanceDataAssetBundle.TimeToWaitTillNewWorkOrderInSeconds;
        m_gameBalanceData.GemCostToSkipTimer = m_gameBalanceDataAssetBundle.GemCostToSkipTimer;
        m_gameBalanceData.AdvertCostToSkipTimer = m_gameBalanceDataAssetBundle.AdvertCostToSkipTimer;

        m_gameBalanceData.LostBoxChallengeAmount = m_gameBalanceDataAssetBundle.LostBoxChallengeAmount;
        m_gameBalanceData.LostBoxChallengeUnlockTimeSeconds = m_gameBalanceDataAssetBundle.LostBoxChallengeUnlockTimeSeconds;
        m_gameBalanceData.LostBoxChallengeSpawnChancePercentage = m_gameBalanceDataAssetBundle.LostBoxChallengeSpawnChancePercentage;

        m_gameBalanceData.ShopLootboxUnlockTimeMinutes = m_gameBalanceDataAssetBundle.ShopLootboxUnlockTimeMinutes;

        m_gameBalanceData.SpecialPackageCompletedRunCount = m_gameBalanceDataAssetBundle.SpecialPackageCompletedRunCount;

        // The list is replaced only when the loaded one has entries. A null or zero-count list in
        // the loaded data keeps the Inspector list, and the assignment shares the loaded object
        // rather than copying its entries.
        if (m_gameBalanceDataAssetBundle.OrderboardTimerUIData != null && m_gameBalanceDataAssetBundle.OrderboardTimerUIData.Count > 0)
        {
            m_gameBalanceData.OrderboardTimerUIData = m_gameBalanceDataAssetBundle.OrderboardTimerUIData;
        }

        m_gameBalanceData.LootboxModifiedWeightingStrength = m_gameBalanceDataAssetBundle.LootboxModifiedWeightingStrength;

        // Unlike OrderboardTimerUIData, the orders are assigned with no null or empty check.
        m_workOrderRepository.m_orders = m_workOrderRepositoryAssetBundle.m_orders;
    }
}
