/*
 * Builds and refreshes a scrolling VIP reward track. Populate walks the depot levels in ascending
 * order, groups each run of levels into a MapSection and instantiates one row prefab per level
 * under the scroll content, adding a splitter at depot levels. Row and depot displays are cached
 * in creation order. Repopulate later walks the same levels to refill those cached displays
 * instead of creating new ones, so it relies on Populate having run with the same level layout.
 * Claim presses from the displays are relayed through this panel's ClaimPressed event, and the
 * player's vehicle is parented to the row for the current level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VipPanelDisplay : MonoBehaviour
{
    [Header("VIP Reward Item Prefabs")]
    [SerializeField]
    private GameObject m_signpostPrefab;

    [SerializeField]
    private GameObject m_singleRewardItem;

    [SerializeField]
    private GameObject m_doubleRewardItem;

    [SerializeField]
    private GameObject m_splitterPrefab;

    [SerializeField]
    private GameObject m_homeButton;

    [SerializeField]
    private GameObject m_vipButton;

    [Header("Scroll Rect Content")]
    [SerializeField]
    private Transform m_content;

    [SerializeField]
    private GameObject m_playerVehicle;

    /// <summary>
    /// Row sizes that CreateRewardItem matches against to pick the single or double row prefab.
    /// </summary>
    private readonly int m_singleReward = 1;
    private readonly int m_doubleReward = 2;

    private int m_previousMapSectionIndex = -1;

    /// <summary>
    /// Populate appends to this list. A signpost is added only while the list is empty, so
    /// replacing it through the setter with a non-empty list means no signpost is created.
    /// </summary>
    private List<MapSection> m_mapSections = new List<MapSection>();
    public List<MapSection> MapSections { get { return m_mapSections; } set { m_mapSections = value; } }


    /// <summary>
    /// One entry per level row whose first display is a SingleRewardItemDisplay, in level order;
    /// RepositionCar and Repopulate index into it by level.
    /// </summary>
    private List<AbstractRewardItemDisplay[]> m_rewardItemDisplays = new List<AbstractRewardItemDisplay[]>();
    /// <summary>
    /// Depot displays in ascending depot-level order; Repopulate consumes them one per depot level.
    /// </summary>
    private List<AbstractRewardItemDisplay> m_depotItemDisplays = new List<AbstractRewardItemDisplay>();
    
    public event Action<VipRewardUIDataItem.RewardItem> ClaimPressed;
    public event Action VipPressed;
    public event Action HomePressed;

    /// <summary>
    /// The three item variables start null and are filled for each level inside CreateNewRewards; a
    /// previous depot level of 0 makes the first section start at level 1.
    /// </summary>
    public void Populate(VipRewardUIDataContainer a_vipRewardUIDataContainer)
    {
        SortedDictionary<int, VipRewardUIDataItem> depotDataList = a_vipRewardUIDataContainer.DepotRewards;
        int previousDepotLevel = 0;

        VipRewardUIDataItem freeItem =  null;
        VipRewardUIDataItem vipItem = null;
        VipRewardUIDataItem depotItem = null;

        CreateNewRewards(depotDataList, previousDepotLevel, a_vipRewardUIDataContainer, freeItem, vipItem, depotItem);

        RepositionCar(a_vipRewardUIDataContainer.CurrentLevel);
    }

    private void CreateNewRewards(SortedDictionary<int,VipRewardUIDataItem> a_depotData, int a_previousDepotLevel,
        VipRewardUIDataContainer a_vipRewardUIDataContainer, VipRewardUIDataItem a_freeItem, VipRewardUIDataItem a_vipItem, VipRewardUIDataItem a_depotItem)
    {
        // SortedDictionary enumerates keys in ascending order, so each section covers the levels
        // after the previous depot level up to and including this one; for keys 5 and 10, the
        // sections hold levels 1–5 and 6–10.
        foreach (KeyValuePair<int, VipRewardUIDataItem> kvp in a_depotData)
        {
            int depoLevel = kvp.Key;

            MapSection mapSection = new MapSection();
            

            if(MapSections.Count == 0)
            {
                CreateSignpost(mapSection);
            }
            m_mapSections.Add(mapSection);
            
            for (int i = a_previousDepotLevel + 1; i <= depoLevel; i++)
            {
                SetRewardUIItems(a_vipRewardUIDataContainer, i, ref a_freeItem, ref a_vipItem, ref a_depotItem);

                // Row size is the larger reward count of the free and VIP items, with a missing
                // item counting as one.
                int rewardAmount = GetRewardSize(a_freeItem, a_vipItem, a_depotItem);

                CreateRewardItem(a_freeItem, a_vipItem, a_depotItem, rewardAmount, i, mapSection, a_vipRewardUIDataContainer.CurrentLevel,
                    a_vipRewardUIDataContainer.IsVip);
            }

            a_previousDepotLevel = depoLevel;
        }
    }

    private void RepositionCar(int a_playerLevel)
    {
        int index = 0;
        // Clamping keeps a level above the row count on the last row; level N maps to row N-1, so
        // level 3 uses m_rewardItemDisplays[2][0].
        a_playerLevel = Mathf.Clamp(a_playerLevel, 0, m_rewardItemDisplays.Count);

        AbstractRewardItemDisplay displayItem = m_rewardItemDisplays[a_playerLevel - 1][index];
        m_playerVehicle.transform.SetParent(displayItem.PlayerCar.transform);
        m_playerVehicle.transform.localPosition = Vector2.zero;
    }

    /// <summary>
    /// a_mapSections is not read here; the refresh uses the displays cached by InstantiateReward.
    /// </summary>
    public void Repopulate(VipRewardUIDataContainer a_vipUiItemData, List<MapSection> a_mapSections)
    { 
        SortedDictionary<int, VipRewardUIDataItem> depotDataList = a_vipUiItemData.DepotRewards;
        
        int previousDepotLevel = 0;

        VipRewardUIDataItem freeItem = null;
        VipRewardUIDataItem vipItem = null;
        VipRewardUIDataItem depotItem = null;

        AbstractRewardItemDisplay displayItem = null;

        int mapSectionIndex = 0;
        int depotRewardIndex = 0;

        foreach (KeyValuePair<int, VipRewardUIDataItem> kvp in depotDataList)
        {
            int depoLevel = kvp.Key;

            for (int i = previousDepotLevel + 1; i <= depoLevel; i++)
            {
                SetRewardUIItems(a_vipUiItemData, i, ref freeItem, ref vipItem, ref depotItem);

                // At a depot level the next cached depot display is refilled; its counter advances
                // only here, which matches the order depot displays were cached.
                if(i == depoLevel)
                {
                    displayItem = m_depotItemDisplays[depotRewardIndex++].GetComponent<AbstractRewardItemDisplay>();
                    // Passing the display's own RewardItemIndex keeps the slot index it was given
                    // at creation.
                    displayItem.Populate(freeItem, vipItem, depotItem, i, a_vipUiItemData.CurrentLevel,
                                        a_vipUiItemData.IsVip, displayItem.RewardItemIndex);
                }

                // mapSectionIndex advances once per level, so it indexes level rows in
                // m_rewardItemDisplays, not MapSections.
                for (int j = 0; j < m_rewardItemDisplays[mapSectionIndex].Length; j++)
                {
                    displayItem = m_rewardItemDisplays[mapSectionIndex][j].GetComponent<AbstractRewardItemDisplay>();
                    displayItem.Populate(freeItem, vipItem, depotItem, i, a_vipUiItemData.CurrentLevel,
                        a_vipUiItemData.IsVip, displayItem.RewardItemIndex);
                }
                
                mapSectionIndex++;

                // Subscribes the display refilled last for this level; AddEventListener removes
                // before adding, so repeated calls don't stack handlers.
                AddEventListener(displayItem);
            }

            previousDepotLevel = depoLevel;
        }

        RepositionCar(a_vipUiItemData.CurrentLevel);
    }

    private void SetRewardUIItems(VipRewardUIDataContainer a_vipRewardUIDataContainer, int a_itemIndex,
        ref VipRewardUIDataItem a_freeItem, ref VipRewardUIDataItem a_vipItem, ref VipRewardUIDataItem a_depotItem)
    {
        // A level missing from a dictionary yields null, which GetRewardSize counts as one reward
        // and CreateRewardItem uses to skip the splitter.
        a_freeItem = a_vipRewardUIDataContainer.FreeRewards.ContainsKey(a_itemIndex) ? a_vipRewardUIDataContainer.FreeRewards[a_itemIndex] : null;
        a_vipItem = a_vipRewardUIDataContainer.VipRewards.ContainsKey(a_itemIndex) ? a_vipRewardUIDataContainer.VipRewards[a_itemIndex] : null;
        a_depotItem = a_vipRewardUIDataContainer.DepotRewards.ContainsKey(a_itemIndex) ? a_vipRewardUIDataContainer.DepotRewards[a_itemIndex] : null;
    }

    private void CreateSignpost(MapSection a_mapSection)
    {
        GameObject newSign = Instantiate(m_signpostPrefab, m_content);
        a_mapSection.Rewards.Add(newSign);
    }

    private int GetRewardSize(VipRewardUIDataItem a_freeItem, VipRewardUIDataItem a_vipItem, VipRewardUIDataItem a_depotItem)
    {
        // For a free item with 2 rewards and no VIP item, this gives Max(2, 1) = 2 and selects the
        // double row.
        int freeSize = a_freeItem != null ? a_freeItem.RewardItems.Count : m_singleReward;
        int vipSize = a_vipItem != null ? a_vipItem.RewardItems.Count : m_singleReward;

        return Math.Max(freeSize, vipSize);
    }

    private void CreateRewardItem(VipRewardUIDataItem a_freeItem, VipRewardUIDataItem a_vipItem,
        VipRewardUIDataItem a_depotItem, int a_rewardAmount, int a_itemIndex, MapSection a_mapSection, int a_currentLevel,
        bool a_isPlayerAVip)
    {
        // Sizes other than one or two create no row item; a splitter is still added at depot
        // levels.
        if (a_rewardAmount == m_singleReward)
        {
            InstantiateReward(m_singleRewardItem, a_freeItem, a_vipItem, a_depotItem, a_itemIndex, a_currentLevel, a_mapSection, a_isPlayerAVip);
        }
        else if (a_rewardAmount == m_doubleReward)
        {
            InstantiateReward(m_doubleRewardItem, a_freeItem, a_vipItem, a_depotItem, a_itemIndex, a_currentLevel, a_mapSection, a_isPlayerAVip);
        }

        if(a_depotItem != null)
        {
            InstantiateReward(m_splitterPrefab, a_freeItem, a_vipItem, a_depotItem, a_itemIndex, a_currentLevel, a_mapSection, a_isPlayerAVip);
        }            
    }

    private void InstantiateReward(GameObject a_rewardPrefab, VipRewardUIDataItem a_freeItem, VipRewardUIDataItem a_vipItem,
        VipRewardUIDataItem a_depotItem, int a_itemIndex, int a_currentLevel, MapSection a_mapSection, bool a_isPlayerAVip)
    {
        
        GameObject rewardItem = Instantiate(a_rewardPrefab, m_content);

        a_mapSection.Rewards.Add(rewardItem);

        // Each child display is populated with its position j as its slot index, for example 0 and
        // 1 in a double row.
        AbstractRewardItemDisplay[] rewardItemDisplays = rewardItem.GetComponentsInChildren<AbstractRewardItemDisplay>();

        for (int j = 0; j < rewardItemDisplays.Length; j++)
        {
            rewardItemDisplays[j].Populate(a_freeItem, a_vipItem, a_depotItem, a_itemIndex, a_currentLevel, a_isPlayerAVip, j);
            AddEventListener(rewardItemDisplays[j]);
        }

        // Only the first display's type decides caching: a depot display goes to
        // m_depotItemDisplays, a single display's whole array goes to m_rewardItemDisplays, and
        // any other type is not cached.
        if(a_depotItem != null && rewardItemDisplays[0].GetType() == typeof(DepotRewardItem))
        {            
            m_depotItemDisplays.Add(rewardItemDisplays[0]);
        }else if(rewardItemDisplays[0].GetType() == typeof(SingleRewardItemDisplay))
        {            
            m_rewardItemDisplays.Add(rewardItemDisplays);
        }
    }

    private void AddEventListener(AbstractRewardItemDisplay a_rewardItemDisplay)
    {
        // Removing before adding makes subscription idempotent, so repopulating the same display
        // doesn't call OnClaimPressed twice per press.
        a_rewardItemDisplay.ClaimPressed -= OnClaimPressed;
        a_rewardItemDisplay.ClaimPressed += OnClaimPressed;
    }

    public void ReorderButtons(bool a_vipOwned, bool a_fromLevelUp)
    {
        // The VIP button shows only for non-VIP players, and the home button only for VIP owners
        // arriving from a level-up.
        m_vipButton.SetActive(!a_vipOwned);
        m_homeButton.SetActive(a_vipOwned && a_fromLevelUp);
    }

    private void OnClaimPressed(VipRewardUIDataItem.RewardItem a_rewardItem)
    {
        if(ClaimPressed != null)
        {
            ClaimPressed(a_rewardItem);
        }
    }

    public void OnVipButtonPressed()
    {
        if(VipPressed != null)
        {
            VipPressed();
        }
    }

    public void OnHomeButtonPressed()
    {
        if(HomePressed != null)
        {
            HomePressed();
        }
    }
}
