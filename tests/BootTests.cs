using System;
using System.IO;
using DalmeTor.StartUp;
using UnityEngine;
using Xunit;

/// <summary>
/// The game starts through GameBoot, and the item rules everything else rests on.
/// </summary>
public class BootTests : GameTest
{
    [Fact]
    public void StartupFinishesAndAGoldAwardSurvivesARestart()
    {
        GCStartUpManager startUpManager = StartGame();

        Assert.True(startUpManager.StartupFinished);
        Assert.Same(UnityEngine.Object.FindObjectOfType<TransactionManager>(), AppMain.CurrentTransactionManager);

        AppMain.CurrentTransactionManager.GiveGold(1000);
        Assert.Equal(1000, Items.GetNumConsumableOwned<GoldConsumable>());

        Assert.True(StartGame().StartupFinished);
        Assert.Equal(1000, Items.GetNumConsumableOwned<GoldConsumable>());
    }

    [Fact]
    public void SpendIsRefusedWhenShortAndASpendIsSavedAtTheEndOfTheFrame()
    {
        StartGame();
        AppMain.CurrentTransactionManager.GiveGems(4);

        Assert.False(AppMain.CurrentTransactionManager.SpendAmountOfItem<GemConsumable>(5, Origin.REFRESH_ORDER, true));
        Assert.Equal(4, Items.GetNumConsumableOwned<GemConsumable>());
        Assert.True(AppMain.CurrentTransactionManager.SpendAmountOfItem<GemConsumable>(3, Origin.PURCHASE_BOOSTER));
        EngineLoop.AdvanceFrame(1f / 60f);

        StartGame();
        Assert.Equal(1, Items.GetNumConsumableOwned<GemConsumable>());
    }

    [Fact]
    public void SoftCurrencyPurchasePaysTheCostOrGrantsNothing()
    {
        StartGame();
        GCGameItemBase coins = Items.GetItemData("coins_small");

        Items.PurchaseItem(coins, null, 1, false, false, false);
        Assert.Equal(0, Items.GetNumConsumableOwned<GoldConsumable>());

        AppMain.CurrentTransactionManager.GiveGems(coins.SoftCurrencyCost[0]);
        Items.PurchaseItem(coins, null, 1, false, false, false);
        Assert.Equal(((GCConsumableGameItem)coins).Value, Items.GetNumConsumableOwned<GoldConsumable>());
        Assert.Equal(0, Items.GetNumConsumableOwned<GemConsumable>());
    }

    [Fact]
    public void BundlePurchaseGrantsEachBundledItem()
    {
        StartGame();
        RewardConsumable bundle = (RewardConsumable)Items.GetItemData("loot_reward_bundle");
        bundle.AddBundledItems(new System.Collections.Generic.List<GCGameItemBase> { Items.GetItemData("skin_rare"), Items.GetItemData("gems_50") });

        Items.PurchaseItem(bundle, null, 1, true, false, false);

        Assert.True(Items.IsItemOwned("skin_rare"));
        Assert.Equal(50, Items.GetNumConsumableOwned<GemConsumable>());
    }

    [Fact]
    public void HardCurrencyPurchaseIsUnpaidByDefault()
    {
        StartGame();
        GCNonConsumableGameItem removeAds = (GCNonConsumableGameItem)Items.GetItemData("remove_ads");

        Items.PurchaseNonConsumableItem(removeAds, null, false, false);
        EngineLoop.AdvanceFrame(1f / 60f);

        Assert.False(Items.IsItemOwned(removeAds));
    }
}
