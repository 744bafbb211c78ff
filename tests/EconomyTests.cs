using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PriraRen.Skeleton;
using PriraRen.Skeleton.Analytics.Managers;
using PriraRen.Skeleton.Scores.Managers;
using PriraRen.Skeleton.Scores.Providers;
using Xunit;
using Property = AnalyticsHelper.BeanUserProperty;

/// <summary>
/// Economy: the debug panel's awards and tools, the analytics user properties and the purchase records.
/// </summary>
public class EconomyTests : GameTest
{
    private static SROptions Panel
    {
        get { return SROptions.Current; }
    }

    private static string LastEvent(params string[] a_keys)
    {
        KeyValuePair<string, Dictionary<string, object>> loggedEvent = AnalyticsManager.Instance.LoggedEvents.Last();
        return string.Join(" ", a_keys.Select(t => loggedEvent.Value[t]).Prepend(loggedEvent.Key));
    }

    private static IReadOnlyList<string> AdCalls
    {
        get { return AdManager.Instance.RecordedCalls; }
    }

    private static string Properties(params Property[] a_properties)
    {
        return string.Join(" ", a_properties.Select(t => AnalyticsManager.Instance.UserProperties[t.ToString().ToLower()]));
    }

    private static IEnumerable<string> OwnedCosmetics()
    {
        return Items.StaticItemData.Where(t => t is ICosmeticItem && Items.IsItemOwned(t.ID)).Select(t => t.ID).OrderBy(t => t);
    }

    private static void Buy(string a_itemId, bool a_isPaid = false)
    {
        IAPManager.Instance.SetNextPurchaseResult(a_isPaid);
        Items.PurchaseItem(Items.GetItemData(a_itemId), null, 1, false, false, false);
    }

    private static string Log(Action a_action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            a_action();
        }
        finally
        {
            Console.SetOut(console);
        }

