/*
 * Assembles one UpgradeUIDataItem describing the player's next level-up. It compares tokens and
 * gold owned with the reward's costs and adds the gem reward, reward item, sprites and button
 * texts. Reward data comes from LevelupRewardData for PlayerLevel + 1, and UpgradeManager decides
 * whether the upgrade is ready, which selects the text pair. GemLevelReward is handled specially:
 * its gem count is formatted into the texts and ExtraGemAmount is zeroed.
 */
using I2.Loc;
using UnityEngine;

public class UpgradeUIItemBuilder : MonoBehaviour
{
    [SerializeField]
    LocalizedString m_unlocksAtText = null;
    [SerializeField]
    LocalizedString m_levelUpNowText = null;

    /// <summary>
    /// Sprite names for the toolbox and paintbox buttons, looked up in the DynamicSpriteRepository.
    /// </summary>
    private string m_lootToolsSpriteName = "loot_tools_open";
    private string m_lootPaintSpriteName = "loot_paint_open";

    public UpgradeUIDataItem GetUpgradeItems(UpgradeManager a_upgradeManager, LevelupRewardData a_levelupRewardData, LocalisationData a_localisationData, GamePlayerService a_gamePlayerService, GameConfigService a_gameConfigService, AssetBundleManagement.AssetVendor a_assetVendor, SpriteRepositoryController a_spriteRepositoryController)
    {
        UpgradeUIDataItem upgradeUIDataItem = new UpgradeUIDataItem();

        upgradeUIDataItem.TokensOwned = a_upgradeManager.GetTokensOwned();

        // Example: at PlayerLevel 4 the reward for level 5 is read, and UnlockLevel is set to 5.
        int nextLevel = a_gamePlayerService.Data.PlayerLevel + 1;
        AbstractLevelReward nextLevelReward = a_levelupRewardData.GetLevelReward(nextLevel);
        int tokenCostPerType = nextLevelReward.TokenCostPerType;
        DefaultIncrementalLevelReward defaultIncrementalLevelReward = nextLevelReward as DefaultIncrementalLevelReward;
        int goldOwned = a_gameConfigService.GameItemConfig.GetNumConsumableOwned<GoldConsumable>();
        upgradeUIDataItem.TokenCostPerType = tokenCostPerType;
        upgradeUIDataItem.LevelUpGemReward = nextLevelReward.GemReward;
        // Only a DefaultIncrementalLevelReward carries a reward item; other reward types leave it
        // null.
        upgradeUIDataItem.LevelUpRewardItem = defaultIncrementalLevelReward != null ? defaultIncrementalLevelReward.GameItemReference : null;
        upgradeUIDataItem.GoldOwned = goldOwned;
        upgradeUIDataItem.GoldCost = nextLevelReward.CoinCost;
        upgradeUIDataItem.UnlockLevel = nextLevel;
        upgradeUIDataItem.IsUpgradeReady = a_upgradeManager.IsUpgradeReady(nextLevelReward);

        upgradeUIDataItem.ButtonSprite = a_assetVendor.Get<Sprite>(nextLevelReward.ButtonSpriteName);
        string lootItemsMechanicsToolboxPrefabsStringGuid = a_gameConfigService.GameConfig.LootTypeItems.MechanicsToolbox.m_itemID;
        GCConsumableGameItem mechanicsToolboxItem = (GCConsumableGameItem)a_gameConfigService.GameItemConfig.GetItemData(lootItemsMechanicsToolboxPrefabsStringGuid);
        // LootGemCost is the first soft-currency cost of the mechanics toolbox item; the cast
        // throws if that item is not a GCConsumableGameItem.
        upgradeUIDataItem.LootGemCost = mechanicsToolboxItem.SoftCurrencyCost[0];

        upgradeUIDataItem.ExtraGemAmount = nextLevelReward.GemReward;
        // The check is on the exact type, so a subclass of GemLevelReward keeps its GemReward as
        // ExtraGemAmount.
        if (nextLevelReward.GetType() == typeof(GemLevelReward))
        {
            upgradeUIDataItem.ExtraGemAmount = 0;
        }

        // When ready, the reward's UnlockedText goes on top and the level-up-now text below.
        // Otherwise the unlocks-at text goes on top and the reward's UnlocksAtText below. For
        // GemLevelReward the reward text is formatted with GemReward, e.g. "{0} gems" with 50
        // gives "50 gems".
        if (upgradeUIDataItem.IsUpgradeReady)
        {
            if (nextLevelReward.GetType() == typeof(GemLevelReward))
            {
                upgradeUIDataItem.TopButtonText = string.Format(nextLevelReward.UnlockedText, nextLevelReward.GemReward);
            }
            else
            {
                upgradeUIDataItem.TopButtonText = nextLevelReward.UnlockedText;
            }
            upgradeUIDataItem.BottomButtonText = m_levelUpNowText;
        }
        else
        {
            upgradeUIDataItem.TopButtonText = m_unlocksAtText;
            if (nextLevelReward.GetType() == typeof(GemLevelReward))
            {
                upgradeUIDataItem.BottomButtonText = string.Format(nextLevelReward.UnlocksAtText, nextLevelReward.GemReward);
            }
            else
            {
                upgradeUIDataItem.BottomButtonText = nextLevelReward.UnlocksAtText;
            }
        }

        upgradeUIDataItem.ToolboxButtonSprite = a_spriteRepositoryController.GetSprite<DynamicSpriteRepository>(m_lootToolsSpriteName);
        upgradeUIDataItem.PaintboxButtonSprite = a_spriteRepositoryController.GetSprite<DynamicSpriteRepository>(m_lootPaintSpriteName);

        return upgradeUIDataItem;
    }
}
