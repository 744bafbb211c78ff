/*
 * Shows the device-versus-cloud data choice when ArgoManager reports that a user sync is required.
 * The sync callback only arms a pending action. The screen appears when some caller invokes
 * CheckDataConflict, which runs that action once and clears it. The action builds four comparisons
 * from local services and the cloud user's game data: coins, gems, player level and cosmetics
 * unlocked. It hands them to DataConflictManager with ArgoManager's resolve methods as the button
 * actions. Once the player chooses, DataSelectionResolved is raised.
 */
using System.Collections.Generic;
using UnityEngine;
using PriraRen.Skeleton.Argo;
using Normeno.SDK.Argo.Models;
using UnityEngine.Events;
using I2.Loc;
using System.Globalization;

public class DataConflictScreenLoader : MonoBehaviour
{
    /// <summary>
    /// Localized row titles, turned into text with ToString when the rows are built.
    /// </summary>
    [SerializeField]
    private LocalizedString m_coinBalanceText;

    [SerializeField]
    private LocalizedString m_gemBalanceText;

    [SerializeField]
    private LocalizedString m_gripTokenBalanceText;

    [SerializeField]
    private LocalizedString m_suspensionTokenBalacneText;

    [SerializeField]
    private LocalizedString m_handlingTokenBalanceText;

    [SerializeField]
    private LocalizedString m_engineTokenBalanceText;

    [SerializeField]
    private LocalizedString m_playerLevelText;

    [SerializeField]
    private LocalizedString m_itemsUnlockedText;

    /// <summary>
    /// Taken from ServiceLocator in Awake, so these services must already be registered by then.
    /// </summary>
    private GameConfigService m_gameConfigService = null;

    private GameBalanceService m_gameBalanceService = null;

    private GameStateMachine m_gameStateMachine = null;

    /// <summary>
    /// Raised after either choice button has closed the screen and run its resolve action.
    /// </summary>
    public event UnityAction DataSelectionResolved;

    /// <summary>
    /// Pending screen load, armed by OnArgoDataConflict and consumed by CheckDataConflict.
    /// </summary>
    private UnityAction OnLoadDataConflict = null;

    /// <summary>
    /// Does nothing when no conflict is pending. Clearing after the invoke means each sync
    /// notification shows the screen at most once.
    /// </summary>
    public void CheckDataConflict()
    {
        if (OnLoadDataConflict != null)
        {
            OnLoadDataConflict.Invoke();
            OnLoadDataConflict = null;
        }
    }

    void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();