        return log.ToString();
    }

    private static List<string> Changes(Action a_action)
    {
        List<string> changed = new List<string>();
        SROptionsPropertyChanged onChanged = (a_sender, a_name) => changed.Add(a_name);
        Panel.PropertyChanged += onChanged;
        a_action();
        Panel.PropertyChanged -= onChanged;
        return changed;
    }

    private static UserPropertyEventHelper CreateHelper(GameState a_state)
    {
        GameStateMachine stateMachine = Create<GameStateMachine>();
        stateMachine.ChangeState(a_state);
        UserPropertyEventHelper helper = Create<UserPropertyEventHelper>();
        helper.GameStateMachine = stateMachine;
        Frames(1);
        return helper;
    }

    [Fact]
    public void DebugPanelAwardsReachTheWallet()
    {
        StartGame();
        Panel.Award1000Coins();
        Panel.Award5000Coins();
        Panel.Award5Gems();
        Panel.Award20Gems();
        Panel.Award1EngineUpgradeToken();
        Panel.Award5GripUpgradeToken();
        Panel.Award1SuspensionUpgradeToken();
        Panel.Award5SuspensionUpgradeToken();
        Panel.Award5HandlingUpgradeToken();
        Panel.Award1BoosterToken();
        Assert.Equal(new[] { 6000, 105, 1, 5, 6, 5, 4 }, new[] { "Gold", "Gem", "TokenEngine", "TokenGrip", "TokenSuspension", "TokenHandling",
            "BoosterToken" }.Select(t => Items.GetData().GetItemQuantity(t + "Consumable")));

        Panel.AwardAllWheels();
        Panel.AwardAllRareCosmetics();
        Assert.Equal(new[] { "skin_rare", "topper_rare", "trail_rare", "wheel_common", "wheel_epic", "wheel_rare" }, OwnedCosmetics());
        Panel.AwardCosmetics();
        Assert.Equal(12, OwnedCosmetics().Count());
        Assert.False(Items.IsItemOwned("remove_ads"));
    }

    [Fact]
    public void DebugPanelAdvertsAndSegmentationReachTheAdNetwork()
    {
        StartGame();
        Assert.Equal(AppConfigManager.GlobalAppSettingsInstance.fyber.m_androidFyberAppID, Panel.PlacementID);
        Panel.RequestBannerAd();
        Panel.ShowRewardedVideo();
        Assert.Equal(new[] { "RequestBannerAd(" + Panel.PlacementID + ", BANNER (320x50))", "StartRewardedVideoAd()" }, AdCalls.TakeLast(2));

        int calls = AdCalls.Count;
        List<string> changed = Changes(() =>
        {
            Panel.SetUserAge = 33;
            Panel.SetUsersConnectionType = SROptions.UserConnectionType.three_g;
            Panel.UserInterest = string.Empty;
            Panel.AddUserInterest();
            Panel.UserInterest = "cars";
            Panel.AddUserInterest();
            Panel.UserInterest = "music";
            Panel.AddUserInterest();
            Panel.SetCustomValueKey = "tier";
            Panel.SubmitCustomSegmentValue();
        });
        Assert.Equal(calls, AdCalls.Count);
        Assert.Equal(new[] { "UserInterests", "UserInterest", "UserInterests", "UserInterest" }, changed);
        Assert.Equal("cars, music", Panel.UserInterests);

        Panel.UserIAPActivity = true;
        Assert.Equal("SetUserIapActivity(True)", AdCalls.Last());
        changed = Changes(() =>
        {
            Panel.SubmitUserAge();
            Panel.SubmitUserConnection();
            Panel.SubmitUserInterests();
            Panel.SetCustomValueData = "gold";
            Panel.SubmitCustomSegmentValue();
        });
        Assert.Equal(new[] { "SetUserAge(33)", "SetUserConnectionType(ReachableViaCarrierDataNetwork)", "SetUserInterests(cars, music)",
            "SetCustomUserSegmentationValue(tier, gold)" }, AdCalls.Skip(calls + 1));
        Assert.Equal(new[] { "SetCustomValueKey", "SetCustomValueData" }, changed);
        Assert.Equal(string.Empty, Panel.SetCustomValueKey + Panel.SetCustomValueData);
        Assert.Matches(@"age=33 connection=ReachableViaCarrierDataNetwork interests=\[cars, music\] iapActivity=True .* tier=gold",
            Log(Panel.LogUserSummary));

        Panel.ClearAllUserInterests();
        Assert.Equal("SetUserInterests()", AdCalls.Last());
        Assert.Equal(string.Empty, Panel.UserInterests);
    }

    [Fact]
    public void DebugPanelAnalyticsScoreAndRemoteConfigTools()
    {
        StartGame();
        Panel.SetTestUserProperty();
        Assert.Equal("Tested", AnalyticsManager.Instance.UserProperties["Test"]);
        Panel.LogCustomEvent();
        Assert.Equal("progress 0.4", LastEvent("ProgressAmount"));
        Panel.LogPredefined();
        Assert.Equal("level_up 14", LastEvent("ParameterLevel"));

        string leaderboards = Path.Combine(m_dataFolder, "argo_leaderboards.json");
        File.WriteAllText(leaderboards, "{\"WEEKLY\": []}");
        Panel.TestScore = 4321;
        Panel.PostTestScore();
        Assert.Equal(4321, ScoreManager.Instance.GetProvider<NativeScoreProvider>().PostedScores.Last());
        Assert.Contains("4321", File.ReadAllText(leaderboards));

        string remoteConfig = Path.Combine(m_dataFolder, "remote_config.json");
        File.WriteAllText(remoteConfig, "{\"speed\": 2.5, \"name\": \"truck\"}");
        ArraySelection selection = Panel.RemoteConfigChooseKey;
        selection.index = 1;
        Assert.Equal(new[] { "RemoteConfigTestGetValue" }, Changes(() => Panel.RemoteConfigChooseKey = selection));
        Assert.Equal(new[] { "speed", "name" }, selection.array);
        Assert.Equal("truck", Panel.RemoteConfigTestGetValue);
        Assert.Equal("Success/FETCHED", Panel.RemoteConfigGetState);

        File.Delete(remoteConfig);
        Assert.Empty(Panel.RemoteConfigChooseKey.array);
        Assert.Equal("Failure/DEFAULTS", Panel.RemoteConfigGetState);
    }

    [Fact]
    public void UserPropertiesCountAndSurviveARestart()
    {
        StartGame();
        UserPropertyEventHelper helper = CreateHelper(GameState.MENU_SHOP);
        helper.OnAdCompleted(IxvoVia.Adverts.AdvertTypeEnum.INTERSTITIAL);
        helper.OnAdCompleted(IxvoVia.Adverts.AdvertTypeEnum.INTERSTITIAL);
        helper.OnAdCompleted(IxvoVia.Adverts.AdvertTypeEnum.REWARDED_VIDEO);
        helper.OnLootBoxOpened();
        helper.OnRequestAttempt();
        Buy("gems_small");
        Buy("gems_small", true);
        Assert.Equal("2 1 1 1 " + 0.99f + " 100", Properties(Property.INT_ADS_COMPLETED, Property.REWARDED_ADS_COMPLETED,
            Property.REQUEST_ATTEMPTS_COUNT, Property.IAP_COUNT, Property.USD_SPENT, Property.CURRENT_GEMS));
        Assert.Equal("earn_virtual_currency menu_shop 100", LastEvent("currency_origin", "value"));

        Buy("coins_small");
        AppMain.CurrentTransactionManager.SpendAmountOfItem<GemConsumable>(5, Origin.PURCHASE_BOOSTER);
        Assert.Equal("15 85 1000", Properties(Property.GEMS_SPENT_COUNT, Property.CURRENT_GEMS, Property.CURRENT_COINS));
        Assert.Equal("spend_virtual_currency GemConsumable:purchase_booster 5", LastEvent("item_name", "value"));

        StartGame();
        helper = CreateHelper(GameState.MENU_SHOP);
        helper.OnLootBoxOpened();
        helper.OnAdCompleted(IxvoVia.Adverts.AdvertTypeEnum.INTERSTITIAL);
        Buy("remove_ads", true);
        Assert.Equal("2 3 2 " + (0.99f + 2.99f),
            Properties(Property.TOTAL_LOOTBOXES_OPENED, Property.INT_ADS_COMPLETED, Property.IAP_COUNT, Property.USD_SPENT));
    }

    [Fact]
    public void CosmeticTotalAndEarnOriginsFollowTheGameState()
    {
        StartGame();
        CreateHelper(GameState.VIP);
        RewardConsumable bundle = (RewardConsumable)Items.GetItemData("loot_reward_bundle");
        bundle.AddBundledItems(new List<GCGameItemBase> { Items.GetItemData("skin_rare"), Items.GetItemData("topper_epic") });
        bundle.Origin = "free_box";
        Items.PurchaseItem(bundle, null, 1, true, false, false);
        Assert.Equal("2", Properties(Property.TOTAL_COSMETICS_UNLOCKED));
        Assert.Equal("earn_non_consumable EpicTopperNonConsumable vip RewardConsumable free_box",
            LastEvent("item_type", "non_consumable_origin", "cosmetic_origin"));

        StartGame();
        Create<UserPropertyEventHelper>();
        Frames(1);
        Panel.Award1EngineUpgradeToken();
        Assert.Equal("earn_virtual_currency Null State-Restore Purchase", LastEvent("currency_origin"));
        Assert.Equal("1", Properties(Property.ENGINE_LEVEL));
    }

    [Fact]
    public void PurchaseRecordsKeepOnlyTheItemsTheyMayHold()
    {
        StartGame();
        RewardConsumable bundle = (RewardConsumable)Items.GetItemData("powerup_reward_bundle");
        bundle.AddBundledItems(new List<GCGameItemBase> { Items.GetItemData("gems_50") });
        bundle.Origin = "booster";
        bundle.AddBundledItems(new List<GCGameItemBase> { Items.GetItemData("powerup_turbo_boost"), Items.GetItemData("xp") });
        Assert.Equal(new[] { "powerup_turbo_boost", "xp" }, bundle.BundleItemsData.Select(t => t.ItemID));
        Assert.Equal(string.Empty, bundle.Origin);

        GCGameItemBase[] items = { Items.GetItemData("remove_ads"), Items.GetItemData("gems_small"), Items.GetItemData("skin_common") };
        RestoredPurchaseItem restored = null;
        StoreIAPRequestItem request = null;
        string restoreLog = Log(() => restored = new RestoredPurchaseItem("restore", items));
        string requestLog = Log(() => request = new StoreIAPRequestItem("request", items));
        Assert.Equal(new[] { "remove_ads" }, restored.BundleItemsData.Select(t => t.ItemID));
        Assert.Equal(new[] { "remove_ads", "gems_small" }, request.BundleItemsData.Select(t => t.ItemID));
        Assert.Equal(2, restoreLog.Split("Warning: Attempting to restore").Length - 1);
        Assert.Contains("Warning: Attempting a Store IAP Request on an item which isn't an IAP. Common Skin skin_common", requestLog);

        Items.PurchaseItem(restored, null, 1, true, false, false);
        Assert.True(Items.IsItemOwned("remove_ads"));
    }
}
