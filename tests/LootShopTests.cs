/*
 * Covers loot-box rolls and purchases, the lost-package challenge and the shop UI builders, using
 * game data loaded after StartGame. Own grants an item through Items.PurchaseItem, and Balance
 * exposes the live balance data so a test can force the spawn chance. LostPackages builds a
 * running LostPackageManager with one spawn point. LootTables rebuilds the loot-table asset from
 * Data/loot_boxes.json and the table files it names, and SpriteController serves sprites from an
 * asset bundle written to m_dataFolder. Because rolls are random, assertions check patterns, sets
 * and ranges wherever the outcome is not forced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AssetBundleManagement;
using Newtonsoft.Json.Linq;
using PriraRen.Skeleton.Analytics.Managers;
using PriraRen.Skeleton.Purchasing;
using PriraRen.Skeleton.Services;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Loot boxes, the lost-package challenge and the shop tabs.
/// </summary>
public class LootShopTests : GameTest
{
    [Fact]
    public void ToolboxRollsEachGroupBundlesTheRestAndUnlocksTheAdItem()
    {
        StartGame();
        LootBoxManager manager = Create<LootBoxManager>();
        LootTableDataAsset tables = LootTables();
        // Each box type maps to a game item ref; the toolbox's ID is "decorators_toolbox".
        Assert.Equal("decorators_toolbox", manager.GetGCGameItemRefByType(LootBoxType.DECORATORS_TOOLBOX).m_itemID);

        List<LootResult> results = manager.GetLootItems(LootBoxType.DECORATORS_TOOLBOX, tables, LoadAsset<LevelupRewardData>("levelup_rewards.json"));
        Assert.Equal(3, results.Count);
        // The first two rolls come from the common and rare decorator groups, and the third from
        // the consumable group.
        Assert.All(results.Take(2), a_result => Assert.Matches("^(skin|topper|trail|wheel)_(common|rare)$", a_result.Item.ID));
        Assert.Contains(results[2].Item.ID, new[] { "coins_small", "gems_50", "booster_token_3" });
        // Exactly one of the two decorator rolls carries the ad, and the consumable roll always
        // does.
        Assert.Single(results.Take(2), a_result => a_result.HasAd);
        Assert.True(results[2].HasAd);

        LootUIDataContainer container = manager.GetUIDataContainer(results, Create<LootUIItemBuilder>(), LootBoxType.DECORATORS_TOOLBOX, tables, SpriteController("loot_paint_closed", "loot_paint_open"));
        Assert.Equal(new[] { "loot_paint_closed", "loot_paint_open" }, new[] { container.ClosedBoxSprite.name, container.OpenBoxSprite.name });
        Assert.True(container.HasAd);
        // Decorators show an amount of 1; the consumable shows its own Value.
        Assert.Equal(new[] { 1, 1, ((GCConsumableGameItem)results[2].Item).Value }, container.DataItems.Select(a_item => a_item.Amount));

        GCGameItemBase kept = results.Single(a_result => !a_result.HasAd).Item;
        GCGameItemBase adItem = results.Take(2).Single(a_result => a_result.HasAd).Item;
        // Only rolls without the ad go into the bundle and get owned; the ad item waits for
        // UnlockItem.
        manager.BundleAndPurchaseItems(results, LootBoxType.DECORATORS_TOOLBOX);
        RewardConsumable bundle = Items.GetItem<RewardConsumable>("loot_reward_bundle");
        Assert.Equal("decorators_toolbox", bundle.Origin);
        Assert.Equal(new[] { kept.ID }, bundle.BundleItemsData.Select(a_data => a_data.ItemID));
        Assert.Equal(new[] { true, false }, new[] { Items.IsItemOwned(kept.ID), Items.IsItemOwned(adItem.ID) });

        manager.SetItemToUnlock(adItem);
        manager.UnlockItem();
        Assert.True(Items.IsItemOwned(adItem.ID));
        // Unlocking logs "lootbox_ad_unlock" with the unlocked item's ID under item_id.
        Assert.Equal("lootbox_ad_unlock", AnalyticsManager.Instance.LoggedEvents.Last().Key);
        Assert.Equal(adItem.ID, AnalyticsManager.Instance.LoggedEvents.Last().Value["item_id"]);
    }

    [Fact]
    public void EveryBoxTypeOpensAndGrantsItsRolls()
    {
        StartGame();
        LootBoxManager manager = Create<LootBoxManager>();
        LootTableDataAsset tables = LootTables();
        RewardConsumable bundle = Items.GetItem<RewardConsumable>("loot_reward_bundle");
        // On a fresh save no box type reports everything owned.
        Assert.All(Enum.GetValues<LootBoxType>(), a_type => Assert.False(manager.IsEverythingOwned(a_type, tables)));
        foreach (LootBoxType type in Enum.GetValues<LootBoxType>())
        {
            List<LootResult> results = manager.GetLootItems(type, tables, null);
            Assert.All(results, a_result => Assert.NotNull(a_result.Item));
            manager.BundleAndPurchaseItems(results, type);
            // For every type, the bundle holds exactly the non-ad rolls in roll order, and it is
            // never empty.
            Assert.Equal(results.Where(a_result => !a_result.HasAd).Select(a_result => a_result.Item.ID), bundle.BundleItemsData.Select(a_data => a_data.ItemID));
            Assert.NotEmpty(bundle.BundleItemsData);
        }
    }

    [Fact]
    public void RollsSkipOwnedAndRolledItemsAndRespectTheLevel()
    {
        StartGame();
        LootBoxManager manager = Create<LootBoxManager>();
        LootTableDataAsset tables = LootTables();
        // An unknown box type has no item ref and yields null.
        Assert.Null(manager.GetGCGameItemRefByType((LootBoxType)99));

        // FREE_BOX never offers an ad item.
        Assert.All(manager.GetLootItems(LootBoxType.FREE_BOX, tables, null), a_result => Assert.False(a_result.HasAd));
        Assert.False(manager.IsEverythingOwned(LootBoxType.TUTORIAL_BOX, tables));

        // Seven of the eight common and rare decorators are owned, leaving skin_rare as the only
        // new one.
        foreach (string id in new[] { "skin_common", "topper_common", "trail_common", "wheel_common", "topper_rare", "trail_rare", "wheel_rare" })
        {
            Own(id);
        }

        List<LootResult> results = manager.GetLootItems(LootBoxType.DECORATORS_TOOLBOX, tables, null);
        // The first roll must pick the one unowned decorator.
        Assert.Equal("skin_rare", results[0].Item.ID);
        // Nothing new is left for the second roll: an owned item of the level comes again.
        Assert.Matches("_(common|rare)$", results[1].Item.ID);
        // Three UI items, one per roll.
        Assert.Equal(3, manager.GetUIDataItems(results, Create<LootUIItemBuilder>()).Count);
        manager.BundleAndPurchaseItems(results, LootBoxType.DECORATORS_TOOLBOX);
        // Once the bundle is bought, TUTORIAL_BOX reports everything owned.
        Assert.True(manager.IsEverythingOwned(LootBoxType.TUTORIAL_BOX, tables));

        Player.Data.PlayerLevel = 3;
        results = manager.GetLootItems(LootBoxType.DECORATORS_TOOLBOX, tables, null);
        // At player level 3 the decorator rolls come from rare and epic, and the two picks differ.
        Assert.All(results.Take(2), a_result => Assert.Matches("_(rare|epic)$", a_result.Item.ID));
        Assert.NotSame(results[0].Item, results[1].Item);

        int logged = AnalyticsManager.Instance.LoggedEvents.Count;
        manager.UnlockItem();
        // UnlockItem with no item set logs nothing.
        Assert.Equal(logged, AnalyticsManager.Instance.LoggedEvents.Count);
    }

    [Fact]
    public void LostPackageIsCollectedClaimedAndUnlocksAfterTheCooldown()
    {
        StartGame();
        Own("lost_package_slot");
        // Four packages owned, so one more collection completes the challenge.
        Own("lost_package", 4);
        Balance.LostBoxChallengeSpawnChancePercentage = 1f;
        LostPackageManager manager = LostPackages();
        VehicleManager vehicle = Create<VehicleManager>();
        // Owning the slot with a spawn chance of 1 leaves the challenge UNLOCKED.
        Assert.Equal(LockState.UNLOCKED, manager.GetLockState());

        manager.SpawnLostPackage();
        LostPackage package = Object.FindObjectOfType<LostPackage>();
        // The package appears at the spawn point placed by LostPackages.
        Assert.Equal(new Vector3(3f, 1f, 0f), package.transform.position);
        vehicle.Gas();
        // Drives for up to 300 frames until the vehicle has collected the box.
        for (int i = 0; i < 300 && !manager.HasLostBox(); i++)
        {
            Frames(1);
        }

        Assert.False(package.gameObject.activeSelf);
        manager.ProcessDelivered();
        manager.ProcessDelivered();
        // 4 owned plus 1 collected = "5/5"; the second ProcessDelivered adds nothing more.
        Assert.Equal("5/5", manager.GetLostPackageWidgetText());
        Assert.Equal(LockState.AVAILABLE, manager.GetLockState());

        List<object> messages = new List<object>();
        MessageService messageService = ServiceLocator.GetService<MessageService>();
        messageService.Subscribe("UPDATE_LOST_BOX_TIME", a_data => messages.Add(a_data[0]));
        messageService.Subscribe("UPDATE_LOST_PACKAGE_UI", a_data => messages.Add("ui"));
        manager.ClaimChallenge(LockState.AVAILABLE);
        // Claiming uses up every lost package and locks the challenge.
        Assert.Equal(0, Items.GetNumConsumableOwned<LostPackageConsumable>());
        Assert.Equal((int)LockState.LOCKED, Player.Data.LostBoxChallengeState);

        Player.Data.LostBoxChallengeLockStartTime = DateTime.UtcNow.AddSeconds(-90).ToFileTimeUtc();
        Frames(2);
        // Locked 90 s ago, the countdown shows 3600 − 90 = 3510 s = 58:30, so the cooldown is one
        // hour.
        Assert.Equal(new object[] { "00:58:30" }, messages);
        Player.Data.LostBoxChallengeLockStartTime = DateTime.UtcNow.AddSeconds(-3600).ToFileTimeUtc();
        Frames(1);
        // Once the hour has passed, a zero time and a UI refresh are sent, and the state is
        // UNLOCKED again.
        Assert.Equal(new object[] { "00:58:30", "00:00:00", "ui" }, messages);
        Assert.Equal((int)LockState.UNLOCKED, Player.Data.LostBoxChallengeState);
        Assert.Equal(LockState.UNLOCKED, manager.GetLockState());
    }

    [Fact]
    public void LostPackageStateAndSpawnRules()
    {
        StartGame();
        LostPackageManager manager = LostPackages();
        Balance.LostBoxChallengeSpawnChancePercentage = 1f;
        Player.Data.LostBoxChallengeState = (int)LockState.LOCKED;
        // Without the slot item a LOCKED save reads as UNAVAILABLE.
        Assert.Equal(LockState.UNAVAILABLE, manager.GetLockState());
        Own("lost_package_slot");
        Assert.Equal(LockState.LOCKED, manager.GetLockState());

        // LOCKED: nothing shows, and the level's one roll is used up.
        manager.SpawnLostPackage();
        Player.Data.LostBoxChallengeState = (int)LockState.UNLOCKED;
        Assert.Equal(LockState.UNLOCKED, manager.GetLockState());
        manager.SpawnLostPackage();
        Assert.Null(Object.FindObjectOfType<LostPackage>());

        // Collecting: nothing is claimed; no spawn point or a failed roll uses the level up.
        manager.ClaimChallenge(LockState.UNLOCKED);
        Assert.Equal((int)LockState.UNLOCKED, Player.Data.LostBoxChallengeState);
        manager.Reset();
        manager.SpawnLostPackage();
        manager.Reset();
        // After Reset the spawn point is placed again; with chance 0 the roll fails, and the
        // second call with chance 1 shows nothing because the level's roll is already used.
        PlaceSpawnPoint();
        Balance.LostBoxChallengeSpawnChancePercentage = 0f;
        manager.SpawnLostPackage();
        Balance.LostBoxChallengeSpawnChancePercentage = 1f;
        manager.SpawnLostPackage();
        Assert.Null(Object.FindObjectOfType<LostPackage>());
        manager.ProcessDelivered();
        // Delivering with no package collected adds nothing.
        Assert.Equal(0, Items.GetNumConsumableOwned<LostPackageConsumable>());

        // AVAILABLE: no more packages show until the challenge is claimed.
        Own("lost_package", 5);
        // Five owned packages make the challenge AVAILABLE once the state is refreshed.
        manager.UpdateLockState();
        manager.Reset();
        PlaceSpawnPoint();
        manager.SpawnLostPackage();
        Assert.Null(Object.FindObjectOfType<LostPackage>());
    }

    [Fact]
    public void PackagesSpawnAboutOneLevelInFourWhileCollectingFromNone()
    {
        StartGame();
        Own("lost_package_slot");
        LostPackageManager manager = LostPackages();
        Balance.LostBoxChallengeSpawnChancePercentage = 0.25f;
        Assert.Equal(LockState.UNLOCKED, manager.GetLockState());
        int spawned = 0;
        for (int level = 0; level < 60; level++)
        {
            manager.Reset();
            PlaceSpawnPoint();
            manager.SpawnLostPackage();
            spawned += Object.FindObjectOfType<LostPackage>() != null ? 1 : 0;
        }

        // Sixty levels at a 25% chance give about 15 spawns; the 3 to 30 range allows for random
        // spread.
        Assert.InRange(spawned, 3, 30);
    }

    [Fact]
    public void ShopTabsShowPricesDiscountsContentsAndCosts()
    {
        StartGame();
        ShopData shopData = LoadAsset<ShopData>("shop_data.json");
        GameConfigService config = ServiceLocator.GetService<GameConfigService>();
        LocalisationData texts = ScriptableObject.CreateInstance<LocalisationData>();
        ShopUIItemBuilder builder = Create<ShopUIItemBuilder>();
        shopData.GameConfigManager = config;
        ((IAPConsumable)Items.GetItemData("vip_bundle")).m_discount = 0;

        List<ShopUIDataItem> offers = builder.GetOfferItems(shopData, config, texts);
        Assert.Equal(new[] { "$2.99", "$9.99", "$4.99" }, offers.Select(a_item => a_item.Cost));
        // A null Discount means no discount label for that offer.
        Assert.Equal(new[] { "60% OFF", "50% OFF", null }, offers.Select(a_item => a_item.Discount));
        Assert.Equal(new[] { 1000, 50, 3 }, new[] { offers[0].GoldAmount, offers[0].GemsAmount, offers[0].BoostersTokenAmount });
        Assert.Equal(new[] { 5, 5, 5, 5 }, new[] { offers[1].EngineTokenAmount, offers[1].GripTokenAmount, offers[1].SuspensionTokenAmount, offers[1].HandlingTokenAmount });

        Assert.Equal(new[] { "$2.99", "$7.99" }, builder.GetNonConsumableItems(shopData, config, texts).Select(a_item => a_item.Cost));
        Own("remove_ads");
        // Owning remove_ads leaves a single non-consumable, with its description.
        Assert.Equal("Unlocks the VIP rewards.", builder.GetNonConsumableItems(shopData, config, texts).Single().Description);

        List<ShopUIDataItem> gems = builder.GetGemItems(shopData, texts);
        Assert.Equal(new[] { "MOST POPULAR", "+10%", "$0.99", "100 Gems" }, new[] { gems[0].BannerTitle, gems[0].BannerValue, gems[0].Cost, gems[0].Description });
        Assert.Equal(new[] { "BEST VALUE", "550" }, new[] { gems[1].BannerTitle, gems[1].GemsAmount.ToString() });
        List<ShopUIDataItem> coins = builder.GetCoinItems(shopData, texts);
        // A coin item without a banner has an empty title, not null.
        Assert.Equal(new[] { "", "10", "1000 Coins" }, new[] { coins[0].BannerTitle, coins[0].Cost, coins[0].Description });

        // One loot entry is bought by watching an ad, and the other two cost 30.
        Assert.Equal(new[] { "WATCH AD", "30", "30" }, builder.GetLootItems(shopData, texts, LootTables()).Select(a_item => a_item.Cost));
    }

    private static void Own(string a_itemId, int a_quantity = 1)
    {
        // Goes through the normal purchase path, so ownership and consumable counts update as for
        // a real grant.
        Items.PurchaseItem(Items.GetItemData(a_itemId), null, a_quantity, true, true, false);
    }

    private static GameBalanceData Balance
    {
        // The live data object, so changes made through it apply to the managers under test.
        get { return ServiceLocator.GetService<GameBalanceService>().Data; }
    }

    private static void PlaceSpawnPoint()
    {
        Create<LostPackageSpawnPoint>(a_point => a_point.transform.position = new Vector3(3f, 1f, 0f));
    }

    // The lost-package manager, started, with a spawn point placed at x 3.
    private static LostPackageManager LostPackages()
    {
        GameObject prefab = new GameObject("LostPackage");
        prefab.SetActive(false);
        prefab.AddComponent<LostPackage>();
        LostPackageManager manager = Create<LostPackageManager>(a_manager =>
        {
            SetField(a_manager, "m_lostPackagePrefab", prefab);
            SetField(a_manager, "m_transactionManager", AppMain.CurrentTransactionManager);
        });
        // The spawn point is created after this frame, and SpawnLostPackage still finds it, as the
        // collection test shows.
        Frames(1);
        PlaceSpawnPoint();
        return manager;
    }

    // The loot tables asset as the scene holds it, from Data/loot_boxes.json and its tables.
    private static LootTableDataAsset LootTables()
    {
        string folder = Path.Combine(AppContext.BaseDirectory, "Data");
        LootTableDataAsset asset = ScriptableObject.CreateInstance<LootTableDataAsset>();
        // Each top-level property names a LootBoxType; Enum.Parse throws on a name that is not
        // one.
        foreach (JProperty box in JObject.Parse(File.ReadAllText(Path.Combine(folder, "loot_boxes.json"))).Properties())
        {
            asset.LootBoxTables[Enum.Parse<LootBoxType>(box.Name)] = new LootTableDataAsset.LootBoxTableData
            {
                HasAd = (bool)box.Value["HasAd"],
                LootBoxClosedSpriteName = (string)box.Value["LootBoxClosedSpriteName"],
                LootBoxOpenSpriteName = (string)box.Value["LootBoxOpenSpriteName"],
                LootBoxTableRolls = box.Value["LootBoxTableRolls"].Select(a_roll => new LootTableDataAsset.LootBoxTableRolls
                {
                    LootBoxTableJson = new TextAsset(File.ReadAllText(Path.Combine(folder, (string)a_roll["LootBoxTableJson"]))),
                    LootBoxRollAmount = (int)a_roll["LootBoxRollAmount"]
                }).ToList()
            };
        }

        return asset;
    }

    // A sprite controller whose DynamicSpriteRepository serves the named sprites from a loaded bundle.
    private SpriteRepositoryController SpriteController(params string[] a_spriteNames)
    {
        Directory.CreateDirectory(m_dataFolder);
        // One descriptor entry per sprite name, each typed Sprite with empty json, joined into the
        // bundle's asset list.
        string assets = string.Join(",", a_spriteNames.Select(a_name => "{\"name\":\"" + a_name + "\",\"type\":\"Sprite\",\"json\":\"\"}"));
        File.WriteAllText(Path.Combine(m_dataFolder, "lootsprites"), "{\"assets\":[" + assets + "]}");
        // Loads the written descriptor as a bundle and registers it with the AssetVendor; the
        // frame after it lets the load finish before the repository is built.
        Create<AssetWebLoaderModule>().LoadBundle(m_dataFolder, "lootsprites", "00000000000000000000000000000001", 0, ServiceLocator.GetService<AssetVendor>().AddAssetBundle);
        Frames(1);
        DynamicSpriteRepository repository = Create<DynamicSpriteRepository>();
        // The controller gets a single repository, the dynamic one that serves the bundle's
        // sprites.
        return Create<SpriteRepositoryController>(a_controller => SetField(a_controller, "m_spriteRepository", new List<AbstractSpriteRepository> { repository }));
    }
}