        // The callback only arms the pending load; nothing is shown until CheckDataConflict runs.
        ArgoManager.RegisterOnUserSyncRequiredCallback(OnArgoDataConflict);
    }

    private void OnArgoDataConflict()
    {
        // Clearing before += means repeated notifications leave one pending load rather than a
        // chain of them.
        OnLoadDataConflict = null;
        OnLoadDataConflict += LoadDataConflictScreen;
    }

    private void LoadDataConflictScreen()
    {
        GameData cloudData = ArgoManager.Instance.CloudUser.gameData;

        // A cloud user with no game data is compared as an empty item set and a new player.
        if (cloudData == null)
        {
            cloudData = new GameData();
            cloudData.UserItemsData = new UserItemsData();
            cloudData.GamePlayerData = new GamePlayerData();
        }

        UserItemsData cloudItemsData = cloudData.UserItemsData;
        // The items data is initialised with the static item data before any quantity query,
        // including on the freshly created empty path.
        cloudItemsData.Init(m_gameConfigService.GameItemConfig.StaticItemData);

        // The list order sets the on-screen row order. Each entry puts the local value in
        // m_deviceValue and the cloud value in m_cloudValue to match the colouring rule.
        List<DataConflictInfo> dataConflictInfo = new List<DataConflictInfo>()
        {
            new DataConflictInfo()
            {
                m_title = m_coinBalanceText.ToString(),
                m_deviceValue = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<GoldConsumable>(),
                m_cloudValue = cloudItemsData.GetItemQuantity<GoldConsumable>()
            },
            new DataConflictInfo()
            {
                m_title = m_gemBalanceText.ToString(),
                m_deviceValue = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<GemConsumable>(),
                m_cloudValue = cloudItemsData.GetItemQuantity<GemConsumable>()
            },
            new DataConflictInfo()
            {
                m_title = m_playerLevelText.ToString(),
                m_deviceValue = GetCurrentLevel(),
                m_cloudValue = cloudData.GamePlayerData.PlayerLevel
            },
            new DataConflictInfo()
            {
                m_title = m_itemsUnlockedText.ToString(),
                m_deviceValue = GetTotalNumberItemsUnlocked(),
                m_cloudValue = GetTotalNumberItemsUnlocked(cloudItemsData)
            }
        };

        // The device button resolves to local data and the cloud button to cloud data. Both save
        // times are formatted with the current culture.
        DataConflictManager.Instance.LoadDataConflictScreen(
            dataConflictInfo,
            ArgoManager.Instance.ResolveConflictToLocal,
            ArgoManager.Instance.ResolveConflictToCloud,
            ArgoManager.Instance.LastLocalDataSavedToArgoTime.ToString(CultureInfo.CurrentCulture),
            ArgoManager.Instance.LastCloudDataSaveTime.ToString(CultureInfo.CurrentCulture),
            OnDataSelectionResolved);
    }

    private void OnDataSelectionResolved()
    {
        if (DataSelectionResolved != null)
        {
            DataSelectionResolved.Invoke();
        }
    }

    /// <summary>
    /// Sums local owned counts over twelve cosmetic types: common, rare and epic, each with skin,
    /// topper, trail and wheel. It must list the same types as the cloud overload so the two totals
    /// are comparable.
    /// </summary>
    private int GetTotalNumberItemsUnlocked()
    {
        int totalItemsUnlocked = 0;

        totalItemsUnlocked += m_gameConfigService.GameItemConfig.GetNumNonConsumableOwned<CommonSkinNonConsumable>();
        totalItemsUnlocked += m_gameConfigService.GameItemConfig.GetNumNonConsumableOwned<CommonTopperNonConsumable>();
        totalItemsUnlocked += m_gameConfigService.GameItemConfig.GetNumNonConsumableOwned<CommonTrailNonConsumable>();
        totalItemsUnlocked += m_gameConfigService.GameItemConfig.GetNumNonConsumableOwned<CommonWheelNonConsumable>();
        totalItemsUnlocked += m_gameConfigService.GameItemConfig.GetNumNonConsumableOwned<RareSkinNonConsumable>();
        totalItemsUnlocked += m_gameConfigService.GameItemConfig.GetNumNonConsumableOwned<RareTopperNonConsumable>();
        totalItemsUnlocked += m_gameConfigService.GameItemConfig.GetNumNonConsumableOwned<RareTrailNonConsumable>();
        totalItemsUnlocked += m_gameConfigService.GameItemConfig.GetNumNonConsumableOwned<RareWheelNonConsumable>();
        totalItemsUnlocked += m_gameConfigService.GameItemConfig.GetNumNonConsumableOwned<EpicSkinNonConsumable>();
        totalItemsUnlocked += m_gameConfigService.GameItemConfig.GetNumNonConsumableOwned<EpicTopperNonConsumable>();
        totalItemsUnlocked += m_gameConfigService.GameItemConfig.GetNumNonConsumableOwned<EpicTrailNonConsumable>();
        totalItemsUnlocked += m_gameConfigService.GameItemConfig.GetNumNonConsumableOwned<EpicWheelNonConsumable>();

        return totalItemsUnlocked;
    }

    /// <summary>
    /// Counts the owned lists in the cloud items data over the same twelve types as the local
    /// overload.
    /// </summary>
    private int GetTotalNumberItemsUnlocked(UserItemsData a_cloudItemsData)
    {
        int totalItemsUnlocked = 0;

        totalItemsUnlocked += a_cloudItemsData.GetItemsOwned<CommonSkinNonConsumable>().Count;
        totalItemsUnlocked += a_cloudItemsData.GetItemsOwned<CommonTopperNonConsumable>().Count;
        totalItemsUnlocked += a_cloudItemsData.GetItemsOwned<CommonTrailNonConsumable>().Count;
        totalItemsUnlocked += a_cloudItemsData.GetItemsOwned<CommonWheelNonConsumable>().Count;
        totalItemsUnlocked += a_cloudItemsData.GetItemsOwned<RareSkinNonConsumable>().Count;
        totalItemsUnlocked += a_cloudItemsData.GetItemsOwned<RareTopperNonConsumable>().Count;
        totalItemsUnlocked += a_cloudItemsData.GetItemsOwned<RareTrailNonConsumable>().Count;
        totalItemsUnlocked += a_cloudItemsData.GetItemsOwned<RareWheelNonConsumable>().Count;
        totalItemsUnlocked += a_cloudItemsData.GetItemsOwned<EpicSkinNonConsumable>().Count;
        totalItemsUnlocked += a_cloudItemsData.GetItemsOwned<EpicTopperNonConsumable>().Count;
        totalItemsUnlocked += a_cloudItemsData.GetItemsOwned<EpicTrailNonConsumable>().Count;
        totalItemsUnlocked += a_cloudItemsData.GetItemsOwned<EpicWheelNonConsumable>().Count;

        return totalItemsUnlocked;
    }

    /// <summary>
    /// Looks up GamePlayerService on each call instead of caching it in Awake.
    /// </summary>
    private int GetCurrentLevel()
    {
        GamePlayerService gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        return gamePlayerService.GetPlayerLevel();
    }
}
