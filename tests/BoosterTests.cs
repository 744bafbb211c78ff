/*
 * Exercises the booster code through the GameTest helpers, with a BoosterUILibrary of five sprites
 * so that assertions can index them by booster type. Outgoing messages are captured by subscribing
 * to the MessageService and keeping the last payload of each in m_sent, which the craft tests read
 * back. Token refill is driven by writing the player's start time a chosen span in the past. The
 * token manager's UI item is then read, and that read applies the refill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PriraRen.Skeleton.Analytics.Managers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Boosters: run tracking, the machine, the token refill and the level editor's buttons.
/// </summary>
public class BoosterTests : GameTest
{
    /// <summary>
    /// One refill period in FileTime units of 100 ns: 18,000,000,000 of them make 30 minutes, which
    /// matches the roughly 15 minutes left at half a period.
    /// </summary>
    private const long c_period = 18000000000;
    private const string c_craft = "CRAFT_POWER_UP_PURCHASE_REQUEST";

    /// <summary>
    /// Last payload of each subscribed message; a later send of the same message overwrites it.
    /// </summary>
    private readonly Dictionary<string, object[]> m_sent = new Dictionary<string, object[]>();
    /// <summary>
    /// Five sprites indexed by BoosterType's integer value, so tests compare against
    /// m_sprites[(int)type].
    /// </summary>
    private readonly List<Sprite> m_sprites = Enumerable.Range(0, 5).Select(i => Sprite.Create(null, new Rect(), Vector2.zero)).ToList();

    private static TransactionManager Wallet
    {
        get { return AppMain.CurrentTransactionManager; }
    }

    private BoosterUILibrary Library()
    {
        BoosterUILibrary library = ScriptableObject.CreateInstance<BoosterUILibrary>();
        SetField(library, "m_boosterSprites", m_sprites);
        return library;
    }

    /// <summary>
    /// Sets the player level before the manager is created and subscribes the four messages the
    /// booster code sends.
    /// </summary>
    private BoosterManager StartWithBoosterManager(int a_playerLevel)
    {
        StartGame();
        Player.Data.PlayerLevel = a_playerLevel;
        foreach (string message in new[] { c_craft, "PLAYER_HAS_INSUFFICIENT_GEMS", "WATCH_ADVERT_TO_GET_POWERUP", "SFX_PLAY_PURCHASE" })
        {
            ServiceLocator.GetService<MessageService>().Subscribe(message, a_data => m_sent[message] = a_data);
        }

        return Create<BoosterManager>(c =>
        {
            SetField(c, "m_boosterUILibrary", Library());
            SetField(c, "m_transactionManager", Wallet);
        });
    }

    private static LevelupRewardData Rewards()
    {
        return LoadAsset<LevelupRewardData>("levelup_rewards.json");
    }

    private static BoosterTokenManager TokenManager()
    {
        return Create<BoosterTokenManager>(c => SetField(c, "m_boosterTokenUIItemBuilder", UI<BoosterTokenUIItemBuilder>()));
    }

    private static T UI<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    [Fact]
    public void MachineItemsCraftingAndSavingActiveBoosters()
    {
        BoosterManager manager = StartWithBoosterManager(8);
        // One turbo boost is bought so that it shows as equipped among the machine items.
        Items.PurchaseConsumableItem(Items.GetItem<TurboBoostConsumable>("powerup_turbo_boost"), null, 1, true);

        List<BoosterUIDataItem> items = manager.GetBoosterMachineUIItems(Rewards());

        // Three items of distinct types; only the owned turbo boost is equipped, and its value is
        // the balance's turbo duration.
        Assert.Equal(new[] { true, false, false }, items.Select(i => i.IsEquipped));
        Assert.Equal(BoosterType.TURBO_BOOST, items[0].Type);
        Assert.Equal(3, items.Select(i => i.Type).Distinct().Count());
        Assert.Equal(ServiceLocator.GetService<GameBalanceService>().Data.TurboBoostDurationSeconds, items[0].Consumable.Value);
        manager.InitialiseEquippedBoosterConsumables(manager.GetActiveBoosterUIItems());

        BoosterUIDataItem crafted = items[1];
        Func<int> owned = () => Items.GetData().GetItemQuantity(crafted.Consumable.Item.ItemType);
        // Crafting item 1 stores its value and consumable for that type and adds one to the owned
        // quantity.
        manager.CraftNewBooster(Items, crafted);
        Assert.Equal(crafted.Consumable.Value, manager.GetPowerupValue(crafted.Type));
        Assert.Same(crafted.Consumable.Item, manager.GetConsumableItem(crafted.Type));
        Assert.Equal(1, owned());
        // While the crafted booster is not active the game-over screen offers to save powerups.
        Assert.Equal(GameOverScreenType.SavePowerups, Create<GameOverManager>().GetScreenType(manager));

        manager.SetBoosterActive(crafted.Type, true);
        Assert.Equal(new[] { crafted.Type }, manager.GetActiveBoosters());
        Assert.Equal(1, manager.NumberOfActivePowerups());
        // With one active booster the manager reports 2 starting and 1 ending powerups, and the
        // screen becomes skip-via-ad.
        Assert.Equal(2, manager.StartingPowerupCount());
        Assert.Equal(1, manager.EndPowerupCount());
        Assert.Equal(GameOverScreenType.SkipViaAd, Create<GameOverManager>().GetScreenType(manager));

        GameConfigService configService = ServiceLocator.GetService<GameConfigService>();
        // With 10 gems a price of 11 fails, gold at 0 fails, and 10 succeeds, spending every gem
        // and adding one more of the crafted booster.
        Wallet.GiveGems(10);
        Assert.False(manager.PurchaseSaveBoostersCurrency<GemConsumable>(configService, 11));
        Assert.False(manager.PurchaseSaveBoostersCurrency<GoldConsumable>(configService, 0));
        Assert.True(manager.PurchaseSaveBoostersCurrency<GemConsumable>(configService, 10));
        Assert.Equal(0, Items.GetNumConsumableOwned<GemConsumable>());
        Assert.Equal(2, owned());
        Assert.Equal(new[] { crafted.Consumable.Item.ID }, Items.GetItemData("powerup_reward_bundle").BundleItemsData.Select(b => b.ItemID));

        // After the boosters are set inactive a second purchase still succeeds, and the reward
        // bundle still holds exactly one entry.
        manager.SetBoostersInactive();
        Wallet.GiveGems(10);
        Assert.True(manager.PurchaseSaveBoostersCurrency<GemConsumable>(configService, 10));
        Assert.Single(Items.GetItemData("powerup_reward_bundle").BundleItemsData);
    }

    [Fact]
    public void CraftPowerUpWithGemsTokensOrAdvert()
    {
        BoosterManager boosterManager = StartWithBoosterManager(8);
        BoosterTokenManager tokenManager = TokenManager();
        BoosterMachineManager machine = Create<BoosterMachineManager>(c =>
        {
            SetField(c, "m_boosterMachineButtonsUIItemBuilder", UI<BoosterMachineButtonsUIItemBuilder>());
            SetField(c, "m_boosterUILibrary", Library());
            SetField(c, "m_transactionManager", Wallet);
        });
        machine.SetBoosterUIItemsPool(boosterManager.GetRewardedBoostersUIItems(Rewards()));
        Button token = UI<Button>(), advert = UI<Button>(), gem = UI<Button>();
        List<Image> icons = new List<Image> { UI<Image>(), UI<Image>(), UI<Image>() };
        Image unlocked = UI<Image>();
        int[] triggers = Enumerable.Range(100, 10).ToArray();
        // Each craft gets a container for its button type that shares the same buttons, icons,
        // triggers 100 to 109 and token manager.
        Func<BoosterMachineButtonType, CraftableBoosterDataItem> container = t => new CraftableBoosterDataItem(t, token, advert, gem, unlocked, icons, triggers, tokenManager);
        // A grant sends the chosen booster with the trigger at the button type's index. It also
        // shows that booster's sprite in the slot icon and the unlocked image, disables every
        // button and logs both types in lower case.
        Action<int, BoosterMachineButtonType> assertGranted = (a_slot, a_type) =>
        {
            BoosterUIDataItem chosen = (BoosterUIDataItem)m_sent[c_craft][0];
            Assert.Equal(triggers[(int)a_type], m_sent[c_craft][1]);
            Assert.Equal(new[] { m_sprites[(int)chosen.Type] }, new[] { icons[a_slot].sprite, unlocked.sprite }.Distinct());
            Assert.False(token.interactable || advert.interactable || gem.interactable);
            Dictionary<string, object> logged = AnalyticsManager.Instance.LoggedEvents.Last().Value;
            Assert.Equal((chosen.Type + " " + a_type).ToLower(), logged["booster_type"] + " " + logged["purchase_type"]);
            // Clears captured messages so the next craft's checks see only its own sends.
            m_sent.Clear();
            machine.SetBoosterIconStackingState(true, icons.Select(i => i.gameObject).ToList());
        };

        // With no gems the gem craft sends only the insufficient-gems message, with payload 5.
        machine.CraftPowerUp(container(BoosterMachineButtonType.Gem));
        Assert.Equal(new object[] { 5 }, m_sent["PLAYER_HAS_INSUFFICIENT_GEMS"]);
        Assert.False(m_sent.ContainsKey(c_craft));

        Wallet.GiveGems(6);
        // With 6 gems the craft leaves 1, so the gem price is 5, and it plays the purchase sound.
        machine.CraftPowerUp(container(BoosterMachineButtonType.Gem));
        Assert.Equal(1, Items.GetNumConsumableOwned<GemConsumable>());
        Assert.True(m_sent.ContainsKey("SFX_PLAY_PURCHASE"));
        assertGranted(0, BoosterMachineButtonType.Gem);

        // The first token item read fills a new player to 3 tokens, so the token craft leaves 2
        // and starts the refill timer.
        tokenManager.GetBoosterTokenItem("FULL");
        machine.CraftPowerUp(container(BoosterMachineButtonType.Token));
        Assert.Equal(2, Items.GetNumConsumableOwned<BoosterTokenConsumable>());
        Assert.True(Player.Data.BoosterTokenTimerEnabled);
        assertGranted(1, BoosterMachineButtonType.Token);

        // The advert craft grants nothing until the callback carried in the advert message runs
        // with its container.
        machine.CraftPowerUp(container(BoosterMachineButtonType.Advert));
        Assert.Null(icons[2].sprite);
        object[] advertMessage = m_sent["WATCH_ADVERT_TO_GET_POWERUP"];
        ((WatchAdSuccess)advertMessage[0])((CraftableBoosterDataItem)advertMessage[1]);
        assertGranted(2, BoosterMachineButtonType.Advert);
        // Three grants fill the three slots with three different sprites.
        Assert.Equal(3, icons.Select(i => i.sprite).Distinct().Count());
    }

    [Fact]
    public void MachineButtonsFollowFreeSlotsAndTokens()
    {
        StartGame();
        BoosterMachineManager machine = Create<BoosterMachineManager>(c => SetField(c, "m_boosterMachineButtonsUIItemBuilder", UI<BoosterMachineButtonsUIItemBuilder>()));
        // Spends 3 tokens, so none are left.
        Wallet.SpendAmountOfItem<BoosterTokenConsumable>(3, Origin.PURCHASE_BOOSTER);
        Button token = UI<Button>(), advert = UI<Button>(), gem = UI<Button>(), go = UI<Button>();
        GameObject icon = new GameObject("icon");
        icon.SetActive(false);

        List<BoosterButtonUIDataItem> buttons = machine.GetBoosterPurchaseButtonUIItems(Rewards(), Player);
        // All three purchase buttons are enabled even with no tokens.
        Assert.Equal(new[] { "Gem True", "Token True", "Advert True" }, buttons.Select(b => b.ButtonType + " " + b.IsEnabled));
        go.interactable = false;
        // Here the token and go buttons end up off, while advert and gem turn on.
        machine.SetButtonsInteractable(token, advert, gem, true, go);
        Assert.Equal(new[] { false, true, true, false }, new[] { token.interactable, advert.interactable, gem.interactable, go.interactable });

        // Once an icon is stacked the gem purchase button is disabled, and the same interactable
        // call turns the go button on.
        machine.SetBoosterIconStackingState(true, new List<GameObject> { icon });
        Assert.True(icon.activeSelf);
        // From triggers {7, 8} the delivery trigger here is 8.
        Assert.Equal(8, machine.GetBoosterDeliveryTrigger(new[] { 7, 8 }));
        Assert.False(machine.GetBoosterPurchaseButtonUIItems(Rewards(), Player)[0].IsEnabled);
        machine.SetButtonsInteractable(token, advert, gem, true, go);
        Assert.True(go.interactable);
    }

    [Fact]
    public void IconStackingSetsEveryIconFromTheCurrentOneDown()
    {
        StartGame();
        BoosterMachineManager machine = Create<BoosterMachineManager>();
        List<GameObject> icons = Enumerable.Range(0, 3).Select(i => new GameObject("icon" + i)).ToList();
        icons.ForEach(i => i.SetActive(false));

        // Stacking is applied from the current index down to 0, so index 2 shows all three icons
        // and then clears all three, including one already off.
        machine.SetCurrentBoosterIconIndex(2);
        machine.SetBoosterIconStackingState(true, icons);
        Assert.Equal(new[] { true, true, true }, icons.Select(i => i.activeSelf));
        icons[1].SetActive(false);
        machine.SetCurrentBoosterIconIndex(2);
        machine.SetBoosterIconStackingState(false, icons);
        Assert.Equal(new[] { false, false, false }, icons.Select(i => i.activeSelf));
    }

    [Fact]
    public void ANewPlayerStartsFullOnceAndASpendStartsTheRefill()
    {
        StartGame();
        BoosterTokenManager manager = TokenManager();
        // A new player's first read is full: 3 tokens, with the given text FULL as remaining time.
        BoosterTokenUIDataItem item = manager.GetBoosterTokenItem("FULL");
        Assert.Equal("3 True FULL", item.NumTokens + " " + item.IsFull + " " + item.RemainingTime);

        Wallet.SpendAmountOfItem<BoosterTokenConsumable>(1, Origin.PURCHASE_BOOSTER);
        manager.SetBoosterTokenTimer();
        Assert.True(Player.Data.BoosterTokenTimerEnabled);
        Frames(1);
        // A restart after spending keeps 2 tokens, so the full fill is not repeated.
        StartGame();
        Assert.Equal(2, Items.GetNumConsumableOwned<BoosterTokenConsumable>());
    }

    [Fact]
    public void TokenRefillGrantsPeriodsAndCarriesLeftover()
    {
        StartGame();
        BoosterTokenManager manager = TokenManager();
        // Backdates the refill start by the given ticks on the same FileTime clock.
        Action<long> startedAgo = a_ticks => Player.Data.BoosterTokenStartTime = DateTime.UtcNow.ToFileTime() - a_ticks;
        Wallet.SpendAmountOfItem<BoosterTokenConsumable>(2, Origin.PURCHASE_BOOSTER);

        // The timer stays off after this call here, so it is switched on by hand below.
        manager.SetBoosterTokenTimer();
        Assert.False(Player.Data.BoosterTokenTimerEnabled);

        Player.Data.BoosterTokenTimerEnabled = true;
        // Half a period gives no token yet, and about 15 minutes remain.
        startedAgo(c_period / 2);
        BoosterTokenUIDataItem item = manager.GetBoosterTokenItem("FULL");
        Assert.Equal(1, item.NumTokens);
        Assert.InRange(TimeSpan.Parse(item.RemainingTime).TotalMinutes, 14.9, 15);

        // At 1.25 periods one token is granted and the quarter period carries over, leaving 30 −
        // 7.5 = 22.5 minutes.
        startedAgo(c_period * 5 / 4);
        item = manager.GetBoosterTokenItem("FULL");
        Assert.Equal(2, item.NumTokens);
        Assert.InRange(TimeSpan.Parse(item.RemainingTime).TotalMinutes, 22.4, 22.5);

        // Four periods run past the cap, so the count stops at 3, the remaining time is empty and
        // the timer switches off.
        startedAgo(c_period * 4);
        item = manager.GetBoosterTokenItem("FULL");
        Assert.Equal(3, item.NumTokens);
        Assert.Equal(string.Empty, item.RemainingTime);
        Assert.False(Player.Data.BoosterTokenTimerEnabled);
        // The next read reports full with the FULL text.
        item = manager.GetBoosterTokenItem("FULL");
        Assert.True(item.IsFull);
        Assert.Equal("FULL", item.RemainingTime);

        Wallet.SpendAmountOfItem<BoosterTokenConsumable>(1, Origin.PURCHASE_BOOSTER);
        manager.SetBoosterTokenTimer();
        long start = Player.Data.BoosterTokenStartTime;
        Assert.True(Player.Data.BoosterTokenTimerEnabled);
        // A second call while the timer runs keeps the recorded start time.
        manager.SetBoosterTokenTimer();
        Assert.Equal(start, Player.Data.BoosterTokenStartTime);
    }

    [Fact]
    public void LevelEditorButtonsActivateSlotBooster()
    {
        BoosterManager boosterManager = StartWithBoosterManager(1);
        BoosterLauncher launcher = Create<BoosterLauncher>(c => SetField(c, "m_boosterManager", boosterManager));
        List<Image> images = new List<Image> { UI<Image>(), UI<Image>(), UI<Image>() };
        LevelEditorBoosterPlayerInput input = Create<LevelEditorBoosterPlayerInput>(c =>
        {
            SetField(c, "m_boosterLauncher", launcher);
            SetField(c, "m_buttonIcons", m_sprites);
            SetField(c, "m_buttonImages", images);
        });
        // SetBoosterButton is private and is invoked by reflection; it puts the STACK_FREEZE
        // sprite in the first button image.
        input.GetType().GetMethod("SetBoosterButton", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(input, new object[] { BoosterType.STACK_FREEZE });
        Assert.Same(m_sprites[(int)BoosterType.STACK_FREEZE], images[0].sprite);

        // Button 2 activates BALLOON_STACK, and button 1 then adds STACK_FREEZE after it, in
        // activation order.
        input.ActivateBooster2();
        Assert.Equal(new[] { BoosterType.BALLOON_STACK }, boosterManager.GetActiveBoosters());
        input.ActivateBooster1();
        Assert.Equal(new[] { BoosterType.BALLOON_STACK, BoosterType.STACK_FREEZE }, boosterManager.GetActiveBoosters());
    }
}
